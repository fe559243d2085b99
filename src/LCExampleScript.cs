/*
 * Button handlers that print through LCPrinter, sending either texture2D as PNG bytes or the
 * trimmed path from inputField, with copies and printerName.
 */
using LCPrinter;
using UnityEngine;
using UnityEngine.UI;

public class LCExampleScript : MonoBehaviour
{
    public Texture2D texture2D;
    public InputField inputField;
    public string printerName = "";
    public int copies = 1;

    public void printSmileButton()
    {
        Print.PrintTexture(texture2D.EncodeToPNG(), copies,printerName);
    }

    public void printByPathButton()
    {
        Print.PrintTextureByPath(inputField.text.Trim(), copies, printerName);
    }
}
