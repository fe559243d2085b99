// Stand-in for the LCPrinter printer plug-in, a printer device: each copy becomes one job file in
// the spool folder named by the LOTTERY_SPOOL setting ("spool" by default), in a sub-folder for
// the printer ("default" for the default printer, "").
using System;
using System.IO;
using UnityEngine;

namespace LCPrinter
{
    public static class Print
    {
        public static void PrintTexture(byte[] texture2DBytes, int copies, string printerName)
        {
            string printer = printerName == "" ? "default" : printerName;
            string folder = Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("LOTTERY_SPOOL") ?? "spool", printer)).FullName;
            for (int i = 0; i < copies; i++)
            {
                string job = Path.Combine(folder, "job" + (Directory.GetFiles(folder).Length + 1) + ".png");
                File.WriteAllBytes(job, texture2DBytes);
                Debug.Log("Printed on " + printer + ": " + job);
            }
        }

        public static void PrintTextureByPath(string path, int copies, string printerName) =>
            PrintTexture(File.ReadAllBytes(path), copies, printerName);
    }
}
