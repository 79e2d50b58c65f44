/*
 * Runs the program's board sequences over TCP on the loopback address, against the virtual Perf
 * board or against small hand-built listeners where a test must stall or corrupt a reply. The
 * constructor keeps the settings file's old bytes, writes a free port into it and only then builds
 * the server and the COM3 port object. Dispose stops the server if a test started it and puts the
 * file back. The tests read each result on the next line, so they rely on every sequence reporting
 * through its callback or out argument before its constructor returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Talvevex.Communication;
using Xunit;

namespace GunControl.Tests
{
    /// <summary>
    /// Board jobs against the virtual Perf board, served on the loopback address at a free port
    /// written into the demo settings file, as the program's own settings do.
    /// </summary>
    public class CommunicationTests : IDisposable
    {
        readonly string settingsFile;
        /// <summary>
        /// Settings file bytes from before the test, or null when the file did not exist, in which
        /// case Restore deletes it rather than leave the test's port behind.
        /// </summary>
        readonly byte[] oldSettings;
        readonly DemoPerfTcpServer server;
        readonly PerfUnitComPort port;

        public CommunicationTests()
        {
            var settings = new DemoSettingsFile();
            settingsFile = settings.FileName;
            Directory.CreateDirectory(Path.GetDirectoryName(settingsFile));
            oldSettings = File.Exists(settingsFile) ? File.ReadAllBytes(settingsFile) : null;
            // The port is saved before any board socket opens, because the listener-based tests
            // read it back through a new DemoSettingsFile and bind that same port.
            settings.Data.PortNumber = TestSetup.FreePort();
            Assert.True(settings.Save());

            server = new DemoPerfTcpServer(IPAddress.Loopback.ToString(), 0);
            port = new PerfUnitComPort("COM3") { IsMessageBoxSilent = true };
        }

        public void Dispose()
        {
            // Only tests that call server.Start or StartString start it; those with their own
            // TcpListener leave it stopped.
            if (server.IsStarted)
                server.Stop();
            TestSetup.Restore(settingsFile, oldSettings);
        }

        /// <summary>
        /// Guns(3) gives gun nodes for unit ids 1, 2 and 3, in string order.
        /// </summary>
        static List<ToolNode> Guns(int count)
        {
            var guns = new List<ToolNode>();
            for (byte i = 1; i <= count; i++)
                guns.Add(new GunNode(TextFormatter.UnitIdToString(i), "2.1"));
            return guns;
        }

        /// <summary>
        /// Builds a virtual string of the given number of switches, starts the server and runs
        /// SequenceStart; a failed start fails the test at once with the sequence's own error text.
        /// </summary>
        void StartString(int switches)
        {
            server.Create(switches);
            server.Start();
            PSEventArgs started = null;
            new SequenceStart(port, 30, 150, (s, e) => started = e);
            Assert.True(started.SequencePassed, started.ErrorMessage);
        }

        [Fact]
        public void RevisionQueryReturnsVirtualBoardRevision()
        {
            server.Start();
            new SequenceGeneric(port, CommandId.GET_REV, out SequenceGenericEventArgs args);

            Assert.True(args.SequencePassed, args.ErrorMessage);
            Assert.Equal("6.2", TextFormatter.RevisionToString(((CommandProtocolA)args.ReplyPacket).Revision));
        }

        [Fact]
        public void VerifyAndHibernateFindsEachSwitchThenTheEndOfString()
        {
            // Each gun is verified in turn, so found lists the unit ids as the board answers. A
            // Search aimed at a blank GunNode past the last switch must then fail by timeout,
            // which is how the end of the string shows.
            StartString(3);
            var found = new List<byte>();
            foreach (ToolNode gun in Guns(3))
                new SequenceVerifyHibernate(gun, port, (s, e) => { Assert.True(e.SequencePassed, e.ErrorMessage); found.Add(e.UnitId); });
            new SequenceGeneric(new GunNode(), port, CommandId.Search, 0, out SequenceGenericEventArgs end);

            Assert.Equal(new byte[] { 1, 2, 3 }, found);
            Assert.False(end.SequencePassed);
            Assert.True(end.TimeoutDetected);
        }

        [Theory]
        [InlineData(ErrorType.Short)]
        [InlineData(ErrorType.Open)]
        public void InjectedFaultBelowTopSwitchFailsWithItsText(ErrorType fault)
        {
            StartString(3);
            // The injected fault must show as end of string at the failing switch, with
            // overcurrent for a short and timeout for an open.
            server.SetError(fault, 1);
            SwitchAndPSEventArgs failed = null;
            foreach (ToolNode gun in Guns(3))
            {
                // The loop stops at the first failure, so failed holds that switch's result and
                // not a later one.
                new SequenceVerifyHibernate(gun, port, (s, e) => { if (!e.SequencePassed) failed = e; });
                if (failed != null)
                    break;
            }

            Assert.NotNull(failed);
            Assert.True(failed.EndOfStringDetected);
            Assert.Equal(fault == ErrorType.Short, failed.OvercurrentDetected);
            Assert.Equal(fault == ErrorType.Open, failed.TimeoutDetected);
        }

        [Fact]
        public void DeltaCurrentAboveLimitFailsTheDeltaCheck()
        {
            StartString(1);
            PSEventArgs delta = null;
            // With one switch the delta current is expected to be above the limit, so the sequence
            // fails and sets DeltaCurrentExceedsLimit.
            new SequenceDelta(port, true, 1, 0, (s, e) => delta = e);

            Assert.False(delta.SequencePassed);
            Assert.True(delta.DeltaCurrentExceedsLimit, delta.ErrorMessage);
        }

        [Fact]
        public void QueryReportsTheDeltaCurrentOfItsSwitch()
        {
            StartString(1);
            QueryEventArgs query = null;
            // On this first query of the switch the test expects a nonzero current and a delta
            // equal to it.
            new SequenceQuery(Guns(1)[0], port, false, 0, (s, e) => query = e);

            Assert.True(query.SequencePassed, query.ErrorMessage);
            Assert.NotEqual(0, query.CurrentNow);
            Assert.Equal(query.CurrentNow, query.DeltaCurrent);
        }

        [Fact]
        public void FireSequenceKeepsItsGunsFireCommandWhenAnotherGunsFireStarts()
        {
            // The first fire's first command is held until a 30 sec gun's fire has run through.
            var board = new DemoPerfBoard();
            board.Create(1);
            var listener = new TcpListener(IPAddress.Loopback, new DemoSettingsFile().Data.PortNumber);
            var held = new ManualResetEventSlim();
            var secondDone = new ManualResetEventSlim();
            var fired = new List<CommandId>();
            listener.Start();
            // Each connection gets its own thread. listener.Stop at the end makes AcceptTcpClient
            // throw SocketException, which ends this loop.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() =>
                        {
                            using (client)
                            {
                                NetworkStream stream = client.GetStream();
                                byte[] packet = new byte[Command.PacketSize];
                                stream.Read(packet, 0, packet.Length);
                                // Only the first packet to arrive is held, for up to five seconds
                                // until secondDone is set; every later connection, including all
                                // of the 30 sec gun's fire, passes straight through.
                                if (!held.IsSet) { held.Set(); secondDone.Wait(5000); }
                                byte[] reply;
                                // The lock serialises both the record of protocol B commands and
                                // the shared DemoPerfBoard, so the held packet is recorded only
                                // after the second fire has run.
                                lock (fired)
                                {
                                    if (Command.CheckIfProtocolB((CommandId)packet[0]))
                                        fired.Add((CommandId)packet[0]);
                                    reply = board.ProcessCommand(packet);
                                }
                                stream.Write(reply, 0, reply.Length);
                            }
                        }).Start();
                    }
                }
                catch (SocketException) { }
            }).Start();

            var first = new Thread(() => new SequenceEnableFire(Guns(1)[0], port, 100, 200, 0, (s, e) => { }));
            first.Start();
            // The second fire starts only once the first fire's command is stuck on the server, so
            // the two overlap.
            Assert.True(held.Wait(5000));
            new SequenceEnableFire(new GunNode("01", "2.1") { IsDetoWin30Sec = true }, port, 100, 200, 0, (s, e) => { });
            secondDone.Set();
            first.Join(10000);
            listener.Stop();

            // The 30 sec fire arrives first, and the held command after it must still be the first
            // gun's 12 sec fire, not taken over by the second gun's setting.
            Assert.Equal(new[] { CommandId.ProtBFire30Sec, CommandId.ProtBFire12Sec }, fired.ToArray());
        }

        [Fact]
        public void ReplyWithBadCrcIsRefused()
        {
            var board = new TcpListener(IPAddress.Loopback, new DemoSettingsFile().Data.PortNumber);
            board.Start();
            var answer = new Thread(() =>
            {
                using (TcpClient client = board.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    stream.Read(new byte[Command.PacketSize], 0, Command.PacketSize);
                    byte[] reply = new CommandProtocolA(CommandId.GET_REV).GetRawPacketCopy();
                    // Flips every bit of the reply's last byte, so the packet must fail the CRC
                    // check and be refused.
                    reply[Command.PacketSize - 1] ^= 0xFF;
                    stream.Write(reply, 0, reply.Length);
                }
            });
            answer.Start();
            new SequenceGeneric(port, CommandId.GET_REV, out SequenceGenericEventArgs args);
            answer.Join(5000);
            board.Stop();

            Assert.False(args.SequencePassed);
            Assert.Null(args.ReplyPacket);
            Assert.Contains("CRC ERROR (Perf Unit to Host)", args.ErrorMessage);
        }

        [Fact]
        public void ToolStringSavedToGsiOpensTheSameAndTakesTheJobLogs()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var saved = new ToolString { new SafetySubNode { Id = "0A" }, new GunNode("0B", "2.1"),
                new ReleaseToolBallisticNode { Id = "0C", ShotDepth = 1200 }, new MotorizedReleaseToolNode { Id = "0D", ReleaseState = ERTState.Closed } };
            saved.DetoWindow30Sec = true;
            Assert.True(saved.Save(Path.Combine(folder, "Job1.gsi")));
            // Written after Save, and expected in Job1.txt beside the .gsi file, so the operator
            // log follows the saved job's name and folder.
            Logger.WriteOperator("Test", "logged");

            var opened = new ToolString();
            Assert.True(opened.Open(Path.Combine(folder, "Job1.gsi")));
            // The name comes from the file name without its extension, and the string's
            // DetoWindow30Sec flag must come back on the gun node.
            Assert.Equal("Job1", opened.Name);
            Assert.Equal(saved.ToString(), opened.ToString());
            Assert.Equal(1200f, opened[2].ShotDepth);
            Assert.True(((GunNode)opened[1]).IsDetoWin30Sec);
            Assert.Equal(ERTState.Closed, ((MotorizedReleaseToolNode)opened[3]).ReleaseState);
            Assert.Contains("Test: logged", File.ReadAllText(Path.Combine(folder, "Job1.txt")));
            Directory.Delete(folder, true);
        }
    }
}
