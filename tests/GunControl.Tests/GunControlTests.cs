/*
 * Drives GunControlForm through its firing workflow (gun check, arm, enable fire, abort, skip and
 * release-tool actions) by calling its private handlers by name and waiting on its private
 * CurrentFormState. Run builds a string of tools with ids 01, 02 and so on, saves it to the job
 * folder, loads it into the virtual board, opens the window beside a plain main form hosting the
 * data panel, runs the steps and closes it. Every form that opens goes through Answer, which
 * records a label in dialogs, so tests assert both the final state and the dialogs seen. The
 * constructor and Dispose restore two settings flags, stop the board and delete this class's job
 * files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GunControl;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;
using Xunit;
using AppContext = GunControl.AppContext;

/// <summary>
/// The gun control window as the main window opens it, on an active string held by the virtual
/// board, driven through its own handlers; the dialogs it opens are answered Yes, or closed once
/// they can close.
/// </summary>
public class GunControlTests : IDisposable
{
    /// <summary>
    /// Prefix of the job files the tests write; Dispose deletes every file in the job folder that
    /// starts with it.
    /// </summary>
    const string Job = "GunControlTests";
    /// <summary>
    /// The shared settings object; of the flags the tests change, only IsGunControlAutomated and
    /// IsArmTimerExtended are put back.
    /// </summary>
    readonly AppSettings settings = AppContext.Session.AppSettings.Data;
    readonly bool wasAutomated, wasExtended;
    /// <summary>
    /// Labels of the dialogs Answer handled, in order.
    /// </summary>
    readonly List<string> dialogs = new List<string>();
    Form main;
    GunControlForm form;
    /// <summary>
    /// Set by the callback the window is given, which tells whether it has raised its finish.
    /// </summary>
    bool finished;

    public GunControlTests()
    {
        wasAutomated = settings.IsGunControlAutomated;
        wasExtended = settings.IsArmTimerExtended;
    }

    public void Dispose()
    {
        settings.IsGunControlAutomated = wasAutomated;
        settings.IsArmTimerExtended = wasExtended;
        AppContext.TestServer.Stop();
        foreach (string file in Directory.GetFiles(settings.JobFolderPath, Job + "*"))
            File.Delete(file);
    }

    /// <summary>
    /// The GunNode instances are new on each call; Run assigns their ids.
    /// </summary>
    static ToolNode[] Guns(int count)
    {
        return Enumerable.Range(0, count).Select(i => (ToolNode)new GunNode()).ToArray();
    }

    ToolString Tools
    {
        get { return AppContext.Session.ActiveString.Tools; }
    }

    FormState State
    {
        // CurrentFormState is non-public, so it is read and set by reflection. Setting it lets a
        // test lay out a phase without running the operations that lead there.
        get { return (FormState)typeof(GunControlForm).GetProperty("CurrentFormState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form); }
        set { typeof(GunControlForm).GetProperty("CurrentFormState", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value); }
    }

    RadTreeView Tree
    {
        get { return Gui.Field<RadTreeView>(Gui.Field<ToolStringDisplay>(form, "toolStringDisplay"), "treeView"); }
    }

    /// <summary>
    /// Makes the job's string of the given tools (ids 01, 02 ...), held by the board, opens the
    /// window on it, runs the steps and closes it.
    /// </summary>
    void Run(bool onTheFly, ToolNode[] tools, Action steps)
    {
        Gui.Run(() =>
        {
            using (main = new Form())
            using (Gui.Answer(Answer))
            {
                // The main window's panel, which gun control reports its events to.
                main.Controls.Add(AppContext.DataDisplay = new SpsDataDisplay());
                main.Show();
                // Dispose stops the board after each test, so it is started again here when
                // needed.
                if (!AppContext.TestServer.IsStarted)
                    AppContext.TestServer.Start();
                AppContext.Session.WLSettings.Open(Path.Combine(settings.JobFolderPath, FileManager.WLSettingsFileName));
                Tools.Clear();
                for (int i = 0; i < tools.Length; i++)
                {
                    // Tool i gets the id for position i + 1, so the second tool is 02, as the
                    // armed switch assertions expect.
                    tools[i].Id = TextFormatter.UnitIdToString((byte)(i + 1));
                    Tools.Add(tools[i]);
                }
                // The string is saved before the board opens it. The gun check test deletes the
                // file to show that the check saves it again.
                AppContext.Session.ActiveString.Save(Path.Combine(settings.JobFolderPath, Job + ".gsi"));
                AppContext.TestServer.Open(Tools);
                settings.IsGunControlAutomated = onTheFly;
                form = new GunControlForm((s, e) => finished = true);
                form.Show();
                steps();
                // Each test closes the window inside the same UI run that opened it.
                form.Close();
            }
        }, 300);
    }

    /// <summary>
    /// The main form, the gun control window and the error simulator stay open unrecorded. The plot
    /// closes only once its Abort/Close button is enabled and reads Close; until then false is
    /// returned and nothing is recorded. The leak dialog's buttons are pressed from a posted
    /// action, since the limits dialog they open is modal and would block here. Any other dialog
    /// has its Yes button clicked, or is closed when it has none.
    /// </summary>
    bool Answer(Form dialog)
    {
        if (dialog == main || dialog is GunControlForm || dialog is ErrorSimulatorForm)
            return true;
        if (dialog is GunPlotForm)
        {
            // The plot closes once the capture has ended.
            RadButton close = Gui.Field<RadButton>(dialog, "buttonAbortClose");
            if (!close.Enabled || !close.Text.Contains("Close"))
                return false;
            close.PerformClick();
        }
        else if (dialog is CurrentLeakFault)
        {
            // Its Delta Current button shows with the details; the limits dialog it opens is modal.
            Func<string, RadButton> button = name => (RadButton)typeof(ErrorForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            dialog.BeginInvoke(new Action(() =>
            {
                button("buttonDetails").PerformClick();
                button("buttonDelta").PerformClick();
                dialog.Close();
            }));
        }
        else
        {
            Button yes = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Contains("Yes"));
            if (yes != null)
                yes.PerformClick();
            else
                dialog.Close();
        }
        // Error forms are recorded by type name, such as CurrentLeakFault; the release tool window
        // by its state label, such as is open; everything else by caption.
        dialogs.Add(dialog is ErrorForm ? dialog.GetType().Name : dialog is ReleaseToolWindow ? Gui.Text(dialog, "labelState") : dialog.Text);
        return true;
    }

    static void Wait(Func<bool> until)
    {
        // Polls for up to 60 seconds, pumping the message loop so the window's handlers and timers
        // keep running on this thread between checks.
        DateTime end = DateTime.Now.AddSeconds(60);
        while (!until())
        {
            Assert.True(DateTime.Now < end, "The window did not reach the state in time.");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    void Do(string handler)
    {
        Gui.Call(form, handler, form, EventArgs.Empty);
    }

    /// <summary>
    /// Runs a handler and waits until what it starts has ended in the given state.
    /// </summary>
    void Step(string handler, FormState state)
    {
        Do(handler);
        // Both must hold, because the state alone can match before the operation started by the
        // handler has cleared IsOperationInProgress.
        Wait(() => State == state && !AppContext.Session.IsOperationInProgress);
    }

    /// <summary>
    /// Right-clicks a tool in the string display, as its tree reports it (the header node comes
    /// first).
    /// </summary>
    void RightClick(int tool)
    {
        ToolStringDisplay display = Gui.Field<ToolStringDisplay>(form, "toolStringDisplay");
        // tool + 1 skips the header node, so 1 selects the second switch.
        Tree.SelectedNode = Tree.Nodes[tool + 1];
        Gui.Call(display, "treeView_ContextMenuOpening", Tree, new TreeViewContextMenuOpeningEventArgs(Tree.SelectedNode));
    }

    [Theory]
    [InlineData(false, "Gun &Check")]
    [InlineData(true, "&Start    ")]
    public void OpeningLaysOutTheModeAndShowsTheStringAndTheOperatorLog(bool onTheFly, string action)
    {
        Run(onTheFly, Guns(2), () =>
        {
            Logger.WriteOperator(Job, "Operator line");
            Assert.Equal(FormState.GunsNotChecked, State);
            Assert.Equal(action, Gui.Text(form, "actionButton"));
            // Two guns plus the header node.
            Assert.Equal(3, Tree.Nodes.Count);
            Assert.Contains("Operator line", Gui.Text(form, "operatorLogTextBox"));
        });
    }

    [Fact]
    public void GunCheckReadsEverySwitchAndSavesTheString()
    {
        Run(false, Guns(3), () =>
        {
            // Deleting the string file first means its presence afterwards shows that the check
            // saved it.
            File.Delete(Path.Combine(settings.JobFolderPath, Job + ".gsi"));
            Step("OnGunCheckClicked", FormState.GunsChecked);
            Assert.All(Tools, tool => Assert.Equal(ToolState.QueryRangeStatus, tool.NodeState));
            Assert.Equal("25 V", Gui.Text(form, "voltageLabel"));
            Assert.NotEqual("Max: 0 mA", Gui.Text(form, "maxCurrentLabel"));
            Assert.True(File.Exists(Path.Combine(settings.JobFolderPath, Job + ".gsi")));
            Assert.Empty(dialogs);
        });
    }

    [Theory]
    [InlineData(false, "NoResponseFault")]
    [InlineData(true, "OverCurrentFault")]
    public void FaultFromTheErrorSimulatorEndsInItsDialogUntilTheSimulatorCloses(bool isShort, string fault)
    {
        Run(false, Guns(3), () =>
        {
            // A short or an open fault is switched on in the simulator, so the first check fails
            // with that fault's dialog; once the simulator is closed, the same check passes.
            Do("buttonErrorGenerator_Click");
            ErrorSimulatorForm simulator = Gui.Field<ErrorSimulatorForm>(form, "errorSimulator");
            Gui.Field<RadRadioButton>(simulator, isShort ? "radioButtonShort" : "radioButtonOpen").Checked = true;
            Gui.Field<RadDropDownList>(simulator, "dropDownList").SelectedIndex = 2;
            Gui.Field<RadToggleSwitch>(simulator, "toggleSwitch").Value = true;
            Step("OnGunCheckClicked", FormState.GunsNotChecked);
            Assert.Equal(new[] { fault }, dialogs);

            simulator.Close();
            Step("OnGunCheckClicked", FormState.GunsChecked);
        });
    }

    [Theory]
    [InlineData(false, FormState.GunsNotChecked)]
    [InlineData(true, FormState.GunArmed)]
    public void ArmArmsTheBottomSwitchForItsArmedTime(bool extended, FormState afterSixteenSeconds)
    {
        settings.IsArmTimerExtended = extended;
        Run(false, Guns(2), () =>
        {
            Step("OnGunCheckClicked", FormState.GunsChecked);
            Step("HandleArmToolClick", FormState.GunArmed);
            Assert.Equal("02", Gui.Field<string>(form, "armedSwitchId"));

            // The armed time counts from the end of the arm: 15 s, or 5 min when extended.
            typeof(GunControlForm).GetField("lastUpdateTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, DateTime.Now.AddSeconds(-16));
            DateTime tick = DateTime.Now.AddSeconds(1);
            Wait(() => DateTime.Now > tick);
            Wait(() => State == afterSixteenSeconds && !AppContext.Session.IsOperationInProgress);
        });
    }

    [Theory]
    [InlineData(typeof(SafetySubNode), FormState.GunsNotChecked)]
    [InlineData(typeof(ReleaseToolBallisticNode), FormState.GunArmed)]
    public void ArmRefusesASafetySubAndAsksFirstForAReleaseTool(Type bottom, FormState armed)
    {
        Run(false, new[] { new GunNode(), (ToolNode)Activator.CreateInstance(bottom) }, () =>
        {
            Step("OnGunCheckClicked", FormState.GunsChecked);
            // Both bottoms ask once through the ARM Tool dialog, answered Yes. A release tool then
            // arms, while a safety sub leaves the string unchecked.
            Step("HandleArmToolClick", armed);
            Assert.Equal(new[] { "ARM Tool" }, dialogs);
        });
    }

    [Fact]
    public void EnableFireFiresTheArmedSwitchAndSavesItsLivePlot()
    {
        Run(false, Guns(2), () =>
        {
            Step("OnGunCheckClicked", FormState.GunsChecked);
            Step("HandleArmToolClick", FormState.GunArmed);
            // Firing ends in the unchecked state, with the fired switch marked and one plot dialog
            // recorded.
            Step("EnableButtonClick", FormState.GunsNotChecked);
            Assert.True(((GunNode)Tools[1]).IsFired);
            Assert.StartsWith("V/I Graph", dialogs.Single());
            // The live plot is saved in the job folder under the job's name.
            Assert.True(File.Exists(Path.Combine(settings.JobFolderPath, Job + "_T1_01.csv")));
        });
    }

    [Theory]
    [InlineData(false, "V/I Graph")]
    [InlineData(true, "is open")]
    public void AbortPressedAsTheShotOrReleaseEndsKeepsItsResult(bool release, string result)
    {
        Run(false, new[] { new GunNode(), release ? new MotorizedReleaseToolNode() : (ToolNode)new GunNode() }, () =>
        {
            Step("OnGunCheckClicked", FormState.GunsChecked);
            Step("HandleArmToolClick", release ? FormState.ReleaseArmed : FormState.GunArmed);
            Do("EnableButtonClick");
            // The sequence ends while the window is busy, so its report comes after the Abort click.
            Thread.Sleep(3000);
            Step("AbortButtonClick", FormState.GunsNotChecked);
            Assert.Contains(result, dialogs.Last());
            Assert.True(release || ((GunNode)Tools[1]).IsFired);
        });
    }

    [Fact]
    public void DeltaCurrentAboveTheSwitchLimitShowsTheLeakDialogWhoseButtonOpensTheLimits()
    {
        Run(false, Guns(2), () =>
        {
            // The board's step from one switch to the next is 8 to 12 mA.
            Tools[1].DeltaCurrentLimit = 1;
            Step("OnGunCheckClicked", FormState.GunsNotChecked);
            Assert.Equal(new[] { "CurrentLeakFault", "Delta Current Limits" }, dialogs);
            // Closing the limits dialog gives the string the saved limits again.
            Step("OnGunCheckClicked", FormState.GunsChecked);
        });
    }

    [Fact]
    public void AbortStopsTheRunningCheckAndPowersOff()
    {
        Run(false, Guns(3), () =>
        {
            Do("OnGunCheckClicked");
            Wait(() => Tools[0].NodeState != ToolState.Disabled);
            Assert.True(AppContext.Session.IsOperationInProgress);
            Step("AbortButtonClick", FormState.GunsNotChecked);
            Assert.EndsWith("PWR OFF", Tree.Nodes[0].Text);
            // A direct query to the board confirms that the wireline voltage is 0 after the abort.
            new SequenceGeneric(new PerfUnitComPort(""), CommandId.QueryWLVoltage, out SequenceGenericEventArgs power);
            Assert.Equal(0, ((CommandProtocolA)power.ReplyPacket).Data);
            Assert.Empty(dialogs);
        });
    }

    [Fact]
    public void RightClickSkipsTheSwitchAndAllBelow()
    {
        Run(false, Guns(3), () =>
        {
            Step("OnGunCheckClicked", FormState.GunsChecked);
            // Right-clicking the second tool skips it and every tool below; the Skip confirmation
            // is answered Yes.
            RightClick(1);
            Wait(() => State == FormState.GunsChecked && !AppContext.Session.IsOperationInProgress);
            Assert.Equal(new[] { false, true, true }, Tools.Select(tool => tool.IsSkipped));
            Assert.Equal(1, Gui.Field<int>(form, "SelectedToolNumber"));
            Assert.Equal(new[] { "Skip" }, dialogs);
        });
    }

    [Theory]
    [InlineData(false, "is open")]
    [InlineData(true, "is closed")]
    public void ReleaseToolOpensOrHasTheFishingNeckAttached(bool attach, string result)
    {
        Run(false, new ToolNode[] { new GunNode(), new MotorizedReleaseToolNode() }, () =>
        {
            Step("OnGunCheckClicked", FormState.GunsChecked);
            if (attach)
            {
                RightClick(1);
                // The attach entry is a RadMenuItem; the ToolStripItem in its Item field is
                // clicked.
                Gui.Field<ToolStripItem>(Gui.Field<RadMenuItem>(form, "attachItem"), "Item").PerformClick();
            }
            else
            {
                Step("HandleArmToolClick", FormState.ReleaseArmed);
                Do("EnableButtonClick");
            }
            Wait(() => State == FormState.GunsNotChecked && !AppContext.Session.IsOperationInProgress);
            Assert.Contains(result, dialogs.Last());
        });
    }

    [Fact]
    public void OnTheFlyArmsAfterTheCheckAndChecksAgainAfterTheShot()
    {
        Run(true, Guns(2), () =>
        {
            // History reopens the string into new switches, which the board then holds.
            SpsDataDisplay display = AppContext.DataDisplay;
            // DataDisplay is saved and restored around the MainForm, so the window keeps reporting
            // to this run's panel.
            using (var window = new MainForm())
                Gui.Call(window, "buttonHistory_Click", window, EventArgs.Empty);
            AppContext.DataDisplay = display;
            // With On-the-Fly on, a passing check ends armed, and a shot is followed by another
            // check that arms again.
            Step("OnGunCheckClicked", FormState.GunArmed);
            Step("EnableButtonClick", FormState.GunArmed);
            Assert.True(((GunNode)Tools[1]).IsFired);
            Assert.StartsWith("V/I Graph", dialogs.Last());
            // The fired switch is out of the string: the check after the shot arms the one above.
            Assert.Equal("01", Gui.Field<string>(form, "armedSwitchId"));
            Step("AbortButtonClick", FormState.GunsNotChecked);
        });
    }

    [Fact]
    public void ClosingIsRefusedWhileAnOperationRunsThenRaisesFinished()
    {
        Run(false, Guns(2), () =>
        {
            Do("OnGunCheckClicked");
            // The first Close is refused while the check runs, and finished stays false; only the
            // Close after the check raises it.
            form.Close();
            Assert.True(form.Visible && !finished);
            Wait(() => State == FormState.GunsChecked && !AppContext.Session.IsOperationInProgress);
            form.Close();
            Assert.True(finished);
        });
    }

    /// <summary>
    /// What each phase lets the operator press: Gun Check, Abort, ARM and Enable Fire (shown and
    /// clickable), and the Enable Fire caption.
    /// </summary>
    [Theory]
    [InlineData(FormState.OperationInProgress, false, true, false, false, "Enable")]
    [InlineData(FormState.GunsNotChecked, true, false, false, false, "Enable")]
    [InlineData(FormState.GunsChecked, true, false, true, false, "Enable")]
    [InlineData(FormState.GunArmed, false, true, false, true, "Enable Fire")]
    [InlineData(FormState.ReleaseArmed, false, true, false, true, "Enable Release")]
    [InlineData(FormState.Aborting, false, false, false, false, "Enable")]
    [InlineData(FormState.FireEnabled, false, false, false, false, "Fire Enabled")]
    public void EachPhaseEnablesItsButtons(FormState phase, bool check, bool abort, bool arm, bool fire, string fireCaption)
    {
        Run(false, Guns(1), () =>
        {
            // With one gun and the phase set directly, only the button layout is tested, not the
            // operations.
            State = phase;
            RoundButton armButton = Gui.Field<RoundButton>(form, "armButton");
            RoundButton fireButton = Gui.Field<RoundButton>(form, "enableButton");
            Assert.Equal(new[] { check, abort, arm, fire },
                         new[] { Gui.Field<RadButton>(form, "actionButton").Enabled, Gui.Field<RadButton>(form, "abortButton").Enabled,
                                 armButton.Enabled && armButton.IsClickable, fireButton.Enabled && fireButton.IsClickable });
            // Caption and sub-caption are joined and trimmed, so an empty sub-caption leaves just
            // Enable.
            Assert.Equal(fireCaption, (fireButton.Caption + " " + fireButton.SubCaption).Trim());
        });
    }
}
