/*
 * Keeps a numeric InputField's text within bounds and moves keyboard focus between neighbouring
 * fields. Each frame, Update empties a lone "-" or "0" and caps month, day and year entries. While
 * the field has focus, Update turns arrow keys or Tab into Select() on another field chosen by the
 * role flags. For bet inputs, Start first finds the four neighbours by stepping the object's
 * two-digit name. When the field is selected, OnSelect calls FPWHiteColor and then ChangeFPGroup
 * for each number in the list chosen by FPNum.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using System;


public class ReplaceUnwantedCharacters : MonoBehaviour, ISelectHandler
{
   
    /// <summary>
    /// Neighbour targets for arrow navigation. For a bet input, Start replaces all four with
    /// objects found by name, so inspector values are kept only when isBetInput is false.
    /// </summary>
    [SerializeField] public GameObject UpBox;
    [SerializeField] public GameObject LeftBox;
    [SerializeField] public GameObject RightBox;
    [SerializeField] public GameObject DownBox;
    /// <summary>
    /// Targets for the auto-fill fields: Left or Up selects AutoFillUp, and Right, Down or Tab
    /// selects AutoFillDown.
    /// </summary>
    [SerializeField] public GameObject AutoFillUp;
    [SerializeField] public GameObject AutoFillDown;
    /// <summary>
    /// Clamp flags read by Update; if several are set, each applies its own upper bound in turn.
    /// </summary>
    [SerializeField] public bool isMonth;
    [SerializeField] public bool isDate;
    [SerializeField] public bool isYear;
    /// <summary>
    /// Navigation role flags, each enabling its own block in Update; the blocks do not exclude one
    /// another.
    /// </summary>
    [SerializeField] public bool isBetInput;
    [SerializeField] public bool isAutoFillInputRow;
    [SerializeField] public bool isAutoFillInputColumn;
    /// <summary>
    /// Picks which of fp0 to fp14 OnSelect sends to GameManager; a value outside 0 to 14 sends
    /// none.
    /// </summary>
    [SerializeField] public int FPNum;

    /// <summary>
    /// Fixed number lists; OnSelect passes every entry of the chosen list to ChangeFPGroup in array
    /// order.
    /// </summary>
    int[] fp0 = new int[] { 0, 5, 50, 55};
    int[] fp1 = new int[] {1,6,10,15,51,56,60,65};
    int[] fp2 = new int[] {2,7,20,25,52,57,70,75};
    int[] fp3 = new int[] {3,8,30,35,53,58,80,85};
    int[] fp4 = new int[] {4,9,40,45,54,59,90,95};
    int[] fp5 = new int[] {11,16,61,66};
    int[] fp6 = new int[] {12,17,21,26,62,67,71,76};
    int[] fp7 = new int[] {13,18,31,36,63,68,81,86};
    int[] fp8 = new int[] {14,19,41,46,64,69,91,96};
    int[] fp9 = new int[] {22,27,72,77};
    int[] fp10 = new int[] {23,28,32,37,73,78,82,87};
    int[] fp11 = new int[] {24,29,42,47,74,79,92,97};
    int[] fp12 = new int[] {33,38,83,88};
    int[] fp13 = new int[] {34,39,43,48,84,89,93,98};
    int[] fp14 = new int[] {44,49,94,99};


    private InputField input;


    void Start ()
    {
            // Needs a legacy InputField on the same object, since Update reads its text and focus
            // every frame.
            input = GetComponent<InputField>();
        if (isBetInput)
        {
             // The object's name must parse as an integer, or int.Parse throws. Up and down step
             // by 10 and left and right by 1, so "34" looks for "24", "44", "33" and "35".
             UpBox = GameObject.Find((int.Parse(this.gameObject.name) - 10).ToString("00"));
            RightBox = GameObject.Find((int.Parse(this.gameObject.name) + 1).ToString("00"));
            LeftBox = GameObject.Find((int.Parse(this.gameObject.name) - 1).ToString("00"));
            DownBox = GameObject.Find((int.Parse(this.gameObject.name) + 10).ToString("00"));

            // A neighbour that is not found falls back to this field's own name, so the arrow
            // reselects the current field; for example, "03" looks up "-07", finds nothing and
            // uses "03".
            if (UpBox == null)
            {
                UpBox = GameObject.Find((int.Parse(this.gameObject.name)).ToString("00"));
            }

            if (RightBox == null)
            {
                RightBox = GameObject.Find((int.Parse(this.gameObject.name)).ToString("00"));

            }

            if (LeftBox == null)
            {
                LeftBox = GameObject.Find((int.Parse(this.gameObject.name)).ToString("00"));

            }

            if (DownBox == null)
            {

                 DownBox = GameObject.Find((int.Parse(this.gameObject.name)).ToString("00"));
            }

        }


    }

    private int selectionLimit;

    void Update()
    {
        // Runs before the clamps, so a field holding only a minus sign or a single zero is emptied
        // on the next frame.
        if (input.text == "-" || input.text == "0")
        {
            input.text = "";
        }

        int enteredValue;

        if (isMonth)
        {
            // TryParse skips empty or non-numeric text; 15 becomes "12".
            if (int.TryParse(input.text, out enteredValue) && enteredValue > 12)
                input.text = "12";
        }

        if (isYear)
        {
            // The cap follows the system clock, so any later year is replaced by the current one.
            if (int.TryParse(input.text, out enteredValue) && enteredValue > DateTime.Now.Year)
            {
                input.text = DateTime.Now.Year.ToString();
            }
        }

        // A day above 31 is cut to "31" whatever the month.
        if (isDate)
               if (int.TryParse(input.text, out enteredValue) && enteredValue > 31)
            input.text = "31";

       
        // Reacts only while this field has keyboard focus; within each block the else-if chain
        // handles at most one key per frame.
        if (input.isFocused == true && isBetInput)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                Debug.Log("Left");
                LeftBox.GetComponent<InputField>().Select();
            }
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                Debug.Log("Up");
                UpBox.GetComponent<InputField>().Select();
            }
            else if ((Input.GetKeyDown(KeyCode.RightArrow)) || (Input.GetKeyDown(KeyCode.Tab)))
            {
                Debug.Log("Right");
                RightBox.GetComponent<InputField>().Select();
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                Debug.Log("Down");
                DownBox.GetComponent<InputField>().Select();
            }

        }
        // Column auto-fill fields use the horizontal arrows, with Tab treated like Right.
        if (input.isFocused == true && isAutoFillInputColumn)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                Debug.Log("Left");
                AutoFillUp.GetComponent<InputField>().Select();
            }
            
            else if ((Input.GetKeyDown(KeyCode.RightArrow)) || (Input.GetKeyDown(KeyCode.Tab)))
            {
                Debug.Log("Right");
                AutoFillDown.GetComponent<InputField>().Select();
            }

        }
        // Row auto-fill fields use the vertical arrows instead, with Tab treated like Down.
        if (input.isFocused == true && isAutoFillInputRow)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                Debug.Log("Left");
                AutoFillUp.GetComponent<InputField>().Select();
            }

            else if ((Input.GetKeyDown(KeyCode.DownArrow)) || (Input.GetKeyDown(KeyCode.Tab)))
            {
                Debug.Log("Right");
                AutoFillDown.GetComponent<InputField>().Select();
            }

        }




    }

    /// <summary>
    /// Called by the EventSystem whenever this field becomes selected, including through another
    /// field's Select() call.
    /// </summary>
    public void OnSelect(BaseEventData eventData)
    {


        // Runs on every selection before the loop, even when FPNum matches no list.
        GameManager.Instance.FPWHiteColor();

        // Each branch walks one list; for example, FPNum 5 sends 11, 16, 61 and 66 in that order.
        if (FPNum == 0)
        {
            for (int i = 0; i < fp0.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp0[i]);
            }

        }
        else if (FPNum == 1)
        {
            for (int i = 0; i < fp1.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp1[i]);
            }

        }
        else if (FPNum == 2)
        {
            for (int i = 0; i < fp2.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp2[i]);
            }
        }
        else if (FPNum == 3)
        {
            for (int i = 0; i < fp3.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp3[i]);
            }
        }
        else if (FPNum == 4)
        {
            for (int i = 0; i < fp4.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp4[i]);
            }


        }

        else if (FPNum == 5)
        {
            for (int i = 0; i < fp5.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp5[i]);

            }
        }
        else if (FPNum == 6)
        {
            for (int i = 0; i < fp6.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp6[i]);

            }
        }
        else if (FPNum == 7)
        {
            for (int i = 0; i < fp7.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp7[i]);
            }
        }
        else if (FPNum == 8)
        {
            for (int i = 0; i < fp8.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp8[i]);
            }
        }
        else if (FPNum == 9)
        {
            for (int i = 0; i < fp9.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp9[i]);

            }
        }
        else if (FPNum == 10)
        {
            for (int i = 0; i < fp10.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp10[i]);
              
            }
        }
        else if (FPNum == 11)
        {
            for (int i = 0; i < fp11.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp11[i]);

            }
        }
        else if (FPNum == 12)
        {
            for (int i = 0; i < fp12.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp12[i]);

            }
        }
        else if (FPNum == 13)
        {
            for (int i = 0; i < fp13.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp13[i]);
            }
        }
        else if (FPNum == 14)
        {
            for (int i = 0; i < fp14.Length; i++)
            {
                GameManager.Instance.ChangeFPGroup(fp14[i]);
            }
        }


    }
    /// <summary>
    /// Only writes a fixed line to the Unity console.
    /// </summary>
    public void OnPointerDown(BaseEventData eventData)
    {
        Debug.Log("Sdfgdfg");
    }
}
