using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the bet page's selections (series letters, positions 1, 3, 5 and 6, the complaint choice)
/// and shows totals, results and reports.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public bool isMulti1_3_5_6, isMultiA_J;
    public bool isSeriesA, isSeriesB, isSeriesC, isSeriesD, isSeriesE, isSeriesF, isSeriesG, isSeriesH, isSeriesI, isSeriesJ;
    /// <summary>Entries 1, 3, 5 and 6 switch those positions on.</summary>
    public bool[] SeriesActive = new bool[7];
    public int complaintSelected;

    public Text TotalText;
    public Text AccountText;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Totals the slots of every bet cell "00" to "99".
    /// </summary>
    public void ValuesChanged(int value)
    {
        int total = 0;
        for (int i = 0; i < 100; i++)
        {
            foreach (int slot in GameObject.Find(i.ToString("00")).GetComponent<DataStorer>().value)
            {
                total += slot;
            }
        }
        TotalText.text = total.ToString();
    }

    public void FPWHiteColor()
    {
        for (int i = 0; i < 100; i++)
        {
            GameObject.Find(i.ToString("00")).GetComponent<Image>().color = Color.white;
        }
    }

    public void ChangeFPGroup(int number)
    {
        GameObject.Find(number.ToString("00")).GetComponent<Image>().color = Color.yellow;
    }

    /// <summary>
    /// The newest draw of data (the first) fills A1 to J6. Without a draw every value becomes "",
    /// which the page shows as N/A.
    /// </summary>
    public void ShowResultValue(JSONObject json)
    {
        JSONObject data = json.GetField("data");
        JSONObject draw = data.Count > 0 ? data[0] : null;
        foreach (char letter in "ABCDEFGHIJ")
        {
            foreach (char series in "1356")
            {
                JSONObject value = draw == null ? null : draw.GetField(letter.ToString() + series);
                typeof(ResultValueStore).GetField(letter.ToString() + series).SetValue(ResultValueStore.Instance, value == null ? "" : value.str ?? value.ToString());
            }
        }
        ResultValueStore.Instance.UpdateResultPage();
        NetworkManager.Instance.LoadingResult.SetActive(false);
    }

    /// <summary>
    /// One line a field of the report in data.
    /// </summary>
    public void ShowAccountValue(JSONObject json)
    {
        AccountText.text = Lines(json.GetField("data"));
    }

    /// <summary>
    /// "name: value", a line for each field of an object; strings lose their quotes.
    /// </summary>
    public static string Lines(JSONObject json)
    {
        string lines = "";
        foreach (string key in json.keys)
        {
            JSONObject field = json.GetField(key);
            lines += key + ": " + (field.str ?? field.ToString()) + "\n";
        }
        return lines.TrimEnd();
    }

    public void ErrorOnAccount(string message)
    {
        AccountText.text = message;
    }
}
