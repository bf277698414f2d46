using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Engineer.Controls;
using Engineer.Data;
using Engineer.Data.Scheduler;
using Engineer.Dock;
using Engineer.Forms;
using Xunit;

namespace Engineer.Tests
{
    /// <summary>
    /// Presets on the unit and their scheduler.
    /// </summary>
    public class PresetTests : IDisposable
    {
        private readonly MainForm mf;

        public PresetTests()
        {
            mf = App.Start();
            Static.PresetPool = new PresetPool();
            App.OnUi(() => mf.BindAll());
        }

        public void Dispose()
        {
            App.Answer = f => false;
        }

        private static PresetData Preset(string name)
        {
            PresetData p = Static.Workspace.Clone() as PresetData;
            p.Name = name;
            p.PresetType = PresetType.Complete;
            return p;
        }

        private static void Download()
        {
            var done = new ManualResetEvent(false);
            App.OnUi(() => Static.Communication.protocolHandler.StartDownSync(new MethodInvoker(() => done.Set())));
            Assert.True(done.WaitOne(90000));
        }

        [Fact]
        public void StoredPresetsAndTheirEventsComeBackInTheirSlots()
        {
            using (var unit = new Unit())
            {
                unit.Connect();
                PresetData first = Preset("First");
                Static.PresetPool.AddAndStore(first);
                Static.PresetPool.AddAndStore(Preset("Second"));
                Static.PresetPool.RemoveAndStore(first);
                PresetData third = Preset("Third");
                Static.PresetPool.AddAndStore(third);
                Assert.Equal(0, third.Index);
                Assert.True(unit.Got("STORE slot 0 type 0 'Third'"));
                third.AddSchedulerItem(new DateTime(2027, 1, 4, 18, 30, 0), Recurrence.Daily);
                Assert.True(unit.Got("SCHEDULER slot 0 preset 0 Daily 18:30"));

                Download();
                Assert.Equal(new[] { "Third", "Second" }, Static.PresetPool.Select(p => p.Name).ToArray());
                Assert.Equal(new[] { 0, 1 }, Static.PresetPool.Select(p => p.Index).ToArray());
                SchedulerItem item = Static.PresetPool[0].SchedulerEvents.Single();
                Assert.Equal(Recurrence.Daily, item.Recurrence);
                Assert.Equal(18, item.Time.Hour);
            }
        }

        [Fact]
        public void AFullPresetMemoryRefusesAnotherPreset()
        {
            for (int i = 0; i < 28; i++)
                Static.PresetPool.BaseAdd(Preset("P" + i));
            Exception e = Assert.ThrowsAny<Exception>(() => Static.PresetPool.AddAndStore(Preset("One more")));
            Assert.Equal("Preset memory is full!", e.Message);
        }

        [Fact]
        public void RecallTakesThePresetAndTheLabelMarksLaterChangesOnce()
        {
            PresetData p = Preset("Evening");
            p.Output.GetOutputNodeByChannel(1).Gain.Index = 120;
            Static.PresetPool.BaseAdd(p);
            SidePanelControl panel = App.Field<SidePanelControl>(mf, "sidePanel");
            App.OnUi(() =>
            {
                panel.Bind();
                panel.tree.SelectedNode = panel.tree.Nodes[0].Nodes[0];
                App.Call(panel, "Recall", panel, EventArgs.Empty);
            });
            Assert.Equal(120, Static.Workspace.Output.GetOutputNodeByChannel(1).Gain.Index);
            Assert.True(App.WaitFor(() => panel.activePreset.Text == "Evening", 5));
            Static.Workspace.Output.GetOutputNodeByChannel(1).Gain.Index = 121;
            Static.Workspace.Output.GetOutputNodeByChannel(2).Gain.Index = 122;
            Assert.True(App.WaitFor(() => panel.activePreset.Text == "Evening*", 5));
        }

        [Fact]
        public void AnExportedPresetImportsAndAnyOtherFileIsRefused()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pre");
            PresetData p = Preset("Export");
            p.Output.GetOutputNodeByChannel(4).Gain.Index = 111;
            App.Answer = f => App.PickFile(f, file) || App.Reply(f, DialogResult.OK);
            App.OnUi(() => PresetData.SaveToFile(p));
            PresetData back = null;
            App.OnUi(() => back = PresetData.FromFile());
            Assert.Equal("Export", back.Name);
            Assert.Equal(111, back.Output.GetOutputNodeByChannel(4).Gain.Index);

            File.WriteAllText(file, "no preset");
            App.OnUi(() => back = PresetData.FromFile());
            Assert.Null(back);
            Assert.True(App.Saw("Error loading preset"));

            Foreign.WriteTo(file);
            App.OnUi(() => back = PresetData.FromFile());
            Assert.Null(back);
            Assert.False(Foreign.Built);
        }

        [Fact]
        public void APresetOfOneKindHoldsNoRoutingAndCopiesWithoutIt()
        {
            PresetData p = Preset("Outputs");
            p.PresetType = PresetType.Output;
            PresetData copy = p.Clone() as PresetData;
            Assert.Null(App.Field<RoutingPreset>(p, "_routingData"));
            Assert.Null(App.Field<RoutingPreset>(copy, "_routingData"));

            // A preset saved before its input gains were kept still copies.
            p.PresetType = PresetType.Input;
            typeof(InputPreset).GetField("_gainNodes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(p.Input, null);
            Assert.NotNull((p.Clone() as PresetData).Input.GainNodes);
        }
    }
}
