using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using Engineer.Data;
using Engineer.Dock;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Engineer.Tests
{
    /// <summary>
    /// The program as Program.Main starts it: preferences loaded, the pooled main window running
    /// its message loop (here on a UI thread of its own), and a user who answers its dialogs.
    /// </summary>
    static class App
    {
        private static MainForm _main;

        /// <summary>
        /// Answers a dialog the program shows: returns true once it has dealt with the form.
        /// </summary>
        internal static Func<Form, bool> Answer = f => false;

        /// <summary>
        /// The titles of the dialogs answered so far.
        /// </summary>
        internal static readonly List<string> Answered = new List<string>();

        /// <summary>
        /// Starts the program once; each test then begins offline at access level 3, as the
        /// program starts, with no channel linked by another test and nothing answered yet.
        /// </summary>
        internal static MainForm Start()
        {
            Answered.Clear();
            Answer = f => false;
            Engineer.Controller.SecurityControl.AccessLevel.Value = 3;
            if (_main != null)
            {
                // Mono can leave the owner disabled when the harness closes nested modal
                // dialogs in quick succession.
                OnUi(() =>
                {
                    if (Application.OpenForms.Count == 1) _main.Enabled = true;
                    Static.Workspace.LinkData.FreeAllSlaves();
                });
                return _main;
            }
            Static.UserSettings = new UserSettings();
            var ready = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                _main = Static.FormsPool.GetForm<MainForm>(Formnames.MainForm);
                _main.Shown += (s, e) => ready.Set();
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => AnswerDialogs();
                timer.Start();
                Application.Run(_main);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();
            return _main;
        }

        private static readonly HashSet<Form> pending = new HashSet<Form>();

        /// <summary>
        /// Answers, on a later turn of the message loop, each dialog that waits for the user:
        /// answering may open another modal dialog, which must not block this timer.
        /// </summary>
        private static void AnswerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (f == _main || !f.Visible || !f.Enabled || !pending.Add(f)) continue;
                f.BeginInvoke(new MethodInvoker(() =>
                {
                    string title = f.Text;
                    if (Answer(f))
                        lock (Answered) Answered.Add(title);
                    pending.Remove(f);
                }));
            }
        }

        internal static void OnUi(Action a)
        {
            _main.Invoke(a);
        }

        /// <summary>
        /// Closes a message box with the given answer.
        /// </summary>
        internal static bool Reply(Form f, DialogResult answer)
        {
            f.DialogResult = answer;
            return true;
        }

        /// <summary>
        /// Types a password into the login dialog and presses OK.
        /// </summary>
        internal static bool LogIn(Form f, string password)
        {
            f.Controls.OfType<TextBox>().First().Text = password;
            f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            return true;
        }

        /// <summary>
        /// Picks a file in an open or save dialog.
        /// </summary>
        internal static bool PickFile(Form f, string path)
        {
            var controls = All(f).ToArray();
            ComboBox name = controls.OfType<ComboBox>().FirstOrDefault(b => b.DropDownStyle == ComboBoxStyle.DropDown && b.GetType() == typeof(ComboBox));
            if (name == null) return false;
            name.Text = path;
            controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            return true;
        }

        /// <summary>
        /// Every control inside a control, at any depth.
        /// </summary>
        internal static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x)) yield return y;
            }
        }

        /// <summary>
        /// A private field of the program's own objects, e.g. a control of the main window.
        /// </summary>
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Calls a private method of the program's own objects.
        /// </summary>
        internal static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>
        /// Waits until the condition holds; false after the time-out.
        /// </summary>
        internal static bool WaitFor(Func<bool> condition, int seconds = 30)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.Elapsed.TotalSeconds > seconds) return false;
                Thread.Sleep(100);
            }
            return true;
        }

        internal static bool Saw(string title)
        {
            lock (Answered) return Answered.Contains(title);
        }
    }

    /// <summary>
    /// The stand-in unit on a pseudo-terminal, linked as COM7 in a folder of its own that becomes
    /// the working directory, where the program looks for its port.
    /// </summary>
    sealed class Unit : IDisposable
    {
        internal const int Port = 7;
        private readonly Process _process;
        internal readonly string Dir = Path.Combine(Path.GetTempPath(), "unit-" + Guid.NewGuid().ToString("N"));

        internal Unit(string args = "")
        {
            Directory.CreateDirectory(Dir);
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "engineer_unit.py")))
                root = Path.GetDirectoryName(root);
            _process = Process.Start(new ProcessStartInfo("python3",
                "stubs/engineer_unit.py --port " + Port + " --dir " + Dir + " --log " + Path.Combine(Dir, "unit.log") + " " + args)
            { WorkingDirectory = root, UseShellExecute = false });
            Assert.True(App.WaitFor(() => File.Exists(Path.Combine(Dir, "COM" + Port)), 10));
            Directory.SetCurrentDirectory(Dir);
        }

        /// <summary>
        /// Connects the program to the stand-in, with flow control off as after a first sync.
        /// </summary>
        internal void Connect()
        {
            Static.Communication.protocolHandler.Initialize(Port);
            Assert.True(Static.Communication.protocolHandler.ComDriver.IsConnected);
            Static.Communication.protocolHandler.ComDriver.FlowControlEnabled = false;
        }

        /// <summary>
        /// How many log lines the stand-in wrote that contain the text.
        /// </summary>
        internal int Count(string text)
        {
            return Log.Split('\n').Count(l => l.Contains(text));
        }

        /// <summary>
        /// Waits until the stand-in logged the text.
        /// </summary>
        internal bool Got(string text)
        {
            return App.WaitFor(() => Count(text) > 0, 10);
        }

        /// <summary>
        /// What the stand-in received and sent so far.
        /// </summary>
        internal string Log
        {
            get
            {
                using (var s = new FileStream(Path.Combine(Dir, "unit.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    return new StreamReader(s).ReadToEnd();
            }
        }

        /// <summary>
        /// Meters off first: while the reader thread applies a meter frame, the program drops
        /// what it sends, so the next test starts without them.
        /// </summary>
        public void Dispose()
        {
            Static.Communication.protocolHandler.VisualsEnabled = false;
            Static.Communication.protocolHandler.ComDriver.CloseConnection();
            _process.Kill();
            _process.WaitForExit();
        }
    }

    /// <summary>
    /// A type from outside the program, which none of the program's files may get built.
    /// </summary>
    [Serializable]
    sealed class Foreign
    {
        internal static bool Built;

        [OnDeserialized]
        private void Deserialized(StreamingContext context)
        {
            Built = true;
        }

        /// <summary>
        /// Writes one as the whole content of the file.
        /// </summary>
        internal static void WriteTo(string file)
        {
            Built = false;
            using (Stream s = File.Create(file))
                new BinaryFormatter().Serialize(s, new Foreign());
        }
    }
}
