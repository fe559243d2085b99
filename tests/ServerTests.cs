using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>What the program does with the retailer server, against its stand-in.</summary>
public class ServerTests : SceneTest
{
    readonly Server server = new Server();
    /// <summary>
    /// Read once when the class is first used, so every test compares dates against that one day.
    /// </summary>
    static readonly DateTime today = DateTime.Today;

    public ServerTests()
    {
        TestSocketIO.myIp = server.Url;
        Scene.Build();
        Until(() => Text("net") == "CONNECTED");
    }

    public override void Dispose()
    {
        base.Dispose();
        server.Dispose();
    }

    void SignIn(string password = "pass123")
    {
        Run("type username retailer1", "type password " + password, "click NetworkManager.OnLogin");
        // Sign-in counts as done only once the play screen is active and the announcement has
        // text, so later steps start from a filled session.
        Until(() => Object("PlayScreen").activeSelf && Text("AnnouncementText") != "");
    }

    [Fact]
    public void SignInFillsTheSessionFromTheToken()
    {
        SignIn();
        DataManager data = DataManager.Instance;
        Assert.Equal(("R1", "retailer1", 5000, "Corner Shop"), (data.id, data.userName, data.creditPoint, data.Uname));
        Assert.Equal(1, PlayerPrefs.GetInt("isLogin"));
        Assert.False(Object("LoginScreen").activeSelf);
        Assert.Equal("\"Draws every day at 9 PM. Results are shown after each draw.\"", Text("AnnouncementText"));
    }

    [Fact]
    public void SignInReportsEmptyFieldsAndTheServersError()
    {
        // The empty-field checks answer at once, username before password, so no Until is needed.
        Run("click NetworkManager.OnLogin");
        Assert.Equal("Username Can't Be Empty.", Text("ErrorField"));
        Run("type username retailer1", "click NetworkManager.OnLogin");
        Assert.Equal("Password Can't Be Empty.", Text("ErrorField"));

        Run("type password wrong1", "click NetworkManager.OnLogin");
        Until(() => Text("ErrorField") != "");
        Assert.Equal("\"Invalid user name or password\"", Text("ErrorField"));
        Assert.True(Object("LoginScreen").activeSelf);

        server.Dispose();
        Run("click NetworkManager.OnLogin");
        Until(() => Text("ErrorField") != "");
        Assert.Contains("refused", Text("ErrorField"));
    }

    [Fact]
    public void SavedSignInResumesAtStartAndJoinsTheSocket()
    {
        SignIn();
        // Building the scene again without signing in opens the play screen straight away, because
        // the saved sign-in is resumed.
        Scene.Build();
        Assert.True(Object("PlayScreen").activeSelf);

        Run("type TicketToCancel TK00000003", "click NetworkManager.CancelTicket");
        Until(() => Text("RemoveResponse") != "");
        Assert.Equal("Ticket TK00000003 cancelled, 30 points returned", Text("RemoveResponse"));
    }

    [Fact]
    public void RejoinAndAnnouncementShowTheServersText()
    {
        SignIn();
        // Each text is cleared first so that Until waits for a fresh reply instead of the one
        // already shown.
        Scene.Find<StartScreenValues>().AnnouncementText.text = "";
        Run("click NetworkManager.Join");
        Until(() => Text("AnnouncementText") != "");

        Scene.Find<StartScreenValues>().AnnouncementText.text = "";
        Run("click NetworkManager.Announcement");
        Until(() => Text("AnnouncementText") != "");
        Assert.Contains("Draws every day", Text("AnnouncementText"));
    }

    [Fact]
    public void TodaysResultsShowTheNewestDraw()
    {
        SignIn();
        Run("click NetworkManager.ShowResult");
        // A10N/A is shown before the reply arrives; the newest draw replaces it with A1078, and
        // the date fields take today's day, month and year without zero padding.
        Until(() => Text("ResultValueStore") != "A10N/A");
        Assert.Equal("A1078", Text("ResultValueStore"));
        Assert.Equal((today.Day.ToString(), today.Month.ToString(), today.Year.ToString()), (Text("ResultDate"), Text("ResultMonth"), Text("ResultYear")));
        Assert.False(Object("LoadingResult").activeSelf);

        server.Dispose();
        Run("click NetworkManager.ShowResult");
        Until(() => Text("ResultText") != "");
        Assert.False(Object("LoadingResult").activeSelf);
    }

    [Fact]
    public void ResultsOfAChosenDateAndOfADateWithoutDraws()
    {
        SignIn();
        DateTime yesterday = today.AddDays(-1);
        Run("type ResultDate " + yesterday.Day, "type ResultMonth " + yesterday.Month, "type ResultYear " + yesterday.Year, "click NetworkManager.ShowResult1");
        Until(() => !Object("LoadingResult").activeSelf);
        Assert.Equal("A1012", Text("ResultValueStore"));

        DateTime longAgo = today.AddDays(-40);
        Run("type ResultDate " + longAgo.Day, "type ResultMonth " + longAgo.Month, "type ResultYear " + longAgo.Year, "click NetworkManager.ShowResult1");
        Until(() => !Object("LoadingResult").activeSelf);
        Assert.Equal("N/A", Text("ResultValueStore"));
    }

    [Fact]
    public void ReprintPrintsTheTicketOnTheChosenPrinter()
    {
        SignIn();
        DataManager.Instance.PrinterName = "Counter";
        Run("click NetworkManager.GetTicket TK00000001");
        Until(() => Jobs("Counter").Length == 1);
        Assert.Contains("ticketId: TK00000001", Text("TicketText"));
        Assert.True(File.Exists(Path.Combine(Application.dataPath, "CameraSS.png")));
    }

    [Fact]
    public void ReprintOfTheLastTicketsPrintsEachOrSaysThereAreNone()
    {
        SignIn();
        Run("click NetworkManager.GetReprintData 2");
        Until(() => Jobs("default").Length == 2);

        // Asking for zero tickets shows a message and adds no job, so the count stays at two.
        Run("click NetworkManager.GetReprintData 0");
        Until(() => Text("PrintMessage") != "");
        Assert.Equal(2, Jobs("default").Length);
    }

    [Fact]
    public void CancelAnsweredOnceThenRefused()
    {
        SignIn();
        Run("type TicketToCancel tk00000002");
        // A frame runs so the lowercase number is turned upper case before the cancel request is
        // sent.
        Frames();
        Run("click NetworkManager.CancelTicket");
        Until(() => Text("RemoveResponse") != "");
        Assert.Equal("Ticket TK00000002 cancelled, 20 points returned", Text("RemoveResponse"));

        Run("click NetworkManager.CancelTicket");
        Until(() => Text("RemoveResponse") != "");
        Assert.Equal("Ticket TK00000002 is already cancelled", Text("RemoveResponse"));
    }

    [Fact]
    public void TodaysReportFillsTheDateFields()
    {
        SignIn();
        Run("click NetworkManager.ShowBetHist");
        Until(() => Text("EndYear") != "");
        Assert.Contains("tickets: 1", Text("AccountText"));
        // Built from today's numbers with no zero padding, so both the start and end fields read
        // as today in day-month-year order.
        string day = today.Day + "-" + today.Month + "-" + today.Year;
        Assert.Equal((day, day), (Text("StartDate") + "-" + Text("StartMonth") + "-" + Text("StartYear"), Text("EndDate") + "-" + Text("EndMonth") + "-" + Text("EndYear")));
    }

    [Fact]
    public void ReportForChosenDatesShowsThePrintButton()
    {
        SignIn();
        DateTime start = today.AddDays(-1);
        Run("type StartDate " + start.Day, "type StartMonth " + start.Month, "type StartYear " + start.Year,
            "type EndDate " + start.Day, "type EndMonth " + start.Month, "type EndYear " + start.Year, "click NetworkManager.ShowBetHistbyDate");
        Until(() => Object("PrintButton").activeSelf);
        Assert.Contains("tickets: 2", Text("AccountText"));
    }

    [Fact]
    public void ClaimChecksTheNumberAndPaysAWinnerOnce()
    {
        SignIn();
        // TK0001 is rejected without waiting on a request, so the message can be read straight
        // away.
        Run("type ticketId TK0001", "click NetworkManager.ShowClaim");
        Assert.Equal("Please Enter Valid Ticket Number", Text("output"));

        Run("type ticketId tk00000001");
        Frames();
        Run("click NetworkManager.ShowClaim");
        Until(() => Text("output") != "");
        Assert.Equal("\"Paid 900 points for ticket TK00000001\"", Text("output"));

        // A second claim of the same ticket is refused.
        Run("click NetworkManager.ShowClaim");
        Until(() => Text("output") != "");
        Assert.Equal("\"Ticket already claimed\"", Text("output"));

        Run("type ticketId TK00000002", "click NetworkManager.ShowClaim");
        Until(() => Text("output") != "");
        Assert.Equal("\"Ticket is not a winner\"", Text("output"));
    }

    [Fact]
    public void PasswordRulesThenTheServerDecides()
    {
        SignIn();
        // Rows run in order: too long, too short, mismatched, wrong current password and finally a
        // valid change, which the sign-in with newpass1 at the end confirms.
        foreach ((string fields, string message) in new[]
        {
            ("pass123 longer123 longer123", "Password Can't Be more than 8 characters.'"),
            ("pass123 short short", "Password Can't Be less than 6 characters.'"),
            ("pass123 newpass1 newpass2", "New Password and Confirm Password are not Same"),
            ("wrong12 newpass1 newpass1", "\"Current password is wrong\""),
            ("pass123 newpass1 newpass1", "Success"),
        })
        {
            string[] words = fields.Split(' ');
            Run("type OldPassword " + words[0], "type NewPassword " + words[1], "type ConfirmPassword " + words[2], "click NetworkManager.OnPasswordChanged");
            Until(() => Text("ErrorChangePasswords") != "");
            Assert.Equal(message, Text("ErrorChangePasswords"));
        }

        Run("click NetworkManager.OnLogout");
        SignIn("newpass1");
    }

    [Fact]
    public void ComplaintIsStoredUnlessItIsEmpty()
    {
        SignIn();
        // With complaintSelected set and a description given, the submit answers Success; an empty
        // description is then refused with a quoted message.
        Run("set GameManager.complaintSelected 2", "type Description The scanner misses barcodes", "click NetworkManager.OnComplaintSubmit");
        Until(() => Text("ComplaintError") != "");
        Assert.Equal("Success", Text("ComplaintError"));

        Run("type Description", "click NetworkManager.OnComplaintSubmit");
        Until(() => Text("ComplaintError") != "");
        Assert.Equal("\"Complaint content is required\"", Text("ComplaintError"));
    }

    [Fact]
    public void SignOutKeepsOnlyTheDeviceSetupAndTellsTheServer()
    {
        SignIn();
        DataManager.Instance.FolderName = "shop";
        DataManager.Instance.PrinterName = "Counter";
        Run("click NetworkManager.OnLogout");
        Until(() => server.Count("GET /api/auth/retailerLogout/R1") == 1);
        Assert.True(Object("LoginScreen").activeSelf);
        // Session values are cleared, while the folder and printer names set for the device
        // survive sign-out.
        Assert.Equal(("", "", 0, "shop", "Counter"), (DataManager.Instance.token, DataManager.Instance.id, PlayerPrefs.GetInt("isLogin"), DataManager.Instance.FolderName, DataManager.Instance.PrinterName));

        SignIn();
        // Quitting while signed in also sends the logout, so the count reaches two and isLogin is
        // 0 again.
        Engine.Quit();
        Until(() => server.Count("GET /api/auth/retailerLogout/R1") == 2);
        Assert.Equal(0, PlayerPrefs.GetInt("isLogin"));
    }

    [Fact]
    public void ConnectionPanelFollowsTheServer()
    {
        Assert.False(Object("InternetPanel").activeSelf);
        server.Dispose();
        Until(() => Text("net") == "NOT CONNECTED");
        Assert.True(Object("InternetPanel").activeSelf);
    }
}
