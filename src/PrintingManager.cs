using System.Collections;
using LCPrinter;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reprints tickets: each ticket is written on the ticket layout, captured by ScreenShotHandler
/// into CameraSS.png and sent to the printer named by DataManager.PrinterName.
/// </summary>
public class PrintingManager : MonoBehaviour
{
    public static PrintingManager Instance;

    public Text TicketText;
    public Text PrintMessage;

    void Awake()
    {
        Instance = this;
    }

    public void GenerateFileForReprint(JSONObject ticket)
    {
        StartCoroutine(PrintTickets(ticket));
    }

    public void GenerateFileForReprintRaw(JSONObject tickets)
    {
        JSONObject[] list = new JSONObject[tickets.Count];
        for (int i = 0; i < tickets.Count; i++)
        {
            list[i] = tickets[i];
        }
        StartCoroutine(PrintTickets(list));
    }

    public void NotEnoughData()
    {
        PrintMessage.text = "No tickets to reprint";
    }

    IEnumerator PrintTickets(params JSONObject[] tickets)
    {
        foreach (JSONObject ticket in tickets)
        {
            TicketText.text = GameManager.Lines(ticket);
            ScreenShotHandler.TakeSS(384, 640);
            // CameraSS.png is written when this frame renders.
            yield return null;
            Print.PrintTextureByPath(Application.dataPath + "/CameraSS.png", 1, DataManager.Instance.PrinterName);
        }
    }
}
