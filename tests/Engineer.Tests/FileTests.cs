using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Engineer.Controller;
using Engineer.Data;
using Engineer.Data.ValueTypes;
using Engineer.Dock;
using Engineer.Wizzards;
using Xunit;

namespace Engineer.Tests
{
    /// <summary>
    /// Project files, the load wizard and the preferences.
    /// </summary>
    public class FileTests : IDisposable
    {
        private readonly MainForm mf;

        public FileTests()
        {
            mf = App.Start();
        }

        public void Dispose()
        {
            App.Answer = f => false;
            Static.UserSettings = new UserSettings();
        }

        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void SavedProjectOpensAgainAndThePagesStayLive()
        {
            using (var unit = new Unit())
            {
                unit.Connect();
                string file = TempFile(".epr");
                Static.Workspace.Output.GetOutputNodeByChannel(6).Gain.Index = 151;
                App.Answer = f => App.PickFile(f, file);
                App.OnUi(() => App.Call(mf, "SaveProject", new object[] { null }));
                Assert.Equal(Static.VersionString + " - " + Path.GetFileName(file), mf.Text);
                PresetPool saved = null;
                App.OnUi(() => saved = PresetPool.FromFile(file));
                Assert.Equal(151, saved.Workspace.Output.GetOutputNodeByChannel(6).Gain.Index);

                // Still bound after saving: an edit reaches the unit.
                Static.Workspace.Output.GetOutputNodeByChannel(6).Gain.Index = 160;
                Assert.True(unit.Got("GAIN node 101 idx 160"));

                App.OnUi(() => App.Call(mf, "OpenProject"));
                Assert.Equal(151, Static.Workspace.Output.GetOutputNodeByChannel(6).Gain.Index);
                Static.Workspace.Output.GetOutputNodeByChannel(6).Gain.Index = 140;
                Assert.True(unit.Got("GAIN node 101 idx 140"));
            }
        }

        [Fact]
        public void AFileThatIsNotAProjectOrCannotBeWrittenIsReported()
        {
            string bad = TempFile(".epr");
            File.WriteAllText(bad, "not a project");
            PresetPool pool = Static.PresetPool;
            App.Answer = f => App.PickFile(f, bad) || App.Reply(f, DialogResult.OK);
            App.OnUi(() => App.Call(mf, "OpenProject"));
            Assert.True(App.Saw("Error while loading file."));
            Assert.Same(pool, Static.PresetPool);

            Foreign.WriteTo(bad);
            App.OnUi(() => App.Call(mf, "OpenProject"));
            Assert.False(Foreign.Built);
            Assert.Same(pool, Static.PresetPool);

            App.OnUi(() => App.Call(mf, "SaveProject", Path.GetTempPath()));
            Assert.True(App.Saw("Bad file") || App.Saw("No permission"));

            // The pages' handlers are no project data: written with them, the file fails.
            string unsaved = TempFile(".epr");
            App.OnUi(() => Static.PresetPool.SaveToFile(unsaved));
            Assert.True(App.Saw("Error while saving file."));
            Assert.False(File.Exists(unsaved));
        }

        [Fact]
        public void TheLoadWizardOpensAProjectOffline()
        {
            var pool = new PresetPool();
            pool.ProjectData.ProjectName.Value = "Wizard";
            string file = TempFile(".epr");
            pool.SaveToFile(file);
            Program.args = new[] { file };
            Static.UserSettings.AutoConnectPort = -1;
            SecurityControl.AccessLevel.Value = 0;
            App.Answer = f =>
            {
                Button next = App.All(f).OfType<Button>().FirstOrDefault(b => b.Visible && b.Enabled && (b.Text.StartsWith("Next") || b.Text == "Finish"));
                if (next == null) return false;
                next.PerformClick();
                return false;
            };
            App.OnUi(() => new LoadFileWizzard());
            Program.args = new string[0];
            Assert.Equal("Wizard", Static.PresetPool.ProjectData.ProjectName.Value);
            Assert.Equal(3, SecurityControl.AccessLevel.Value);
            Assert.True(mf.Enabled);
        }

        [Fact]
        public void AFileTheLoadWizardRefusesIsNotSentToTheUnit()
        {
            using (var unit = new Unit())
            {
                string bad = TempFile(".epr");
                File.WriteAllText(bad, "not a project");
                PresetPool pool = Static.PresetPool;
                Program.args = new[] { bad };
                Static.UserSettings.AutoConnectPort = Unit.Port;
                App.Answer = f =>
                {
                    if (!(f is LoadFileWizzard)) return App.Reply(f, DialogResult.OK);
                    App.All(f).OfType<Button>().First(b => b.Visible && b.Enabled && (b.Text.StartsWith("Next") || b.Text == "Finish")).PerformClick();
                    return false;
                };
                App.OnUi(() => new LoadFileWizzard());
                Program.args = new string[0];
                Assert.True(App.Saw("Error while loading file."));
                Assert.Same(pool, Static.PresetPool);
                System.Threading.Thread.Sleep(1000);
                Assert.Equal(0, unit.Count("ERASE"));
            }
        }

        [Fact]
        public void FilterWidthShowsAsQOrBandwidth()
        {
            var q = new QBoundIndex("Q") { Index = 60 };
            Static.UserSettings.filter_selectivity = UserSettings.FilterSelectivity.Q;
            float asQ = q.Value;
            Static.UserSettings.filter_selectivity = UserSettings.FilterSelectivity.Bandwidth;
            float asBandwidth = q.Value;
            double x = 1 / (2.0 * asQ);
            Assert.Equal(2 / Math.Log(2) * Math.Log(x + Math.Sqrt(x * x + 1)), asBandwidth, 2);
            Assert.Equal("Octave", q.Unit);
        }
    }
}
