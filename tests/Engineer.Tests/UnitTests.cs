using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Engineer.Communications;
using Engineer.Controller;
using Engineer.Data;
using Engineer.Forms;
using Engineer.Wizzards;
using Xunit;

namespace Engineer.Tests
{
    /// <summary>
    /// What the editor does with the unit, against the stand-in.
    /// </summary>
    public class UnitTests : IDisposable
    {
        private ProtocolHandler ph { get { return Static.Communication.protocolHandler; } }

        public UnitTests()
        {
            App.Start();
        }

        public void Dispose()
        {
            App.Answer = f => false;
            Static.DeviceType = DeviceType.Engi818;
        }

        [Fact]
        public void ConnectDetectsTheModelAndTheInputBoards()
        {
            using (new Unit("--model 418 --boards BA --no-expansion"))
            {
                ph.Initialize(Unit.Port);
                Assert.True(ph.ComDriver.IsConnected);
                Assert.Equal(DeviceType.Engi418, Static.DeviceType);
                Assert.Equal(InputBoardType.Mic, Static.InputBoardAType);
                Assert.Equal(InputBoardType.Line, Static.InputBoardBType);
                Assert.False(Static.HasMemoryExpansion);
            }
        }

        [Fact]
        public void WithoutAUnitConnectGoesOffline()
        {
            App.Answer = f => App.Reply(f, DialogResult.OK);
            string empty = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(empty);
            Directory.SetCurrentDirectory(empty);
            ph.Initialize(Unit.Port);
            Assert.False(ph.ComDriver.IsConnected);
            Assert.Equal(3, SecurityControl.AccessLevel.Value);
            Assert.True(App.Saw("Engineer not found"));
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAndTakesTheUnitsOwn()
        {
            using (new Unit("--passwords ALPHA,BRAVO,CHARLIE,DELTA"))
            {
                int tries = 0;
                App.Answer = f => f is LoginForm ? App.LogIn(f, tries++ == 0 ? "echo" : "bravo") : App.Reply(f, DialogResult.OK);
                ph.Initialize(Unit.Port);
                Assert.True(ph.RequestUserAuthentication(true));
                Assert.True(App.Saw("Login failed"));
                Assert.Equal(2, SecurityControl.AccessLevel.Value);
            }
        }

        [Fact]
        public void UploadedProjectComesBackOnDownload()
        {
            using (var unit = new Unit())
            {
                App.Answer = f => f is LoginForm ? App.LogIn(f, "MASTER") : App.Reply(f, DialogResult.OK);
                ph.Initialize(Unit.Port);
                Static.Workspace.Output.GetOutputNodeByChannel(3).Gain.Value = -6;
                Static.PresetPool.ProjectData.GetOutputLabel(2).Value = "Stage";
                var uploaded = new ManualResetEvent(false);
                App.OnUi(() => Static.Synchronize(new MethodInvoker(() => uploaded.Set())));
                Assert.True(uploaded.WaitOne(60000));
                Assert.True(App.Saw("Notification"));

                // Local changes the unit is not told about.
                ph.ComDriver.CanSend = false;
                Static.Workspace.Output.GetOutputNodeByChannel(3).Gain.Value = 3;
                Static.PresetPool.ProjectData.GetOutputLabel(2).Value = "Bar";
                ph.ComDriver.CanSend = true;

                var downloaded = new ManualResetEvent(false);
                App.OnUi(() => ph.StartDownSync(new MethodInvoker(() => downloaded.Set())));
                Assert.True(downloaded.WaitOne(60000));
                Assert.Equal(-6f, Static.Workspace.Output.GetOutputNodeByChannel(3).Gain.Value);
                Assert.Equal("Stage", Static.PresetPool.ProjectData.GetOutputLabel(2).Value);
            }
        }

        [Fact]
        public void CancelledUploadOffersARetry()
        {
            using (new Unit())
            {
                App.Answer = f =>
                {
                    if (f is ProgressWindow) f.Controls.OfType<Button>().First().PerformClick();
                    else App.Reply(f, DialogResult.No);
                    return !(f is ProgressWindow);
                };
                ph.Initialize(Unit.Port);
                var over = new ManualResetEvent(false);
                App.OnUi(() => Static.Synchronize(new MethodInvoker(() => over.Set())));
                Assert.True(over.WaitOne(60000));
                Assert.True(App.Saw("Synchronization cancelled"));

                // Retried, the upload ends once, after the retry.
                Form cancelled = null;
                App.Answered.Clear();
                App.Answer = f =>
                {
                    if (f is LoginForm) return App.LogIn(f, "MASTER");
                    if (!(f is ProgressWindow)) return App.Reply(f, f.Text == "Synchronization cancelled" ? DialogResult.Yes : DialogResult.OK);
                    if (cancelled == null) cancelled = f;
                    if (f == cancelled) f.Controls.OfType<Button>().First().PerformClick();
                    return false;
                };
                var ends = new System.Collections.Generic.List<bool>();
                App.OnUi(() => Static.Synchronize(new MethodInvoker(() => { lock (ends) ends.Add(App.Saw("Notification")); })));
                Assert.True(App.WaitFor(() => App.Saw("Notification"), 90));
                Thread.Sleep(2000);
                Assert.Equal(new[] { true }, ends.ToArray());
            }
        }

        [Fact]
        public void UnderFlowControlTheSenderGoesPastAnOddFrameAndIsLetGoWhenItEnds()
        {
            using (var unit = new Unit())
            {
                unit.Connect();
                ph.ComDriver.FlowControlEnabled = true;
                // A payload byte FF ends its frame early; the rest of it starts no frame.
                ph.ComDriver.StartSendingPacket(new byte[] { 0x13, 0xFF, 0x00 });
                Static.Workspace.Output.GetOutputNodeByChannel(6).Gain.Index = 150;
                Assert.True(unit.Got("GAIN node 101 idx 150"));

                // The unit answers no empty frame: the sender waits for it until flow control ends.
                ph.ComDriver.StartSendingPacket(new byte[0]);
                Thread.Sleep(500);
                ph.ComDriver.FlowControlEnabled = false;
                Static.Workspace.Output.GetOutputNodeByChannel(6).Gain.Index = 151;
                Assert.True(App.WaitFor(() => unit.Count("GAIN node 101 idx 151") > 0, 3));
            }
        }

        [Fact]
        public void ALostLinkEndsTheSenderAndNotTheProgram()
        {
            bool crashed = false;
            UnhandledExceptionEventHandler crash = (s, e) => crashed = true;
            AppDomain.CurrentDomain.UnhandledException += crash;
            var unit = new Unit();
            unit.Connect();
            Process standIn = App.Field<Process>(unit, "_process");
            standIn.Kill();
            standIn.WaitForExit();
            Assert.True(App.Field<Thread>(ph.ComDriver, "worker_sendthread").Join(10000));
            ph.ComDriver.CloseConnection();
            AppDomain.CurrentDomain.UnhandledException -= crash;
            Assert.False(crashed);
        }

        [Fact]
        public void APasswordChangeReachesTheUnitUnlessAnotherLevelUsesIt()
        {
            using (var unit = new Unit())
            {
                App.Answer = f => f is LoginForm ? App.LogIn(f, "MASTER") : App.Reply(f, DialogResult.OK);
                ph.Initialize(Unit.Port);
                Assert.True(ph.RequestUserAuthentication(true));
                bool changed = true;
                App.OnUi(() => changed = SecurityControl.ChangePassword(2, "guest", null));
                Assert.False(changed);
                Assert.True(App.Saw("Can't use this pasword"));
                App.OnUi(() => changed = SecurityControl.ChangePassword(2, "BRAVO", null));
                Assert.True(changed);
                Assert.True(unit.Got("PASSWORD slot 1 'BRAVO"));
            }
        }

        [Fact]
        public void AUnitClockSetWrongIsSetFromThePc()
        {
            using (var unit = new Unit("--clock-offset 7200"))
            {
                App.Answer = f => App.Reply(f, DialogResult.Yes);
                ph.Initialize(Unit.Port);
                DateTime shown = DateTime.MinValue;
                Tools.TickingClock._ClockChangedHandler h = (s, t) => shown = t;
                Static.TickingClock.ClockChanged += h;
                ph.RequestTime();
                Assert.True(App.WaitFor(() => shown != DateTime.MinValue));
                Assert.True(App.Saw("Update time"));
                Assert.InRange((shown - DateTime.Now).TotalSeconds, -60, 60);

                // The unit now keeps the PC's time.
                App.Answered.Clear();
                shown = DateTime.MinValue;
                ph.RequestTime();
                Assert.True(App.WaitFor(() => shown != DateTime.MinValue));
                Static.TickingClock.ClockChanged -= h;
                Assert.False(App.Saw("Update time"));
                Assert.InRange((shown - DateTime.Now).TotalSeconds, -60, 60);
            }
        }

        [Fact]
        public void DebugConsoleShowsTheTraceOutput()
        {
            DebugConsoleListener listener = null;
            App.OnUi(() => listener = new DebugConsoleListener());
            Trace.Listeners.Add(listener);
            EngDebug.WriteLine("tracing works");
            Trace.Listeners.Remove(listener);
            var console = App.Field<DebugConsole>(listener, "dc");
            Assert.True(App.WaitFor(() => console.Controls[0].Text.Contains("Status: tracing works"), 10));
            App.OnUi(() => console.Dispose());
        }
    }
}
