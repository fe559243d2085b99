/*
 * Shows one stored result in a TextMeshPro text on the same object, chosen by two groups of flags:
 * a series (1, 3, 5 or 6) and a letter (A to J). Callers set the flags through
 * SetSeriesActiveValues and SetA_JActiveValues; each call rewrites its whole group and redraws
 * through UpdateResultPage. The forty string fields hold one value per letter and series. Because
 * they are public, other code can assign them directly, and UpdateResultPage must then be called
 * again for the display to change. Start registers the static Instance and selects series 1 and
 * letter A.
 */
using UnityEngine;
using TMPro;

public class ResultValueStore : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is null for any caller that runs before this object's first Start.
    /// </summary>
    public static ResultValueStore Instance;

    /// <summary>
    /// Fetched from the same GameObject in Start; every write in UpdateResultPage goes through it.
    /// </summary>
    private TextMeshProUGUI resultDisplay;

    /// <summary>
    /// Series flags; SetSeriesActiveValues overwrites all four at once.
    /// </summary>
    public bool _1 = false;

    public bool _3 = false;

    public bool _5 = false;

    public bool _6 = false;

    /// <summary>
    /// Letter flags; SetA_JActiveValues overwrites all ten at once.
    /// </summary>
    public bool _A = false;

    public bool _B = false;

    public bool _C = false;

    public bool _D = false;

    public bool _E = false;

    public bool _F = false;

    public bool _G = false;

    public bool _H = false;

    public bool _I = false;

    public bool _J = false;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        resultDisplay = this.GetComponent<TextMeshProUGUI>();

        // Each call redraws. The first runs while the letter flags still hold their serialized
        // values, so it may leave the text unchanged. The second turns _A on and shows A1.
        SetSeriesActiveValues(_1s: true);
        SetA_JActiveValues(_As: true);
    }

    /// <summary>
    /// Values are named by letter then series. They start as "N/A", which is not empty, so an
    /// unassigned A1 shows as "A10N/A"; only an empty string shows plain "N/A".
    /// </summary>
    public string A1 = "N/A";
    public string A3 = "N/A";
    public string A5 = "N/A";
    public string A6 = "N/A";

    public string B1 = "N/A";
    public string B3 = "N/A";
    public string B5 = "N/A";
    public string B6 = "N/A";

    public string C1 = "N/A";
    public string C3 = "N/A";
    public string C5 = "N/A";
    public string C6 = "N/A";

    public string D1 = "N/A";
    public string D3 = "N/A";
    public string D5 = "N/A";
    public string D6 = "N/A";
    public string E1 = "N/A";
    public string E3 = "N/A";
    public string E5 = "N/A";
    public string E6 = "N/A";
    public string F1 = "N/A";
    public string F3 = "N/A";
    public string F5 = "N/A";
    public string F6 = "N/A";
    public string G1 = "N/A";
    public string G3 = "N/A";
    public string G5 = "N/A";
    public string G6 = "N/A";
    public string H1 = "N/A";
    public string H3 = "N/A";
    public string H5 = "N/A";
    public string H6 = "N/A";
    public string I1 = "N/A";
    public string I3 = "N/A";
    public string I5 = "N/A";
    public string I6 = "N/A";
    public string J1 = "N/A";
    public string J3 = "N/A";
    public string J5 = "N/A";
    public string J6 = "N/A";

    /// <summary>
    /// Omitted parameters default to false, so SetSeriesActiveValues(_3s: true) turns series 3 on
    /// and turns 1, 5 and 6 off.
    /// </summary>
    public void SetSeriesActiveValues(bool _1s = false,
        bool _3s = false,
        bool _5s = false,
        bool _6s = false)
    {
        _1 = _1s;
        _3 = _3s;
        _5 = _5s;
        _6 = _6s;
        // Redraws at once, using whatever letter flags are already set.
        UpdateResultPage();
    }

    /// <summary>
    /// Follows the same all-or-nothing rule as the series setter: passing only _Cs selects C and
    /// clears every other letter.
    /// </summary>
    public void SetA_JActiveValues(bool _As = false,
        bool _Bs = false,
        bool _Cs = false,
        bool _Ds = false,
        bool _Es = false,
        bool _Fs = false,
        bool _Gs = false,
        bool _Hs = false,
        bool _Is = false,
        bool _Js = false)
    {
        _A = _As;
        _B = _Bs;
        _C = _Cs;
        _D = _Ds;
        _E = _Es;
        _F = _Fs;
        _G = _Gs;
        _H = _Hs;
        _I = _Is;
        _J = _Js;
        UpdateResultPage();
    }

    /// <summary>
    /// Tests every letter and, inside it, every series in a fixed order, overwriting the text on
    /// each match. With several flags on, the last match wins, since letters run A to J and series
    /// run 1, 3, 5, 6. If no letter and series are both on, the text is left as it was.
    /// </summary>
    public void UpdateResultPage()
    {

        if (_A)
        {
            // The text is built from the letter, the series digit, the letter's position (A=0 to
            // J=9), then the value. With _A and _1 on and A1 = "7", it reads "A107".
            if (_1)
            {
                // Only the empty string maps to "N/A"; a null value would leave just the prefix,
                // because C# string concatenation treats null as empty.
                if (A1 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "A10" + A1;

            }
            if (_3)
            {
                if (A3 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "A30" + A3;

            }

            // With _3 and _5 both on, this branch replaces the A3 text written just above.
            if (_5)
            {
                if (A5 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "A50" + A5;

            }

            if (_6)
            {
                if (A6 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "A60" + A6;

            }

        }
        if (_B)
        {
            // B carries position 1: with _5 on and B5 = "42", the text is "B5142".
            if (_1)
            {
                if (B1 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "B11" + B1;

            }
            if (_3)
            {
                if (B3 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "B31" + B3;

            }

            if (_5)
            {
                if (B5 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "B51" + B5;

            }

            if (_6)
            {
                if (B6 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "B61" + B6;

            }

        }
        if (_C)
        {
            if (_1)
            {
                if (C1 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "C12" + C1;

            }
            if (_3)
            {
                if (C3 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "C32" + C3;

            }

            if (_5)
            {
                if (C5 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "C52" + C5;

            }

            if (_6)
            {
                if (C6 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "C62" + C6;

            }

        }
        // D carries position 3 after the series digit.
        if (_D)
        {
            if (_1)
            {
                if (D1 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "D13" + D1;

            }
            if (_3)
            {
                if (D3 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "D33" + D3;

            }

            if (_5)
            {
                if (D5 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "D53" + D5;

            }

            if (_6)
            {
                if (D6 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "D63" + D6;

            }

        }
        if (_E)
        {
            if (_1)
            {
                if (E1 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "E14" + E1;

            }
            if (_3)
            {
                if (E3 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "E34" + E3;

            }

            if (_5)
            {
                if (E5 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "E54" + E5;

            }

            if (_6)
            {
                if (E6 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "E64" + E6;

            }

        }
        if (_F)
        {
            if (_1)
            {
                if (F1 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "F15" + F1;

            }
            if (_3)
            {
                if (F3 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "F35" + F3;

            }

            if (_5)
            {
                if (F5 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "F55" + F5;

            }

            if (_6)
            {
                if (F6 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "F65" + F6;

            }


        }
        // G carries position 6, so G3 = "8" with _3 on gives "G368".
        if (_G)
        {
            if (_1)
            {
                if (G1 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "G16" + G1;

            }
            if (_3)
            {
                if (G3 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "G36" + G3;

            }

            if (_5)
            {
                if (G5 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "G56" + G5;

            }

            if (_6)
            {
                if (G6 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "G66" + G6;

            }

        }
        if (_H)
        {
            if (_1)
            {
                if (H1 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "H17" + H1;

            }
            if (_3)
            {
                if (H3 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "H37" + H3;

            }

            if (_5)
            {
                if (H5 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "H57" + H5;

            }

            if (_6)
            {
                if (H6 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "H67" + H6;

            }

        }
        if (_I)
        {
            if (_1)
            {
                if (I1 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "I18" + I1;

            }
            if (_3)
            {
                if (I3 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "I38" + I3;

            }

            if (_5)
            {
                if (I5 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "I58" + I5;

            }

            if (_6)
            {
                if (I6 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "I68" + I6;

            }

        }
        // J is checked last, so when _J is on with any series, its text replaces whatever an
        // earlier letter wrote.
        if (_J)
        {
            if (_1)
            {
                if (J1 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "J19" + J1;

            }
            if (_3)
            {
                if (J3 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "J39" + J3;

            }

            if (_5)
            {
                if (J5 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "J59" + J5;

            }

            // Series 6 is the last test within each letter, so it wins over 1, 3 and 5 when
            // several are on.
            if (_6)
            {
                if (J6 == "")
                    resultDisplay.text = "N/A";
                else
                    resultDisplay.text = "J69" + J6;
            }



        }
    }
}
