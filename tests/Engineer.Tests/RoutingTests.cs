using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Engineer.Controller;
using Engineer.Data;
using Engineer.Dock;
using Engineer.EngControls.Base;
using Engineer.Forms;
using Engineer.Routing;
using Xunit;

namespace Engineer.Tests
{
    /// <summary>
    /// The routing page, the Bass Creator and the simple Engineer.
    /// </summary>
    public class RoutingTests : IDisposable
    {
        private readonly MainForm mf;

        public RoutingTests()
        {
            mf = App.Start();
        }

        public void Dispose()
        {
            Static.DeviceType = DeviceType.Engi818;
            App.OnUi(() => mf.BindAll());
        }

        [Fact]
        public void TheRoutingPageFollowsTheModel()
        {
            Static.DeviceType = DeviceType.Engi418;
            App.OnUi(() => { mf.BindAll(); mf.SelectTab("tab_routing"); });
            Assert.True(App.Field<Routing418>(mf, "routing418").Visible);
            Assert.False(App.Field<Routing818>(mf, "routing818").Visible);
            Static.DeviceType = DeviceType.Engi818;
            App.OnUi(() => mf.BindAll());
            Assert.True(App.Field<Routing818>(mf, "routing818").Visible);
        }

        [Fact]
        public void AClickOnACrossPointRoutesItAndTheWheelSetsItsGain()
        {
            App.OnUi(() => mf.BindAll());
            VisualMatrix818 grid = App.Field<VisualMatrix818>(App.Field<Routing818>(mf, "routing818"), "grid");
            GainNode node = Static.Workspace.RoutingData.MatrixNode818(4, 1);
            bool before = node.Routed.Value;
            int gain = node.Gain.Index;
            var cell = new MouseEventArgs(MouseButtons.Left, 1, 4 * 41 + 20, 1 * 42 + 20, 0);
            App.OnUi(() => App.Call(grid, "OnMouseClick", cell));
            Assert.NotEqual(before, node.Routed.Value);
            App.OnUi(() => App.Call(grid, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, cell.X, cell.Y, 120)));
            Assert.Equal(gain + 1, node.Gain.Index);
        }

        [Fact]
        public void AnEngineerBoxRoutesItsInputPairAndFollowsTheUnit()
        {
            RoutingCheckBox box = null;
            bool changed = false;
            App.OnUi(() =>
            {
                box = new EngCheckbox();
                mf.Controls.Add(box);
                box.Bind(new[] { 112, 113 });
                box.CheckedChanged += (s, e) => changed = true;
                box.Checked = true;
            });
            Assert.True(Static.Workspace.Input.GetInputNodeByIndex(112).Routed.Value);
            Assert.True(Static.Workspace.Input.GetInputNodeByIndex(113).Routed.Value);
            changed = false;
            Task.Run(() => Static.Workspace.Input.GetInputNodeByIndex(113).Routed.Value = false).Wait();
            Assert.True(App.WaitFor(() => changed && !box.Checked, 5));
            App.OnUi(() => box.Dispose());
        }

        [Fact]
        public void NamesBassCreatorAndEngineerGainsReachTheUnitOnce()
        {
            using (var unit = new Unit())
            {
                unit.Connect();
                App.OnUi(() => mf.BindAll());
                Static.PresetPool.ProjectData.GetInputLabel(1).Value = "Stage L";
                Static.Workspace.BassCreatorData.BaseFrequency.Index = 25;
                Static.Workspace.EngineerSimpleData.BassGain.Gain.Index = 186;
                Assert.True(unit.Got("STRING slot 2 'Stage L'"));
                Assert.True(unit.Got("BASSCREATOR freq 25"));
                Assert.True(unit.Got("GAIN node 132 idx 186"));
                System.Threading.Thread.Sleep(500);
                Assert.Equal(1, unit.Count("STRING slot 2 'Stage L'"));
                Assert.Equal(1, unit.Count("BASSCREATOR freq 25"));
                Assert.Equal(1, unit.Count("GAIN node 132 idx 186"));
            }
        }
    }
}
