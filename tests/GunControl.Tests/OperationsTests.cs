/*
 * Runs the ControlFire operations end to end, as the GUI would, against a virtual Perf board on
 * the loopback address. The constructor saves the demo and app settings files, writes a free port
 * into the demo settings, starts DemoPerfTcpServer and then creates the session. Dispose stops the
 * server and puts both files back. Run turns each callback-based operation into a blocking call,
 * and Load builds the active tool string and hands it to the board. Serve swaps the server for a
 * hand-rolled listener that passes every reply through a filter, so a test can rewrite replies or,
 * through Flagged, mark one as invalid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Xunit;

namespace GunControl.Tests
{
    /// <summary>
    /// The operations as the GUI runs them through ControlFire (AppContext.Session), against the
    /// virtual Perf board on the loopback address at a free port written into the demo settings.
    /// </summary>
    public class OperationsTests : IDisposable
    {
        /// <summary>
        /// Taken from a fresh DemoSettingsFile so that Dispose restores the same file the tests
        /// overwrite.
        /// </summary>
        readonly string settingsFile = new DemoSettingsFile().FileName;
        readonly string appSettingsFile = Path.Combine(FileManager.TitanDataPath, "AppSettings.xml");
        /// <summary>
        /// Hold the file contents from before the test, or null when a file did not exist, for
        /// TestSetup.Restore in Dispose.
        /// </summary>
        readonly byte[] oldSettings, oldAppSettings;
        readonly DemoPerfTcpServer server;
        readonly ControlFire session;

        public OperationsTests()
        {
            // The data folder must exist before the settings files are read, deleted or saved.
            Directory.CreateDirectory(FileManager.TitanDataPath);
            oldSettings = File.Exists(settingsFile) ? File.ReadAllBytes(settingsFile) : null;
            oldAppSettings = File.Exists(appSettingsFile) ? File.ReadAllBytes(appSettingsFile) : null;
            // Each test's session therefore starts without a saved AppSettings.xml.
            File.Delete(appSettingsFile);

            var settings = new DemoSettingsFile();
            // The free port is saved before the server and session exist. Serve later binds its
            // own listener to this same saved port in the server's place.
            settings.Data.PortNumber = TestSetup.FreePort();
            Assert.True(settings.Save());
            server = new DemoPerfTcpServer(IPAddress.Loopback.ToString(), 0);
            server.Start();

            // As MainForm.LoadSliderSettings does for the job folder.
            session = new ControlFire();
            // The wireline settings come from the file in the job folder named by the session's
            // app settings.
            session.WLSettings.Open(Path.Combine(session.AppSettings.Data.JobFolderPath, FileManager.WLSettingsFileName));
        }

        public void Dispose()
        {
            // The server stops before the files are restored. Tests that used Serve have already
            // stopped it once.
            server.Stop();
            TestSetup.Restore(settingsFile, oldSettings);
            TestSetup.Restore(appSettingsFile, oldAppSettings);
        }

        /// <summary>
        /// Starts an operation with a completion handler and waits for it on this thread.
        /// </summary>
        static T Run<T>(Action<EventHandler<T>> start) where T : EventArgs
        {
            // The handler may run on another thread. The ManualResetEvent makes the wait end only
            // after result is stored.
            T result = null;
            var done = new ManualResetEvent(false);
            start((s, e) => { result = e; done.Set(); });
            // A 60 s timeout fails the test with "no result" instead of hanging when the
            // completion handler is never called.
            Assert.True(done.WaitOne(60000), "no result");
            return result;
        }

        /// <summary>
        /// Makes the active string of the given tools, ids 01, 02 ..., and loads it into the board.
        /// </summary>
        ToolString Load(params ToolNode[] tools)
        {
            // The session's own active string is cleared and refilled, so every operation after
            // Load works on these tools.
            ToolString toolString = session.ActiveString.Tools;
            toolString.Clear();
            for (int i = 0; i < tools.Length; i++)
            {
                // Ids follow position: the first tool gets UnitIdToString(1), which the Create
                // test expects as "01", the second gets "02", and so on. Any Id already set on a
                // tool is overwritten.
                tools[i].Id = TextFormatter.UnitIdToString((byte)(i + 1));
                toolString.Add(tools[i]);
            }
            // Positions are updated only after every tool is added, and before the string reaches
            // the board.
            toolString.UpdateToolsPositions();
            server.Open(toolString);
            return toolString;
        }

        [Fact]
        public void CreateBuildsTheStringFromTheBoardAndScanVerifiesIt()
        {
            // The board is given three units, and Create should build a string of ids 01 to 03
            // from them.
            server.Create(3);
            SequenceEventArgs created = Run<SequenceEventArgs>(h => session.Create(null, null, null, null, h));
            Assert.True(created.SequencePassed, created.ErrorMessage);
            Assert.Equal(new[] { "01", "02", "03" }, session.ActiveString.Tools.Select(t => t.Id));

            // The string that Create built is loaded back into the board, and Scan's per-unit
            // handler collects ids in the order they are found.
            server.Open(session.ActiveString.Tools);
            var found = new List<byte>();
            SequenceEventArgs scanned = Run<SequenceEventArgs>(h => session.Scan(null, (s, e) => found.Add(e.UnitId), null, null, h));
            Assert.True(scanned.SequencePassed, scanned.ErrorMessage);
            Assert.Equal(new byte[] { 1, 2, 3 }, found);
        }

        [Theory]
        [InlineData(-1)]
        [InlineData(1)]
        public void GunCheckPassesAGoodStringAndReportsAnInjectedShort(int shortAt)
        {
            Load(new GunNode(), new GunNode(), new GunNode());
            // A shortAt of -1 injects no error, so that case must pass cleanly. A shortAt of 1
            // injects a short through SetError.
            if (shortAt >= 0)
                server.SetError(ErrorType.Short, shortAt);
            var errors = new List<string>();
            // Failures can arrive through the hibernate and verify handlers as well as the end
            // event, so both are gathered into errors.
            EventHandler<SequenceEventArgs> hibernated = (s, e) => { if (!e.SequencePassed) errors.Add(e.ErrorMessage); };
            EventHandler<SwitchAndPSEventArgs> verified = (s, e) => { if (!e.SequencePassed) errors.Add(e.ErrorMessage); };
            SequenceEventArgs end = Run<SequenceEventArgs>(h => session.GunCheck(null, verified, null, hibernated, null, null, h, null));

            if (shortAt < 0)
                Assert.True(end.SequencePassed && errors.Count == 0, end.ErrorMessage + string.Join(" ", errors));
            else
                Assert.Contains("Switch OverCurrent (Short).", errors);
        }

        [Fact]
        public void ArmArmsTheLastSwitchAndEnableFireFiresIt()
        {
            Load(new GunNode(), new GunNode());
            // Unit 2 is the last of the two switches. Its arm result carries the StateId that
            // EnableFire needs next.
            GunArmEndEventArgs armed = Run<GunArmEndEventArgs>(h => session.Arm(2, null, null, h, null));
            Assert.True(armed.SequencePassed, armed.ErrorMessage);
            Assert.Equal(2, armed.UnitId);

            PSEventArgs fired = Run<PSEventArgs>(h => session.EnableFire(2, armed.StateId, h, null));
            Assert.True(fired.SequencePassed, fired.ErrorMessage);
        }

        [Fact]
        public void SkipReportsAnErrorThatStopsIt()
        {
            Load(new GunNode(), new GunNode(), new GunNode());
            // An exception thrown from the caller's verify handler is expected to end Skip as a
            // failure, with the exception text as its ErrorMessage.
            EventHandler<SwitchAndPSEventArgs> verified = (s, e) => { throw new InvalidOperationException("Display closed."); };
            SequenceEventArgs end = Run<SequenceEventArgs>(h => session.Skip(3, null, verified, null, null, null, h, null));
            Assert.False(end.SequencePassed);
            Assert.Equal("Display closed.", end.ErrorMessage);
        }

        [Fact]
        public void AbortTurnsThePowerOff()
        {
            Load(new GunNode());
            Run<GunArmEndEventArgs>(h => session.Arm(1, null, null, h, null));
            AbortDoneEventArgs aborted = Run<AbortDoneEventArgs>(h => session.Abort(h));
            Assert.True(aborted.SequencePassed, aborted.ErrorMessage);
            // After the abort, a fresh synchronous SequenceGeneric queries the wireline voltage.
            // The abort passes only if that voltage reads 0.
            new SequenceGeneric(new PerfUnitComPort(""), CommandId.QueryWLVoltage, out SequenceGenericEventArgs after);
            Assert.Equal(0, ((CommandProtocolA)after.ReplyPacket).Data);
        }

        [Fact]
        public void SkipVerifiesTheSwitchesAboveTheSkippedOne()
        {
            Load(new GunNode(), new GunNode(), new GunNode());
            var found = new List<byte>();
            // Skipping unit 3 should verify only the switches above it, so only ids 1 and 2 may
            // report success.
            EventHandler<SwitchAndPSEventArgs> verified = (s, e) => { if (e.SequencePassed) found.Add(e.UnitId); };
            Run<SequenceEventArgs>(h => session.Skip(3, null, verified, null, null, null, h, null));
            Assert.Equal(new byte[] { 1, 2 }, found);
        }

        [Fact]
        public void OpenERTOpensTheArmedReleaseTool()
        {
            var ert = new MotorizedReleaseToolNode();
            Load(ert);
            // OpenERT needs the StateId returned by ArmERT.
            GunArmEndEventArgs armed = Run<GunArmEndEventArgs>(h => session.ArmERT(1, null, null, h));
            SequenceGenericEventArgs opened = Run<SequenceGenericEventArgs>(h => session.OpenERT(ert, armed.StateId, h));
            Assert.True(opened.SequencePassed, opened.ErrorMessage);

            // The gun check reads the state back, as the GUI shows it.
            ert.ReleaseState = ERTState.Detached;
            Run<SequenceEventArgs>(h => session.GunCheck(null, null, null, null, null, null, h, null));
            Assert.Equal(ERTState.Open, ert.ReleaseState);
        }

        [Fact]
        public void ShootingCaptureReplaysTheShippedDemoFile()
        {
            // The capture is expected to replay Gun.csv from the assembly folder. The peak voltage
            // and current of the two point sets are compared, not every point.
            ToolString tools = Load(new GunNode());
            var points = new VIPointCollection();
            ShootingCaptureEventArgs captured = Run<ShootingCaptureEventArgs>(h => session.CaptureShootingData(tools[0], points, h));
            Assert.True(captured.SequencePassed, captured.ErrorMessage);

            var shipped = new VIPointCollection();
            shipped.Open(Path.Combine(FileManager.AssemblyPath, "Gun.csv"));
            Assert.Equal(shipped.Max(p => p.Voltage), points.Max(p => p.Voltage));
            Assert.Equal(shipped.Max(p => p.Current), points.Max(p => p.Current));
        }

        [Fact]
        public void ShootingCaptureFailsWhenItsStartSequenceFails()
        {
            // The board's reply to SetK1ToPerfMode is flagged invalid, so the capture's start
            // sequence fails and the capture must report a failure with a message.
            TcpListener listener = Serve(Flagged(CommandId.SetK1ToPerfMode), new GunNode());
            ShootingCaptureEventArgs captured = Run<ShootingCaptureEventArgs>(h => session.CaptureShootingData(session.ActiveString[0], new VIPointCollection(), h));
            // The listener is stopped as soon as the operation ends, before the asserts, so a
            // failed assert does not leave it bound.
            listener.Stop();
            Assert.False(captured.SequencePassed);
            Assert.NotEmpty(captured.ErrorMessage);
        }

        [Fact]
        public void InstallLaysOutTheDataFolderAndCopiesTheShippedFiles()
        {
            string[] shipped = { FileManager.LicenseFileName, FileManager.UserManualFileName, FileManager.TroubleshootingFileName,
                                 FileManager.PerfFirmwareFileName, FileManager.SPSFirmwareFileName };
            // The shipped files are deleted from the data folder, so the byte-for-byte comparison
            // only passes if constructing ControlFire copies them again.
            foreach (string name in shipped)
                File.Delete(FileManager.TitanDataPath + name);

            // Only the construction matters here; the session object itself is not used.
            new ControlFire();

            foreach (string name in shipped)
                Assert.Equal(File.ReadAllBytes(FileManager.AssemblyPath + name), File.ReadAllBytes(FileManager.TitanDataPath + name));
            Assert.True(Directory.Exists(FileManager.TitanDataPath + FileManager.VIPlotsFolder));
            Assert.True(File.Exists(Path.Combine(FileManager.TitanDataPath + FileManager.DefaultFolder, FileManager.WLSettingsFileName)));
        }

        [Fact]
        public void SettingsSaveAndLoadBack()
        {
            // The value is saved through the session and read back through a new AppSettingsFile,
            // which proves it went to disk.
            session.AppSettings.Data.SpsMaxVolts = 321;
            Assert.True(session.AppSettings.Save());
            Assert.Equal(321, new AppSettingsFile().Data.SpsMaxVolts);

            // The job folder's wireline settings are expected to hold 25 V, a current limit of 120
            // and a fire current limit of 170.
            Assert.Equal(new short[] { 25, 120, 170 }, new[] { session.WLSettings.Voltage, session.WLSettings.CurrentLimit, session.WLSettings.FireCurrentLimit });
            string file = Path.GetTempFileName();
            // Only Init is changed. The loaded copy must keep the other fields, such as Max "50",
            // and report the new Voltage of 30.
            session.WLSettings["PS Volt Setting"].Init = "30";
            session.WLSettings.Save(file);
            var loaded = new WirelineSettingCollection();
            // Opening a file that does not exist returns false.
            Assert.False(loaded.Open(file + ".missing"));
            Assert.True(loaded.Open(file));
            File.Delete(file);
            Assert.Equal(30, loaded.Voltage);
            Assert.Equal("50", loaded["PS Volt Setting"].Max);
        }

        [Fact]
        public void PanelPointsAreSavedInVIPlotsAndTheListStartsEmpty()
        {
            string plots = FileManager.TitanDataPath + FileManager.VIPlotsFolder;
            // The new plot file is found by comparing the folder before and after Save.
            string[] before = Directory.GetFiles(plots);
            var file = new VIPointsFile(session.AppSettings.Data, session.WarriorDepth);
            // All 11 points are -150 V and 500 mA, so the last one, index 10, is checked after the
            // reload.
            for (int i = 0; i < 11; i++)
                file.Add(-150, 500);

            Assert.True(file.Save());
            // Save is expected to empty the in-memory list as well as write the file.
            Assert.Equal(0, file.Count);
            string saved = Directory.GetFiles(plots).Except(before).Single();
            var points = new VIPointCollection();
            // Open returns the number of points read.
            Assert.Equal(11, points.Open(saved));
            File.Delete(saved);
            Assert.Equal(-150, points[10].Voltage);
            Assert.Equal(500, points[10].Current);
        }

        [Fact]
        public void PanelLogAppendsOneEncryptedRecordPerEntry()
        {
            string log = Path.Combine(FileManager.TitanDataPath, "SPSPanel.log");
            // The old log is removed so the file holds only this one record. The logger is
            // disposed before the file is read.
            File.Delete(log);
            using (var logger = new SPSLogger())
                logger.LogMessage("Panel entry");

            byte[] record = File.ReadAllBytes(log);
            File.Delete(log);
            // One entry must come out as exactly 80 bytes, and the plain text must not appear in
            // it.
            Assert.Equal(80, record.Length);
            Assert.DoesNotContain("Panel entry", System.Text.Encoding.UTF8.GetString(record));
        }

        [Theory]
        [InlineData(typeof(SafetySubNode), 31)]
        [InlineData(typeof(ReleaseToolBallisticNode), 32)]
        [InlineData(typeof(MotorizedReleaseToolNode), 150)]
        [InlineData(typeof(EFIGunNode), 33)]
        public void DeltaCurrentLimitFollowsTheSettingOfEachToolKind(Type kind, int limit)
        {
            AppSettings data = session.AppSettings.Data;
            // The three settings are given distinct values so the test shows which one each tool
            // kind takes. The expected 150 for MotorizedReleaseToolNode matches none of them, so
            // its limit does not follow these settings.
            data.ControlFireSafetySubDeltaCurrent = 31;
            data.ReleaseToolBallisticDeltaCurrent = 32;
            data.RegularSwitchesDeltaCurrent = 33;
            Load((ToolNode)Activator.CreateInstance(kind));

            session.ActiveString.UpdateDeltaCurrents();
            // UpdateDeltaCurrents is what applies the settings. The test reads the result from the
            // first and only tool.
            Assert.Equal(limit, session.ActiveString[0].DeltaCurrentLimit);
        }

        /// <summary>
        /// Raw counts (low nibble F): temperature 2047 is -0.25 C
        /// and 4095 is far above 220 C; voltage 207 is 25.52 V, within 20 V of the 25 V line, and
        /// 815 is 100.48 V.
        /// </summary>
        [Theory]
        [InlineData(2047, 207, true, -0.25, 25.52)]
        [InlineData(2047, 207, false, 31.55, 25.52)]
        [InlineData(4095, 207, true, double.NaN, 25.52)]
        [InlineData(2047, 815, true, -0.25, double.NaN)]
        public void SafetySubReadingsOutsideTheirRangeAreDropped(short temperature, short voltage, bool celsius, double degrees, double volts)
        {
            // The safety sub's raw readings are replaced in the virtual board's replies.
            TcpListener listener = Serve((id, reply) =>
            {
                // Replies to every other command pass through unchanged.
                if (id != CommandId.ProtBSafetySubRequestTemperature && id != CommandId.ProtBSafetySubRequestVoltage)
                    return reply;
                // Only the Data field is replaced. The new packet is taken from GetRawPacketCopy
                // after the change.
                var answer = new CommandProtocolB(reply);
                answer.Data = id == CommandId.ProtBSafetySubRequestVoltage ? voltage : temperature;
                return answer.GetRawPacketCopy();
            }, new SafetySubNode(), new GunNode());
            // Set after the board is up but before the gun check. With Fahrenheit, -0.25 C becomes
            // 31.55 (-0.25 × 1.8 + 32).
            session.AppSettings.Data.IsTemperatureInCelsius = celsius;

            AllSwitchesEventArgs sub = null;
            // Only the third handler is kept. It receives the AllSwitchesEventArgs holding the
            // safety sub readings, where NaN marks a dropped reading.
            Run<SequenceEventArgs>(h => session.GunCheck(null, null, (s, e) => sub = e, null, null, null, h, null));
            listener.Stop();
            Assert.True(sub.SequencePassed, sub.ErrorMessage);
            Assert.Equal(degrees, sub.SafetySubTemperature, 2);
            Assert.Equal(volts, sub.SafetySubVoltage, 2);
        }

        [Fact]
        public void GunCheckFailsASafetySubWhoseQueryFails()
        {
            // The temperature query's reply is flagged invalid, so the safety sub's entry in the
            // gun check must fail.
            TcpListener listener = Serve(Flagged(CommandId.ProtBSafetySubRequestTemperature), new SafetySubNode(), new GunNode());
            AllSwitchesEventArgs sub = null;
            Run<SequenceEventArgs>(h => session.GunCheck(null, null, (s, e) => sub = e, null, null, null, h, null));
            listener.Stop();
            Assert.False(sub.SequencePassed);
        }

        /// <summary>
        /// Loads the tools into a virtual board that answers in the server's place, each reply
        /// passed through answer with the command it answers.
        /// </summary>
        TcpListener Serve(Func<CommandId, byte[], byte[]> answer, params ToolNode[] tools)
        {
            // The demo server is stopped before a listener is bound to the port from the demo
            // settings.
            server.Stop();
            var board = new DemoPerfBoard();
            // Load also hands the tools to the stopped server. The DemoPerfBoard built here is
            // what answers, through ProcessCommand.
            board.Open(Load(tools));
            var listener = new TcpListener(IPAddress.Loopback, new DemoSettingsFile().Data.PortNumber);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    // Each connection carries one command packet of Command.PacketSize bytes. Its
                    // first byte is read as the CommandId, and the board's reply goes through
                    // answer before it is written back.
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            NetworkStream stream = client.GetStream();
                            var packet = new byte[Command.PacketSize];
                            stream.Read(packet, 0, packet.Length);
                            byte[] reply = answer((CommandId)packet[0], board.ProcessCommand(packet));
                            stream.Write(reply, 0, reply.Length);
                        }
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
            // The caller owns the listener and must Stop it once the operation has finished.
            return listener;
        }

        /// <summary>Flags the reply to the given command as an invalid command.</summary>
        static Func<CommandId, byte[], byte[]> Flagged(CommandId flagged) => (id, reply) =>
        {
            // Only the reply to the flagged command is marked invalid. Every other reply is
            // returned as it came from the board.
            if (id == flagged)
                new Command(reply).InvalidCommandHostToPerfUnit = true;
            return reply;
        };
    }
}
