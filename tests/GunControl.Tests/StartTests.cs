using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GunControl;
using Xunit;
using AppContext = GunControl.AppContext;

/// <summary>
/// Runs WinForms code as the program does: on an STA thread with a message loop, with the windows
/// it opens answered from a timer on that thread.
/// </summary>
public static class Gui
{
    /// <summary>
    /// Runs body on a new STA thread and rethrows what it, or a UI event handler, throws. Mono
    /// starts AppContext when it compiles a method that names it, so a test names it only in
    /// methods that run inside body, after Answer.
    /// </summary>
    public static void Run(Action body, int timeoutSeconds = 120)
    {
        Exception error = null;
        ThreadExceptionEventHandler onError = (s, e) => error = error ?? e.Exception;
        var thread = new Thread(() =>
        {
            Application.ThreadException += onError;
            try { body(); }
            catch (Exception e) { error = error ?? e; }
            finally { Application.ThreadException -= onError; }
        });
        thread.IsBackground = true;
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(TimeSpan.FromSeconds(timeoutSeconds)), "The windows did not finish in time.");
        if (error != null) throw new Exception("The GUI failed.", error);
    }

    /// <summary>
    /// Every 200 ms offers each open window, once, to answer; answer returns false to be offered
    /// the window again on the next tick. The timer does not tick inside its own Tick, so an answer
    /// that opens a modal window posts that step with BeginInvoke.
    /// </summary>
    public static System.Windows.Forms.Timer Answer(Func<Form, bool> answer)
    {
        var done = new HashSet<Form>();
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                if (!done.Contains(form) && answer(form)) done.Add(form);
        };
        timer.Start();
        return timer;
    }

    /// <summary>
    /// Starts the program, agrees to the licence (or runs licence on its window) and, once the main
    /// window has loaded, runs job on it (posted, so it may open modal windows) and closes it;
    /// answer answers the other windows.
    /// </summary>
    public static void OnMain(Action<MainForm> job, Func<Form, bool> answer, Action<Form> licence = null)
    {
        Run(() =>
        {
            using (Answer(form =>
            {
                if (form is LicenseAgreementForm)
                    form.BeginInvoke(new Action(() => (licence ?? Agree)(form)));
                else if (form is MainForm main)
                {
                    if (!Field<System.Windows.Forms.Timer>(form, "timer").Enabled) return false;
                    main.BeginInvoke(new Action(() => { try { job(main); } finally { main.Close(); } }));
                }
                else return answer(form);
                return true;
            }))
            {
                AppContext.Session.AppSettings.Data.ComPort = "COM3";
                typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
            }
        });
    }

    public static void Agree(Form licence)
    {
        Field<Telerik.WinControls.UI.RadCheckBox>(licence, "checkBoxAgree").Checked = true;
        Field<Button>(licence, "buttonContinue").PerformClick();
    }

    /// <summary>Mono's file dialog takes the name from its own box, on its Open or Save button.</summary>
    public static void TypeFileName(FileDialog dialog, string path)
    {
        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = path;
        ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static string Text(object owner, string name)
    {
        object element = Field<object>(owner, name);
        return (string)element.GetType().GetProperty("Text").GetValue(element);
    }

    public static void Call(object owner, string method, params object[] args)
    {
        owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
    }
}

public class StartTests
{
    [Fact]
    public void FirstStartShowsLicenceThenMainWindowConnectedToVirtualBoard()
    {
        var unexpected = new List<string>();
        bool licenceShown = false;
        string[] status = null;
        Gui.Run(() =>
        {
            using (Gui.Answer(form =>
            {
                if (form is LicenseAgreementForm)
                {
                    licenceShown = true;
                    Gui.Agree(form);
                }
                else if (form is PortSelectorForm)
                {
                    Gui.Field<ComboBox>(form, "comboBoxPorts").SelectedIndex = 0;
                    Gui.Call(form, "buttonItemOpen_Click", form, EventArgs.Empty);
                }
                else if (form is MainForm)
                {
                    // The status timer starts when the main window has finished loading.
                    if (!Gui.Field<System.Windows.Forms.Timer>(form, "timer").Enabled) return false;
                    status = Status(form);
                    form.Close();
                }
                else
                {
                    unexpected.Add(form.Text);
                    form.Close();
                }
                return true;
            }))
            {
                ForgetPort();
                typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
            }
        });
        Assert.Empty(unexpected);
        Assert.True(licenceShown);
        Assert.Equal(new[] { "True", "COM3", "ControlFire Board Firmware v. 6.2" }, status);
    }

    /// <summary>
    /// A first start: no port has been saved yet.
    /// </summary>
    private static void ForgetPort()
    {
        AppContext.Session.AppSettings.Data.ComPort = "";
    }

    private static string[] Status(Form main)
    {
        return new[] { AppContext.TestServer.IsStarted.ToString(), AppContext.Session.AppSettings.Data.ComPort,
                       Gui.Text(main, "buttonQueryRevision") };
    }
}
