using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using ExcelHost;
using ExcelSMS2015;
using ExcelSMS2015.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job as a user runs it: the add-in registered as regasm does, loaded by the Excel stand-in, its
/// controls clicked there, its dialogs answered, against the gateway stand-in on a free localhost port.
/// </summary>
public class JobTests : IDisposable
{
    static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
    HostForm host;
    Process gateway;
    string gatewayUrl;
    readonly List<string> delivered = new List<string>();

    public JobTests()
    {
        Settings.Default.SMSProfileID = "";
        Settings.Default.Save();
        Regasm("/register");
    }

    public void Dispose()
    {
        host?.Close();
        if (gateway != null)
            gateway.Kill();
    }

    static void Regasm(string verb)
    {
        Process.Start(new ProcessStartInfo("mono", "ExcelHost.exe " + verb + " " + typeof(AddinModule).Assembly.Location) { UseShellExecute = false, WorkingDirectory = Bin }).WaitForExit();
    }

    HostForm Start(int version = 16)
    {
        host = new HostForm(version);
        host.Show();
        return host;
    }

    void StartGateway(int credits)
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        gateway = Process.Start(new ProcessStartInfo("mono", "SmsGateway.exe " + port + " demo secret " + credits) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Bin });
        gateway.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (delivered) delivered.Add(e.Data); };
        gateway.BeginOutputReadLine();
        gateway.StandardError.ReadLine();
        gatewayUrl = "http://localhost:" + port + "/";
    }

    /// <summary>
    /// Clicks the bar's control with this caption, or the item, and answers the dialogs it opens, in turn, with the steps.
    /// Gives what came up: a message box's text, or the type name of a form that no step was left for
    /// (closed at once).
    /// </summary>
    List<string> Click(string caption, params Action<Form>[] steps)
    {
        return Click(Items(host.Controls.OfType<ToolStrip>()).First(i => i.Text == caption), steps);
    }

    List<string> Click(ToolStripItem item, params Action<Form>[] steps)
    {
        List<string> seen = new List<string>();
        Queue<Action<Form>> answers = new Queue<Action<Form>>(steps);
        Form last = null;
        int ticks = 0;
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
            if (++ticks > 300 && top != null)
                top.Close();
            if (top == null || top == last)
                return;
            last = top;
            FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text != null || answers.Count == 0)
            {
                seen.Add(text != null ? (string)text.GetValue(top) : top.GetType().Name);
                top.Close();
            }
            else
            {
                // Answered from the message loop, not in the tick: Mono does not tick a timer again
                // while its Tick runs, and the answer may open a message box.
                seen.Add(top.GetType().Name);
                top.BeginInvoke(answers.Dequeue(), top);
            }
        };
        timer.Start();
        try
        {
            item.PerformClick();
        }
        finally
        {
            timer.Dispose();
        }
        return seen;
    }

    static IEnumerable<ToolStripItem> Items(IEnumerable<ToolStrip> strips)
    {
        return strips.SelectMany(s => s.Items.Cast<ToolStripItem>()).SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem ? Items(new[] { ((ToolStripMenuItem)i).DropDown }) : new ToolStripItem[0]));
    }

    static Action<Form> Fill(params string[] namesAndTexts)
    {
        return form =>
        {
            for (int i = 0; i < namesAndTexts.Length - 1; i += 2)
                form.Controls.Find(namesAndTexts[i], true)[0].Text = namesAndTexts[i + 1];
            ((Button)form.Controls.Find(namesAndTexts.Last(), true)[0]).PerformClick();
        };
    }

    List<string> LogIn(string password = "secret", string user = "demo")
    {
        return Click("Settings", Fill("txtGatewayUrl", gatewayUrl, "txtUserName", user, "txtPassword", password, "btnOK"), Fill("btnCancel"));
    }

    void Select(params string[] cells)
    {
        host.Grid.ClearSelection();
        foreach (string cell in cells)
            host.Grid[cell[0] - 'A', int.Parse(cell.Substring(1)) - 1].Selected = true;
    }

    List<string> Delivered(int count)
    {
        for (int i = 0; i < 100 && delivered.Count < count; i++)
            Thread.Sleep(50);
        lock (delivered)
            return delivered.ToList();
    }

    [Fact]
    public void RegisterLoadAndUnregister()
    {
        Start();
        Assert.Equal(new[] { "Perfect XL SMS:", "Send SMS", "Check Balance", "Change Password", "Generate Numbers", "Settings", "Support", "About Us" }, Items(host.Controls.OfType<ToolStrip>()).Select(i => i.Text));
        Assert.False(host.Modules[0].GetContainer().Components.OfType<ADXContextMenu>().Single().UseForRibbon);
        Assert.Equal(new[] { "Send SMS" }, Items(new[] { host.Grid.ContextMenuStrip }).Select(i => i.Text));
        host.Close();

        Start(11);
        Assert.True(host.Modules[0].GetContainer().Components.OfType<ADXContextMenu>().Single().UseForRibbon);
        Assert.Contains("&Perfect XL SMS", Items(host.Controls.OfType<ToolStrip>()).Select(i => i.Text));
        Assert.DoesNotContain("&Generate Numbers", Items(host.Controls.OfType<MenuStrip>()).Select(i => i.Text));
        host.Close();

        Regasm("/unregister");
        Assert.Empty(Start().Controls.OfType<ToolStrip>());
    }

    [Fact]
    public void AboutOpensFromTheRibbon()
    {
        Start();
        Click("About Us");
        Form about = Application.OpenForms.Cast<Form>().Single(f => f.Visible && f.Text == "About Us");
        Assert.Equal("ExcelSMS2015", about.Controls["lblName"].Text);
        about.Close();
    }

    [Fact]
    public void SupportHandsTheHomePageToTheShell()
    {
        // Mono's shell looks the URL up on PATH as a program: the one put there records that it was run.
        string shell = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        string program = Path.Combine(shell, Settings.Default.HomePage);
        Directory.CreateDirectory(Path.GetDirectoryName(program));
        File.WriteAllText(program, "#!/bin/sh\ntouch \"$0.opened\"\n");
        Process.Start("chmod", "+x " + program).WaitForExit();
        Environment.SetEnvironmentVariable("PATH", shell + ":" + Environment.GetEnvironmentVariable("PATH"));
        Start();
        Assert.Empty(Click("Support"));
        for (int i = 0; i < 100 && !File.Exists(program + ".opened"); i++)
            Thread.Sleep(50);
        Assert.True(File.Exists(program + ".opened"));
    }

    [Fact]
    public void SettingsLogsInAndSavesTheProfile()
    {
        StartGateway(10);
        Start();
        Assert.Equal(new[] { "frmSettings" }, LogIn());
        Settings.Default.Reload();
        Assert.NotEqual("", Settings.Default.SMSProfileID);
    }

    [Fact]
    public void SettingsRefusesAWrongPasswordAndAnEmptyUserName()
    {
        StartGateway(10);
        Start();
        Assert.Equal(new[] { "frmSettings", "Wrong user name or password.", "frmSettings" }, LogIn("wrong"));
        Assert.Equal(new[] { "frmSettings", "Please enter your user name.", "frmSettings" }, LogIn("secret", ""));
        Settings.Default.Reload();
        Assert.Equal("", Settings.Default.SMSProfileID);
    }

    [Fact]
    public void SendSMSFromTheContextMenuDeliversToTheSelectedNumbers()
    {
        StartGateway(10);
        Start();
        LogIn();
        host.Grid[0, 0].Value = 923001234567.0;
        host.Grid[0, 1].Value = 923001234568.0;
        Select("A1", "A2");
        Assert.Equal(new[] { "frmCompose", "2 message(s) sent. Credits left: 8." }, Click(host.Grid.ContextMenuStrip.Items[0], Fill("txtMessage", "Hello", "btnSend")));
        Assert.Equal(new[] { "923001234567\tHello", "923001234568\tHello" }, Delivered(2));
    }

    [Fact]
    public void SendSMSFromTheContextMenuWithNoSelectionAsksForARange()
    {
        Start();
        Select();
        Assert.Equal(new[] { "Please select a Range in Excel and choose this option." }, Click(host.Grid.ContextMenuStrip.Items[0]));
    }

    [Fact]
    public void SendSMSThatTheCreditsDoNotCoverIsRefused()
    {
        StartGateway(1);
        Start();
        LogIn();
        host.Grid[1, 0].Value = 923001234567.0;
        host.Grid[1, 1].Value = "923001234568";
        Select("B1", "B2", "B3");
        Assert.Equal(new[] { "frmCompose", "Not enough credits: 2 needed, 1 left.", "frmCompose" }, Click(host.Grid.ContextMenuStrip.Items[0], Fill("txtMessage", "Hello", "btnSend"), Fill("btnCancel")));
        Assert.Empty(Delivered(0));
    }

    [Fact]
    public void CheckBalanceShowsTheCreditsAfreshEachTime()
    {
        StartGateway(10);
        Start();
        LogIn();
        string balance = null;
        Action<Form> read = form => { balance = form.Controls["lblBalance"].Text; Fill("btnOK")(form); };
        Click("Check Balance", read);
        Assert.Equal("Credits left: 10", balance);
        host.Grid[0, 0].Value = 923001234567.0;
        Select("A1");
        Click("Send SMS", Fill("txtMessage", "Hello", "btnSend"));
        Click("Check Balance", read);
        Assert.Equal("Credits left: 9", balance);
    }

    [Fact]
    public void CheckBalanceWithNoProfileOpensSettingsAndCancelEndsIt()
    {
        Start();
        Assert.Equal(new[] { "frmSettings" }, Click("Check Balance", Fill("btnCancel")));
    }

    [Fact]
    public void ChangePasswordChangesTheOneThatLogsIn()
    {
        StartGateway(10);
        Start();
        LogIn();
        Assert.Equal(new[] { "frmChangePassword", "Your password has been changed." }, Click("Change Password", Fill("txtOldPassword", "secret", "txtNewPassword", "new", "txtConfirmPassword", "new", "btnOK")));
        Assert.Equal(new[] { "frmSettings", "Wrong user name or password.", "frmSettings" }, LogIn("secret"));
        Assert.Equal(new[] { "frmSettings" }, LogIn("new"));
    }

    [Fact]
    public void ChangePasswordRefusesAMismatchAndAWrongOldPassword()
    {
        StartGateway(10);
        Start();
        LogIn();
        Assert.Equal(new[] { "frmChangePassword", "The new password and its confirmation do not match.", "frmChangePassword", "The old password is wrong.", "frmChangePassword" },
            Click("Change Password", Fill("txtOldPassword", "secret", "txtNewPassword", "new", "txtConfirmPassword", "other", "btnOK"), Fill("txtOldPassword", "wrong", "txtConfirmPassword", "new", "btnOK"), Fill("btnCancel")));
        Assert.Equal(new[] { "frmSettings" }, LogIn("secret"));
    }

    [Fact]
    public void GenerateNumbersFillsTheColumnFromTheActiveCell()
    {
        Start();
        host.Grid.CurrentCell = host.Grid[1, 1];
        Assert.Equal(new[] { "frmGenerateNumbers", "Please enter how many numbers to generate (1 or more).", "frmGenerateNumbers" }, Click("Generate Numbers", Fill("txtFirstNumber", "923001234567", "txtCount", "0", "btnOK"), Fill("btnCancel")));
        Assert.All(Enumerable.Range(0, 5), row => Assert.Null(host.Grid[1, row].Value));
        Click("Generate Numbers", Fill("txtFirstNumber", "923001234567", "txtCount", "3", "btnOK"));
        Assert.Equal(new object[] { null, 923001234567.0, 923001234568.0, 923001234569.0, null }, Enumerable.Range(0, 5).Select(row => host.Grid[1, row].Value));
    }
}
