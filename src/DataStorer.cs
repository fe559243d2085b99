/*
 * Copies the number typed into an InputField into slots of a shared int array, then tells
 * GameManager the values changed. GameManager's series flags and SeriesActive entries decide which
 * slots are written. Start hooks StoreValues to the field's change event, so every edit reruns the
 * whole mapping. Each enabled series A to J owns a block of four slots starting at four times its
 * position. SeriesActive entries 1, 3, 5 and 6 pick slots 0 to 3 inside that block. When isPage is
 * set, the field is first refilled with the largest stored value, once.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataStorer : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and read on every store, so this component must share its GameObject with an
    /// InputField.
    /// </summary>
    private InputField thisInputField;

    /// <summary>
    /// This class never allocates the array. Series A writes indices 0-3, B 4-7 and so on up to J
    /// at 36-39, so it needs 40 entries whenever isSeriesJ can be set.
    /// </summary>
    public int[] value;
    /// <summary>
    /// One-shot flag that is cleared on the next StoreValues call. If a multi mode is on at that
    /// moment, the field is first refilled from the array's maximum.
    /// </summary>
    public bool isPage = false;

 
    void Start()
    {
        // Must run before any edit, since StoreValues reads and writes this field's text.
        thisInputField = GetComponent<InputField>();

        // Each change to the field's text calls StoreValues, keeping the array in step with what
        // is shown.
        thisInputField.onValueChanged.AddListener(delegate {
            StoreValues();
        });

    }

    /// <summary>
    /// Steps run in order: an optional refill of the field from the highest stored value, a parse
    /// of the object's name, one write per enabled series and active column, then ValuesChanged.
    /// The same number goes into every selected slot, so with two series flags on, a single edit
    /// fills two blocks.
    /// </summary>
    public void StoreValues() {

        
        // Only the multi modes refill the text; otherwise isPage is just cleared and the text
        // stays as typed.
        if (isPage) {
            if (GameManager.Instance.isMulti1_3_5_6 || GameManager.Instance.isMultiA_J) {
                // Starting at 0 means zero or negative entries never win. For value {0, 3, 7, 2,
                // ...} highest ends at 7, and for an all-zero array it stays 0.
                int highest = 0;
                for (int i = 0; i < value.Length; i++)
                {
                    if (value[i] > highest)
                    {
                        highest = value[i];
                    }
                }

                // With nothing above zero the field keeps its current text. Otherwise the text
                // becomes the maximum, for example "7", and that is the number the writes below
                // store.
                if (highest > 0)
                {
                    thisInputField.text = highest.ToString();
                }
            }
           
            
            // Cleared here so later edits store what the user typed instead of refilling.
            isPage = false;
        }


        Debug.Log("Store Values");
        // gameObject.name must parse as an integer. Otherwise int.Parse throws and nothing after
        // this line runs, so no slot is written and ValuesChanged is not called.
        Debug.Log("TEST " + int.Parse(gameObject.name));
        // Series A owns slots 0-3. Each series flag is tested on its own, so several blocks can be
        // written in one call.
        if (GameManager.Instance.isSeriesA) {
            
            // SeriesActive indices 1, 3, 5 and 6 map to the block's slots 0 to 3. No other index
            // is read, so SeriesActive needs at least 7 entries.
            if (GameManager.Instance.SeriesActive[1])
            {
                // Empty text stores 0 instead of calling int.Parse, which would throw on an empty
                // string.
                if (thisInputField.text == "")
                {
                    value[0] = 0;
                }
                else
                {
                    // Non-empty text must be a whole number within int range, such as "12". A
                    // partial entry like "-" makes int.Parse throw and ends the method here.
                    value[0] = int.Parse(thisInputField.text);
                }
            }

            // Second slot of block A, chosen by SeriesActive[3].
            if (GameManager.Instance.SeriesActive[3])
            {
                if (thisInputField.text == "")
                {
                    value[1] = 0;
                }
                else
                {
                    value[1] = int.Parse(thisInputField.text);
                }
            }

            // Third slot of block A, chosen by SeriesActive[5].
            if (GameManager.Instance.SeriesActive[5])
            {
                if (thisInputField.text == "")
                {
                    value[2] = 0;
                }
                else
                {
                    value[2] = int.Parse(thisInputField.text);
                }
            }

            // Fourth slot of block A, chosen by SeriesActive[6]. Any number of these column flags
            // can be on, each copying the same text.
            if (GameManager.Instance.SeriesActive[6])
            {
                if (thisInputField.text == "")
                {
                    value[3] = 0;
                }
                else
                {
                    value[3] = int.Parse(thisInputField.text);
                }
            }
        }

        // Series B uses slots 4-7 with the same column mapping as series A.
        if (GameManager.Instance.isSeriesB)
        {
            if (GameManager.Instance.SeriesActive[1])
            {
                if (thisInputField.text == "")
                {
                    value[4] = 0;
                }
                else
                {
                    value[4] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[3])
            {
                if (thisInputField.text == "")
                {
                    value[5] = 0;
                }
                else
                {
                    value[5] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[5])
            {
                if (thisInputField.text == "")
                {
                    value[6] = 0;
                }
                else
                {
                    value[6] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[6])
            {
                if (thisInputField.text == "")
                {
                    value[7] = 0;
                }
                else
                {
                    value[7] = int.Parse(thisInputField.text);
                }
            }
        }

        // Series C uses slots 8-11. For example, SeriesActive[5] writes value[10], that is base 8
        // plus offset 2.
        if (GameManager.Instance.isSeriesC) {
            if (GameManager.Instance.SeriesActive[1])
            {
                if (thisInputField.text == "")
                {
                    value[8] = 0;
                }
                else
                {
                    value[8] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[3])
            {
                if (thisInputField.text == "")
                {
                    value[9] = 0;
                }
                else
                {
                    value[9] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[5])
            {
                if (thisInputField.text == "")
                {
                    value[10] = 0;
                }
                else
                {
                    value[10] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[6])
            {
                if (thisInputField.text == "")
                {
                    value[11] = 0;
                }
                else
                {
                    value[11] = int.Parse(thisInputField.text);
                }
            }
        }

        // Series D uses slots 12-15.
        if (GameManager.Instance.isSeriesD)
        {
            if (GameManager.Instance.SeriesActive[1])
            {
                if (thisInputField.text == "")
                {
                    value[12] = 0;
                }
                else
                {
                    value[12] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[3])
            {
                if (thisInputField.text == "")
                {
                    value[13] = 0;
                }
                else
                {
                    value[13] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[5])
            {
                if (thisInputField.text == "")
                {
                    value[14] = 0;
                }
                else
                {
                    value[14] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[6])
            {
                if (thisInputField.text == "")
                {
                    value[15] = 0;
                }
                else
                {
                    value[15] = int.Parse(thisInputField.text);
                }
            }
        }
        // Series E uses slots 16-19.
        if (GameManager.Instance.isSeriesE)
        {
            if (GameManager.Instance.SeriesActive[1])
            {
                if (thisInputField.text == "")
                {
                    value[16] = 0;
                }
                else
                {
                    value[16] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[3])
            {
                if (thisInputField.text == "")
                {
                    value[17] = 0;
                }
                else
                {
                    value[17] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[5])
            {
                if (thisInputField.text == "")
                {
                    value[18] = 0;
                }
                else
                {
                    value[18] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[6])
            {
                if (thisInputField.text == "")
                {
                    value[19] = 0;
                }
                else
                {
                    value[19] = int.Parse(thisInputField.text);
                }
            }
        }
        // Series F uses slots 20-23.
        if (GameManager.Instance.isSeriesF)
        {
            if (GameManager.Instance.SeriesActive[1])
            {
                if (thisInputField.text == "")
                {
                    value[20] = 0;
                }
                else
                {
                    value[20] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[3])
            {
                if (thisInputField.text == "")
                {
                    value[21] = 0;
                }
                else
                {
                    value[21] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[5])
            {
                if (thisInputField.text == "")
                {
                    value[22] = 0;
                }
                else
                {
                    value[22] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[6])
            {
                if (thisInputField.text == "")
                {
                    value[23] = 0;
                }
                else
                {
                    value[23] = int.Parse(thisInputField.text);
                }
            }
        }
        // Series G uses slots 24-27.
        if (GameManager.Instance.isSeriesG)
        {
            if (GameManager.Instance.SeriesActive[1])
            {
                if (thisInputField.text == "")
                {
                    value[24] = 0;
                }
                else
                {
                    value[24] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[3])
            {
                if (thisInputField.text == "")
                {
                    value[25] = 0;
                }
                else
                {
                    value[25] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[5])
            {
                if (thisInputField.text == "")
                {
                    value[26] = 0;
                }
                else
                {
                    value[26] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[6])
            {
                if (thisInputField.text == "")
                {
                    value[27] = 0;
                }
                else
                {
                    value[27] = int.Parse(thisInputField.text);
                }
            }
        }
        // Series H uses slots 28-31.
        if (GameManager.Instance.isSeriesH)
        {
            if (GameManager.Instance.SeriesActive[1])
            {
                if (thisInputField.text == "")
                {
                    value[28] = 0;
                }
                else
                {
                    value[28] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[3])
            {
                if (thisInputField.text == "")
                {
                    value[29] = 0;
                }
                else
                {
                    value[29] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[5])
            {
                if (thisInputField.text == "")
                {
                    value[30] = 0;
                }
                else
                {
                    value[30] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[6])
            {
                if (thisInputField.text == "")
                {
                    value[31] = 0;
                }
                else
                {
                    value[31] = int.Parse(thisInputField.text);
                }
            }
        }
        if (GameManager.Instance.isSeriesI)
        {
            if (GameManager.Instance.SeriesActive[1])
            {
                if (thisInputField.text == "")
                {
                    value[32] = 0;
                }
                else
                {
                    value[32] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[3])
            {
                if (thisInputField.text == "")
                {
                    value[33] = 0;
                }
                else
                {
                    value[33] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[5])
            {
                if (thisInputField.text == "")
                {
                    value[34] = 0;
                }
                else
                {
                    value[34] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[6])
            {
                if (thisInputField.text == "")
                {
                    value[35] = 0;
                }
                else
                {
                    value[35] = int.Parse(thisInputField.text);
                }
            }
        }

        // Series J uses slots 36-39, the highest indices this method writes.
        if (GameManager.Instance.isSeriesJ)
        {
            if (GameManager.Instance.SeriesActive[1])
            {
                if (thisInputField.text == "")
                {
                    value[36] = 0;
                }
                else
                {
                    value[36] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[3])
            {
                if (thisInputField.text == "")
                {
                    value[37] = 0;
                }
                else
                {
                    value[37] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[5])
            {
                if (thisInputField.text == "")
                {
                    value[38] = 0;
                }
                else
                {
                    value[38] = int.Parse(thisInputField.text);
                }
            }

            if (GameManager.Instance.SeriesActive[6])
            {
                if (thisInputField.text == "")
                {
                    value[39] = 0;
                }
                else
                {
                    value[39] = int.Parse(thisInputField.text);
                }
            }
        }
        // Reached on every call that gets past the parses, even when no series or column flag
        // selected a slot. The argument is always 0 here.
        GameManager.Instance.ValuesChanged(0);
        
    }

}
