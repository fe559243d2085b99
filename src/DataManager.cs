/*
 * Keeps one component alive across scene loads whose properties read and write PlayerPrefs
 * directly. Each value is persisted under its own string key rather than held in a field, so
 * changes outlive the session. Getters fall back to an empty string, or to zero for creditPoint,
 * when a key has never been set.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if another copy wakes later it overwrites this reference.
    /// </summary>
    public static DataManager Instance;
    public RegisterData registerData;

    public void Awake()
    {
        Instance = this;
        // Keeps the object across scene loads so Instance goes on pointing at a live component.
        DontDestroyOnLoad(this);
    }

    public string id
    {
        get { return PlayerPrefs.GetString("id",""); }
        set {  PlayerPrefs.SetString("id",value); }
    }

    public string userName
    {
        get { return PlayerPrefs.GetString("userName", ""); }
        set { PlayerPrefs.SetString("userName", value); }
    }

    public int creditPoint
    {
        get { return PlayerPrefs.GetInt("creditPoint", 0); }
        set { PlayerPrefs.SetInt("creditPoint", value); }
    }

    public string token {
        get { return PlayerPrefs.GetString("token", ""); }
        set { PlayerPrefs.SetString("token", value); }
    }

    public string Uname
    {
        get { return PlayerPrefs.GetString("Uname", ""); }
        set { PlayerPrefs.SetString("Uname", value); }
    }

    public string FolderName
    {
        get { return PlayerPrefs.GetString("FolderName", ""); }
        set { PlayerPrefs.SetString("FolderName", value); }
    }

    public string PrinterName
    {
        get { return PlayerPrefs.GetString("PrinterName", ""); }
        set { PlayerPrefs.SetString("PrinterName", value); }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
