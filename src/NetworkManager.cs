/*
 * Drives the login and play screens for a retailer account and the HTTP calls behind them:
 * sign-in, results, bet history, reprints, claims, password change, complaints, announcements and
 * logout. Handlers start coroutines that build a UnityWebRequest on TestSocketIO.myIp and attach
 * the bearer token held in DataManager. The JSON reply is either written into one of this class's
 * Text fields or passed on to GameManager, PrintingManager or StartScreenValues. Sign-in must come
 * first: it stores the token, sends the socket join event and decodes the user fields from the
 * token. The isLogin preference lets Start skip the login screen on later runs, while ticket
 * cancellation goes over the socket instead of HTTP.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using System.IO;
using TMPro;
using System;
using System.Text;
using System.Globalization;

[System.Serializable]
public class Data
{
    public string id;
    public string userName;
    public int creditPoint;
    public string token;
    public string Uname;
  
}
/// <summary>
/// Target of JsonUtility in two places: SignIn reads the login reply, and DecryptToken reads the
/// decoded token payload. JsonUtility maps by field name, so these names must match the JSON keys
/// exactly.
/// </summary>
[System.Serializable]
public class RegisterData
{  
    public bool success;
    public string token;
    public string id;
    public string userName;
    public int creditPoint;
    public string name;
    public string paymentLink;

    public string error= "Something Went Wrong";
   
    
}
public class NetworkManager : MonoBehaviour
{
    public InputField username;
    public InputField password;
    public Text ErrorField;
    /// <summary>
    /// Assigned in Start, so it is null for any caller that runs before this component's Start.
    /// </summary>
    public static NetworkManager Instance;
    /// <summary>
    /// LoginScreen and PlayScreen are switched as a pair, one active and the other inactive.
    /// LoadingResult is turned on by the result fetches and turned off by their failure paths.
    /// </summary>
    public GameObject LoginScreen, PlayScreen,LoadingResult;

    /// <summary>
    /// Read by OnPressResult1 as day, month and year; OnPressResult overwrites them with today's
    /// values.
    /// </summary>
    public InputField ResultMonth;
    public InputField ResultDate;
    public InputField ResultYear;
    public Text ResultText;
    public TextMeshProUGUI ticketId1;
    public InputField TicketToCancel;
    public Text RemoveResponse;

    /// <summary>
    /// OnPressAccount fills all six with today once its request completes. OnPressAccountByDate
    /// parses them with int.Parse, so non-numeric text throws before any request is sent.
    /// </summary>
    public InputField StartMonth, StartDate, StartYear, EndMonth, EndDate, EndYear;

    /// <summary>
    /// Shown after a by-date history reply whose success is true and hidden when success is false;
    /// request failures leave it as it was.
    /// </summary>
    public GameObject PrintButton;

    /// <summary>
    /// Claim ticket number; OnPressClaim sends it only when it is exactly 10 characters long.
    /// </summary>
    public InputField ticketId;
    public Text output;


    /// <summary>
    /// Read by ChangePassword, which accepts only lengths from 6 to 8 characters.
    /// </summary>
    public InputField OldPassword, NewPassword, ConfirmPassword;
    public Text ErrorChangePasswords;

    /// <summary>
    /// A field rather than a local, so it keeps its value between submissions: a complaintSelected
    /// value outside 1 to 5 leaves the previous submission's title in place.
    /// </summary>
    string ComplaintText;
    // Typed and rebuilt dates are parsed in this order whatever the machine's culture.
    const string DayFirst = "d-M-yyyy";
    public InputField Description;
    public Text ComplaintError;

    public GameObject InternetPanel;
    public TextMeshProUGUI net;
    /// <summary>
    /// Checks username before password, so with both empty only the username message shows. Only
    /// after both pass are the other labels cleared and the request started.
    /// </summary>
    public void OnLogin()
    {
        if (username.text.Length <= 0)
        {
            ErrorField.text = "Username Can't Be Empty.";
            return;
        }
        if (password.text.Length <= 0)
        {
            ErrorField.text = "Password Can't Be Empty.";
            return;
        }
        ClearErrorTexts();
        StartCoroutine(SignIn());
    }

    /// <summary>
    /// Clears every status label this class writes to; the coroutines below repeat the same
    /// clearing inline instead of calling it.
    /// </summary>
    public void ClearErrorTexts() {
        ErrorField.text = "";
        ResultText.text = "";
        RemoveResponse.text = "";
        output.text = "";
        ErrorChangePasswords.text = "";
        ComplaintError.text = "";
    }

    /// <summary>
    /// isLogin is set to 1 after a successful SignIn and to 0 by logout. When it is 1, the token
    /// already held in DataManager is sent with the join event and the play screen opens without
    /// calling the login endpoint.
    /// </summary>
    private void Start()
    {
        Instance = this;


        if (PlayerPrefs.GetInt("isLogin") == 1)
        {
            JSONObject json = new JSONObject();
            json.AddField("token", "Bearer "+DataManager.Instance.token);
            TestSocketIO.Instance.SendData("join", json);
            PlayScreen.SetActive(true);
            LoginScreen.SetActive(false);
        }
        else
        {
            PlayScreen.SetActive(false);
            LoginScreen.SetActive(true);
        }
      
    }

    /// <summary>
    /// Sends the same join message as Start and SignIn, then fetches the announcement.
    /// </summary>
    public void Join() {
        JSONObject json = new JSONObject();
        json.AddField("token", "Bearer " + DataManager.Instance.token);
        TestSocketIO.Instance.SendData("join", json);
        Announcement();

    }
    /// <summary>
    /// Posts the credentials, plus the app version, as a form. On success the token is stored
    /// before the join event is sent, because the join message reads it from DataManager.
    /// DecryptToken then fills the user fields, switches screens and fetches the announcement.
    /// </summary>
    IEnumerator SignIn()
    {

       
        WWWForm form = new WWWForm();
        form.AddField("userName", username.text);
        form.AddField("password", password.text);
        form.AddField("versionCode", Application.version);
        using (UnityWebRequest www = UnityWebRequest.Post(TestSocketIO.myIp + "/api/auth/retailer/login", form))
        {
            Debug.Log(form);
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.downloadHandler.text);

                JSONObject json = new JSONObject(www.downloadHandler.text);

                // The error text comes from the response body as JSON, so quotes are included. A
                // network failure with an empty body shows the request's own error instead.
                ErrorField.text = json.GetField("error")?.ToString() ?? www.error;
            }
            else
            {
                // Set as soon as the request succeeds, before the reply is parsed.
                PlayerPrefs.SetInt("isLogin", 1);
                Debug.Log(www.downloadHandler.text);

                // Only token is taken from the login reply; id, name and credit come from the
                // token itself in DecryptToken.
                RegisterData res = JsonUtility.FromJson<RegisterData>(www.downloadHandler.text);
                DataManager.Instance.token = res.token;

                JSONObject json = new JSONObject();
                json.AddField("token", "Bearer " + DataManager.Instance.token);
                TestSocketIO.Instance.SendData("join", json);
                DecryptToken(res.token);

                
            }
        }
    }

    public void ShowResult1()
    {
        StartCoroutine(OnPressResult1());

    }

    /// <summary>
    /// Fetches results for the date typed into ResultDate, ResultMonth and ResultYear. The loading
    /// indicator is switched on before any parsing.
    /// </summary>
    IEnumerator OnPressResult1()
    {
        LoadingResult.SetActive(true);
        ResultText.text = "";
        ErrorField.text = "";
        ResultText.text = "";
        RemoveResponse.text = "";
        output.text = "";
        ErrorChangePasswords.text = "";
        ComplaintError.text = "";
        // int.Parse drops leading zeros, so 07 becomes 7, which matches the single d and M in
        // DayFirst. A non-number, or an impossible date such as 31-2, throws here and ends the
        // coroutine before the request.
        string ddmmyydate = int.Parse(ResultDate.text) + "-" + int.Parse(ResultMonth.text) + "-" + int.Parse(ResultYear.text);

        DateTime startd = DateTime.ParseExact(ddmmyydate, DayFirst, CultureInfo.InvariantCulture);
        Debug.Log(startd.ToString());


        // The request carries the day after the chosen date. AddDays rolls months and years over,
        // so 31-12 of year Y is sent as Y+1-1-1. Parts are not zero-padded, so the fifth of March
        // goes out as Y-3-5.
        int ddd = startd.AddDays(1).Day;
        int mmm = startd.AddDays(1).Month;
        int yyy = startd.AddDays(1).Year;
        Debug.Log(TestSocketIO.myIp + "/api/retailers/days7/" + yyy + "-" + mmm + "-" + ddd);
        using (UnityWebRequest www = UnityWebRequest.Get(TestSocketIO.myIp + "/api/retailers/days7/" + yyy + "-" + mmm + "-" + ddd))
        {
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                JSONObject json = new JSONObject(www.downloadHandler.text);

                ResultText.text = json.GetField("error")?.ToString() ?? www.error;
                LoadingResult.SetActive(false);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);

                JSONObject json = new JSONObject(www.downloadHandler.text);
                // On success the loading indicator is left for ShowResultValue to handle.
                if ((bool)json.GetField("success"))
                {
                    GameManager.Instance.ShowResultValue(json);
                }
                else
                {
                    ResultText.text = "Unable to Fetch Data";
                    LoadingResult.SetActive(false);
                }
            }
        }

    }

    public void ShowResult()
    {
        StartCoroutine(OnPressResult());

    }

    /// <summary>
    /// Sends the same request as OnPressResult1 but for today. The day after today comes straight
    /// from DateTime.Now, so nothing typed is parsed and no input can throw here.
    /// </summary>
    IEnumerator OnPressResult()
    { LoadingResult.SetActive(true);
        // Pre-fills the date fields with today's date.
        ResultMonth.text = System.DateTime.Now.Month.ToString();
        ResultDate.text = System.DateTime.Now.Day.ToString();
        ResultYear.text = System.DateTime.Now.Year.ToString();
        ResultText.text = "";
        ErrorField.text = "";
        ResultText.text = "";
        RemoveResponse.text = "";
        output.text = "";
        ErrorChangePasswords.text = "";
        ComplaintError.text = "";


       int ddd= System.DateTime.Now.AddDays(1).Day;
        int mmm = System.DateTime.Now.AddDays(1).Month;
        int yyy = System.DateTime.Now.AddDays(1).Year;
        Debug.Log(TestSocketIO.myIp + "/api/retailers/days7/" + yyy + "-" + mmm + "-" + ddd );
        using (UnityWebRequest www = UnityWebRequest.Get(TestSocketIO.myIp + "/api/retailers/days7/"+yyy+"-"+mmm+"-"+ddd))
        {
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                JSONObject json = new JSONObject(www.downloadHandler.text);

                ResultText.text = json.GetField("error")?.ToString() ?? www.error;
                LoadingResult.SetActive(false);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);

                JSONObject json = new JSONObject(www.downloadHandler.text);
                if ((bool)json.GetField("success"))
                {
                    GameManager.Instance.ShowResultValue(json);
                }
                else
                {
                    ResultText.text = "Unable to Fetch Data";
                    LoadingResult.SetActive(false);
                }
            }
        }

    }


    public void GetTicket(string value) {
        StartCoroutine(GetTicketForReprint(value));
    }
    /// <summary>
    /// Fetches one ticket by id and hands only the first element of the reply's data array to
    /// PrintingManager. On failure the body is only logged and the user sees no message.
    /// </summary>
    IEnumerator GetTicketForReprint(string value) {
        ResultText.text = "";
        ErrorField.text = "";
        ResultText.text = "";
        RemoveResponse.text = "";
        output.text = "";
        ErrorChangePasswords.text = "";
        ComplaintError.text = "";
        Debug.Log(TestSocketIO.myIp + "/api/retailers/ticket/" + value );
        using (UnityWebRequest www = UnityWebRequest.Get(TestSocketIO.myIp + "/api/retailers/ticket/" + value))
        {
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                JSONObject json = new JSONObject(www.downloadHandler.text);
                Debug.Log(json);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
                JSONObject json = new JSONObject(www.downloadHandler.text);

                json = json.GetField("data");
                json = json[0];
                PrintingManager.Instance.GenerateFileForReprint(json);
            }
        }
    }

    public void GetReprintData(string value) {
        StartCoroutine(GetTicketNumForReprint(value));
    }
    /// <summary>
    /// Unlike GetTicketForReprint, passes the whole data array to GenerateFileForReprintRaw. An
    /// empty array goes to NotEnoughData instead.
    /// </summary>
    IEnumerator GetTicketNumForReprint(string value)
    {
        ResultText.text = "";
        ErrorField.text = "";
        ResultText.text = "";
        RemoveResponse.text = "";
        output.text = "";
        ErrorChangePasswords.text = "";
        ComplaintError.text = "";
        Debug.Log(TestSocketIO.myIp + "/api/retailers/reprint/" + value);
        using (UnityWebRequest www = UnityWebRequest.Get(TestSocketIO.myIp + "/api/retailers/reprint/" + value))
        {
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                JSONObject json = new JSONObject(www.downloadHandler.text);
                Debug.Log(json);
            }
            else
            {
                JSONObject json = new JSONObject(www.downloadHandler.text);
                Debug.Log(json);
                json = json.GetField("data");
                Debug.Log(www.downloadHandler.text);
                // Count is the number of items in data; zero means there is nothing to reprint.
                if(json.Count>0)
                PrintingManager.Instance.GenerateFileForReprintRaw(json);

                else
                {
                    PrintingManager.Instance.NotEnoughData();
                }
            }
        }
    }

    public void CancelTicket() {

       
        OnPressCancel();
    }

    /// <summary>
    /// Cancels over the socket rather than HTTP, sending the retailer id from DataManager and the
    /// typed ticket id as is. No reply is awaited here; RemoveBetResponse puts whatever text it is
    /// given into RemoveResponse.
    /// </summary>
    public void OnPressCancel()
    {
        RemoveResponse.text = "";
        ErrorField.text = "";
        ResultText.text = "";
        RemoveResponse.text = "";
        output.text = "";
        ErrorChangePasswords.text = "";
        ComplaintError.text = "";
        JSONObject json = new JSONObject();
        json.AddField("retailerId", DataManager.Instance.id);
        json.AddField("ticketId", TicketToCancel.text);
        TestSocketIO.Instance.SendData("removeBet", json);
       
    }

    public void RemoveBetResponse( string Text) {
        RemoveResponse.text = Text;
    }



    public void ShowBetHist()
    {
        StartCoroutine(OnPressAccount());

    }
    /// <summary>
    /// Loads today's bet history, with dateStart set to today and dateEnd to tomorrow. The
    /// ParseExact round trip only rebuilds today as a DateTime so that AddDays can roll over: the
    /// last day of a month gives dateEnd on the first of the next month.
    /// </summary>
    IEnumerator OnPressAccount()
    {
        int startdate = System.DateTime.Now.Day;
        int startmonth = System.DateTime.Now.Month;
        int startyear = System.DateTime.Now.Year;

        DateTime startd = DateTime.ParseExact(startdate + "-" + startmonth + "-" + startyear, DayFirst, CultureInfo.InvariantCulture);
        int dd = startd.AddDays(1).Day;
        int mm = startd.AddDays(1).Month;
        int yy = startd.AddDays(1).Year;
        Debug.Log(TestSocketIO.myIp + "/api/retailers/betHistoryReports?dateStart=" + startyear + "-" + startmonth + "-" + startdate + "&dateEnd=" + yy + "-" + mm + "-" + dd);
        using (UnityWebRequest www = UnityWebRequest.Get(TestSocketIO.myIp + "/api/retailers/betHistoryReports?dateStart=" + startyear + "-" + startmonth + "-" + startdate + "&dateEnd=" + yy + "-" + mm + "-" + dd))
        {
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);

            yield return www.SendWebRequest();

            // Failures are parsed but neither shown nor passed to GameManager.
            if (www.isNetworkError || www.isHttpError)
            {
                JSONObject json = new JSONObject(www.downloadHandler.text);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);

                JSONObject json = new JSONObject(www.downloadHandler.text);
                if ((bool)json.GetField("success"))
                {
                    GameManager.Instance.ShowAccountValue(json);
                }
                else
                {
                    GameManager.Instance.ErrorOnAccount("Unable to Fetch Data");
                }
            }
        }

        // Both the start and end fields get today. Because OnPressAccountByDate adds one day to
        // the end date, pressing it without edits sends the same range as this request.
        StartMonth.text = startmonth.ToString();
        StartDate.text = startdate.ToString();
        StartYear.text = startyear.ToString();

        EndMonth.text = startmonth.ToString();
        EndDate.text = startdate.ToString();
        EndYear.text = startyear.ToString();



    }

    public void ShowBetHistbyDate()
    {
       Debug.Log("dfvdf");
        StartCoroutine(OnPressAccountByDate());
    }
    /// <summary>
    /// Reads the range from the six fields. Only the end date is rebuilt through DateTime to add
    /// one day, so an impossible end date throws, while the start parts are sent as parsed integers
    /// without a date check. For example, start 1-3-Y and end 31-3-Y request dateStart=Y-3-1 and
    /// dateEnd=Y-4-1.
    /// </summary>
    IEnumerator OnPressAccountByDate()
    {


       Debug.Log("dfvdf");



       
        int EndYearData = int.Parse(EndYear.text);
        int EndMonthData = int.Parse(EndMonth.text);
        int EndDateData = int.Parse(EndDate.text);

        DateTime endd = DateTime.ParseExact(EndDateData + "-" + EndMonthData + "-" + EndYearData, DayFirst, CultureInfo.InvariantCulture);
        int enddd = endd.AddDays(1).Day;
        int endmm = endd.AddDays(1).Month;
        int endyy = endd.AddDays(1).Year;





        int StartDateData = int.Parse(StartDate.text);
        int StartMonthData = int.Parse(StartMonth.text);
        int StartYearData = int.Parse(StartYear.text);

        Debug.Log(TestSocketIO.myIp + "/api/retailers/betHistoryReports?dateStart=" + StartYearData + "-" + StartMonthData + "-" + StartDateData + "&dateEnd=" + endyy + "-" + endmm + "-" + enddd);
        using (UnityWebRequest www = UnityWebRequest.Get(TestSocketIO.myIp + "/api/retailers/betHistoryReports?dateStart=" + StartYearData + "-" + StartMonthData + "-" + StartDateData + "&dateEnd=" + endyy + "-" + endmm + "-" + enddd))
        {
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);

            yield return www.SendWebRequest();

            // A failed request shows nothing and leaves PrintButton in its previous state.
            if (www.isNetworkError || www.isHttpError)
            {
                JSONObject json = new JSONObject(www.downloadHandler.text);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);

                JSONObject json = new JSONObject(www.downloadHandler.text);
                if ((bool)json.GetField("success"))
                {
                    PrintButton.SetActive(true);
                    GameManager.Instance.ShowAccountValue(json);
                }
                else
                {
                    PrintButton.SetActive(false);
                    GameManager.Instance.ErrorOnAccount("Unable to Fetch Data");
                }
            }
        }

    }

    public void ShowClaim()
    {
        StartCoroutine(OnPressClaim());
    }
    /// <summary>
    /// Claims a ticket whose id is exactly 10 characters. Any other length shows the validation
    /// message without a request.
    /// </summary>
    IEnumerator OnPressClaim()
    {
        output.text = "";
        ErrorField.text = "";
        ResultText.text = "";
        RemoveResponse.text = "";
        output.text = "";
        ErrorChangePasswords.text = "";
        ComplaintError.text = "";
        if (ticketId.text != "" && ticketId.text.Length == 10){
            WWWForm form = new WWWForm();
            form.AddField("ticketId", ticketId.text);
        

     
            using (UnityWebRequest www = UnityWebRequest.Post(TestSocketIO.myIp + "/api/retailers/claim/", form))
            {
                // Created through Post so the form becomes the request body, then switched to PUT
                // before sending.
                www.method = "PUT";

                www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);

                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    JSONObject json = new JSONObject(www.downloadHandler.text);
                    output.text = json.GetField("error")?.ToString() ?? www.error;
                }
                else
                {
                    Debug.Log(www.downloadHandler.text);

                    JSONObject json = new JSONObject(www.downloadHandler.text);
                    // ToString returns the value as JSON text, so a string arrives wrapped in
                    // quotes.
                    output.text = json.GetField("data").ToString();
                }
            }
        }
        else
        {
            output.text = "Please Enter Valid Ticket Number";
        }
    }


    public void Announcement()
    {
      
        StartCoroutine(GetAnnouncement());
    }

    /// <summary>
    /// Only a reply without a network or HTTP error is used. Both branches pass the data value as
    /// JSON text, so the success flag does not change what StartScreenValues receives.
    /// </summary>
    IEnumerator GetAnnouncement()
    {
        Debug.Log(TestSocketIO.myIp + "/api/retailers/announcement" + DataManager.Instance.userName);

        using (UnityWebRequest www = UnityWebRequest.Get(TestSocketIO.myIp + "/api/retailers/announcement"))
        {
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);

            yield return www.SendWebRequest();

            if (!www.isNetworkError && !www.isHttpError)
            {
                JSONObject json = new JSONObject(www.downloadHandler.text);

                if ((bool)json.GetField("success"))
                {
                    StartScreenValues.Instance.GetAnnouncements(json.GetField("data").ToString());
                }
                else
                {
                    StartScreenValues.Instance.GetAnnouncements(json.GetField("data").ToString());
                }
            }
        }
    }

    public void OnPasswordChanged()
    {
        StartCoroutine(ChangePassword());
    }

    /// <summary>
    /// Checks run in order: longer than 8 characters first, then shorter than 6, then new against
    /// confirm. The first failing rule sets the message, and no request is sent.
    /// </summary>
    IEnumerator ChangePassword()
    {
        ErrorChangePasswords.text = "";
        ErrorField.text = "";
        ResultText.text = "";
        RemoveResponse.text = "";
        output.text = "";
        ErrorChangePasswords.text = "";
        ComplaintError.text = "";
        if (OldPassword.text.Length > 8 || NewPassword.text.Length > 8 || ConfirmPassword.text.Length > 8)
        {
            ErrorChangePasswords.text = "Password Can't Be more than 8 characters.'";
        }
        else if (OldPassword.text.Length < 6 || NewPassword.text.Length < 6 || ConfirmPassword.text.Length < 6)
        {
            ErrorChangePasswords.text = "Password Can't Be less than 6 characters.'";
        }
        else if (OldPassword.text == "" || NewPassword.text == "" || ConfirmPassword.text == "")
        {
            ErrorChangePasswords.text = "Password Can't Be Empty.'";
        }
        else if (NewPassword.text != ConfirmPassword.text)
        {
            ErrorChangePasswords.text = "New Password and Confirm Password are not Same";
        }
        else
        {
            // Only the current and new passwords are sent, since the confirmation is checked
            // locally. Built with Post for the form body, then sent as PUT.
            WWWForm form = new WWWForm();
            form.AddField("currentPassword", OldPassword.text);
            form.AddField("newPassword", NewPassword.text);
         
            using (UnityWebRequest www = UnityWebRequest.Post(TestSocketIO.myIp + "/api/auth/updatepassword", form))
            {
                Debug.Log(TestSocketIO.myIp + "/api/auth/updatepassword");
                www.method = "PUT";
                www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);

                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    JSONObject json = new JSONObject(www.downloadHandler.text);

                    ErrorChangePasswords.text = json.GetField("error")?.ToString() ?? www.error;
                }
                else
                {
                    Debug.Log(www.downloadHandler.text);

                    JSONObject json = new JSONObject(www.downloadHandler.text);

                    if ((bool)json.GetField("success"))
                    {
                        ErrorChangePasswords.text = "Success";
                    }
                    else
                    {
                        ErrorChangePasswords.text = "Failed";
                    }
                }

            }
        }
    }

    public void OnComplaintSubmit()
    {
        StartCoroutine(SubmitComplaint());
    }

    /// <summary>
    /// Maps GameManager.complaintSelected values 1 to 5 to fixed titles and posts the chosen title
    /// with the free-text Description as content.
    /// </summary>
    IEnumerator SubmitComplaint()
    {
        ComplaintError.text = "";
        ErrorField.text = "";
        ResultText.text = "";
        RemoveResponse.text = "";
        output.text = "";
        ErrorChangePasswords.text = "";
        ComplaintError.text = "";

        if (GameManager.Instance.complaintSelected == 1)
        {
            ComplaintText = "Facing issue with printer";
        }
        else if (GameManager.Instance.complaintSelected == 2)
        {
            ComplaintText = "Facing issue with scanner";
        }
        else if (GameManager.Instance.complaintSelected == 3)
        {
            ComplaintText = "Facing issue with Result";
        }
        else if (GameManager.Instance.complaintSelected == 4)
        {
            ComplaintText = "Facing Issue with Barcode";
        }
        else if (GameManager.Instance.complaintSelected == 5)
        {
            ComplaintText = "Facing issue with software";
        }


        WWWForm form = new WWWForm();
        form.AddField("title", ComplaintText);
        form.AddField("content", Description.text);

        using (UnityWebRequest www = UnityWebRequest.Post(TestSocketIO.myIp + "/api/retailers/complaint", form))
        {          

            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                JSONObject json = new JSONObject(www.downloadHandler.text);
                ComplaintError.text = json.GetField("error")?.ToString() ?? www.error;
            }
            else
            {
                Debug.Log(www.downloadHandler.text);

                JSONObject json = new JSONObject(www.downloadHandler.text);

                if ((bool)json.GetField("success"))
                {
                    ComplaintError.text = "Success";
                }
                else
                {
                    ComplaintError.text = "Failed";
                }
            }
        }
    }


    /// <summary>
    /// Reads the user fields from the token's middle part without contacting the server. The token
    /// needs at least three dot-separated parts. The second part is base64url text, which becomes
    /// standard base64 by swapping - and _ and padding with = to a multiple of four. A 10-character
    /// payload gives 4 - 10 % 4 = 2, so two = are added. A 12-character payload gives 4, which is
    /// skipped. With fewer than three parts nothing changes and the login screen stays up.
    /// </summary>
    void DecryptToken(string token) {
        string[] parts = token.Split('.');
        if (parts.Length > 2)
        {
            string payload = parts[1].Replace('-', '+').Replace('_', '/');
            int padding = 4 - payload.Length % 4;
            if (padding < 4)
            {
                payload += new string('=', padding);
            }
            // Text that is not valid base64 makes FromBase64String throw, which ends SignIn before
            // the screens switch.
            byte[] decode = Convert.FromBase64String(payload);
            string decodedstring = Encoding.ASCII.GetString(decode);
            Debug.Log(decodedstring);
            RegisterData res = JsonUtility.FromJson<RegisterData>(decodedstring);
            DataManager.Instance.id = res.id;
            DataManager.Instance.userName = res.userName;
            DataManager.Instance.creditPoint = res.creditPoint;
            DataManager.Instance.Uname = res.name;
            PlayScreen.SetActive(true);
            LoginScreen.SetActive(false);

            Announcement();
        }

    }


    public void OnLogout()
    {
        StartCoroutine(OnPressLogout());
    }
    /// <summary>
    /// Switches to the login screen and clears local state before the request is sent, so the
    /// client-side logout does not wait for the server's reply.
    /// </summary>
    IEnumerator OnPressLogout()
    {
        Debug.Log(TestSocketIO.myIp + "/api/auth/retailerLogout/" + DataManager.Instance.userName);
        using (UnityWebRequest www = UnityWebRequest.Get(TestSocketIO.myIp + "/api/auth/retailerLogout/" + DataManager.Instance.id))
        {
            string Foldername = DataManager.Instance.FolderName;
            string PrinterName = DataManager.Instance.PrinterName;
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);
            // DeleteAll erases every stored preference, so FolderName and PrinterName are read
            // from DataManager beforehand and assigned back afterwards. isLogin is written as 0 so
            // Start shows the login screen on the next run.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("isLogin", 0);
            DataManager.Instance.FolderName = Foldername;
            DataManager.Instance.PrinterName = PrinterName;
            PlayScreen.SetActive(false);
            LoginScreen.SetActive(true);
           


            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                JSONObject json = new JSONObject(www.downloadHandler.text);

                ErrorField.text = json.GetField("error")?.ToString() ?? www.error;
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
            }
        }

    }

    /// <summary>
    /// Works as a two-step cancel: when both fields are empty it quits the application; otherwise
    /// it only clears them.
    /// </summary>
    public void OnCancel()
    {
        if (username.text == "" && password.text == "")
        {
            Application.Quit();
            return;
        }
        username.text = "";
        password.text = "";
    }

    /// <summary>
    /// Unity calls this on quit; it starts the logout coroutine.
    /// </summary>
    public void OnApplicationQuit()
    {
        OnLogout();
    }

    /// <summary>
    /// NoInter and YesInter set the status label and the panel together; TestInternet toggles only
    /// the panel.
    /// </summary>
    public void NoInter() {
        net.text = "NOT CONNECTED";
        InternetPanel.SetActive(true);
    }
    public void YesInter()
    {
        net.text = "CONNECTED";
        InternetPanel.SetActive(false);
    }
    /// <summary>
    /// Count of consecutive failed checks in TestInternet.
    /// </summary>
    float failedChecks = 0;
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Appends the value and a newline to text.txt in a folder under C:\Users named by the
    /// FolderName preference. StreamWriter in append mode creates the file if it is absent.
    /// </summary>
    public static void WriteString(string value)
    {
    
        string path = "C:\\Users\\" + PlayerPrefs.GetString("FolderName", "") + "\\text.txt";
        
        StreamWriter SW = new StreamWriter(path, true);
 
        SW.WriteLine(value);
  
        SW.Close();
    }
    /// <summary>
    /// failedChecks counts consecutive failed checks. The panel appears only after more than 5000
    /// failures in a row, and any success hides it and resets the count.
    /// </summary>
    IEnumerator TestInternet()
    {
        WWW internet = new WWW("www.google.com");
        yield return internet;
        if (internet.error != null)
        {
            failedChecks++;
            // Every failure appends the new running count to the file through WriteString.
            WriteString(failedChecks.ToString());
            if (failedChecks > 5000)
            {
                InternetPanel.SetActive(true);
            }
        }
        else
        {
            InternetPanel.SetActive(false);

            failedChecks = 0;
        }

    }
}
