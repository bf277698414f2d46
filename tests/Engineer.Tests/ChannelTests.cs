using System;
using System.IO;
using System.Windows.Forms;
using Engi;
using Engineer.Data;
using Engineer.Dock;
using Engineer.Eq;
using Engineer.Forms;
using Torvora.Engineer;
using Torvora.Eq;
using Xunit;

namespace Engineer.Tests
{
    /// <summary>
    /// The output and input pages as the main window holds them.
    /// </summary>
    public class ChannelTests : IDisposable
    {
        private readonly MainForm mf;

        public ChannelTests()
        {
            mf = App.Start();
        }

        public void Dispose()
        {
            App.Answer = f => false;
        }

        private ChannelUi Output(int channel)
        {
            return App.Field<ChannelUi[]>(mf, "channelUis")[channel - 1];
        }

        /// <summary>
        /// Clicks a button of an output page, which is shown first, as a user would.
        /// </summary>
        private void Click(int channel, string button)
        {
            App.OnUi(() =>
            {
                mf.SelectTab("tab_output" + (channel - 1));
                App.Field<Button>(Output(channel), button).PerformClick();
            });
        }

        [Fact]
        public void ABandSetOnAnOutputPageReachesTheUnitOnce()
        {
            using (var unit = new Unit())
            {
                unit.Connect();
                App.OnUi(() => mf.BindAll());
                EqContainer eq = App.Field<EqContainer>(Output(3), "eq_settings");
                App.OnUi(() =>
                {
                    App.Field<TypeControl[]>(eq, "_types")[1].SelectedItem = "Bell";
                    App.Field<BindingSpinbox[]>(eq, "_gains")[1].Value = 6;
                });
                Filter band = Static.Workspace.Output.OutputFilters.OutputEq(3)[1];
                Assert.Equal(FilterType.Bell, band.FilterType.Value);
                Assert.Equal(6f, band.Gain.Value);
                Assert.True(unit.Got("FILTER idx 97 type 2 freq 0 q/s 0 gain 204"));
                System.Threading.Thread.Sleep(500);
                Assert.Equal(1, unit.Count("FILTER idx 97 type 2 freq 0 q/s 0 gain 204"));
            }
        }

        [Fact]
        public void CopyAndPasteCarryAnOutputsSettings()
        {
            Static.Workspace.Output.OutputFilters.OutputEq(3)[0].Frequency.Index = 120;
            Static.Workspace.Output.GetPhaseDelay(2).Delay.Index = 47;
            Static.Workspace.Output.CrossOverFilters.GetCrossOvers(3)[0].FilterType.Value = FilterType.Butterworth;
            App.OnUi(() => mf.BindAll());
            Click(3, "btnCopy");
            Click(5, "btnPaste");
            Assert.Equal(120, Static.Workspace.Output.OutputFilters.OutputEq(5)[0].Frequency.Index);
            Assert.Equal(47, Static.Workspace.Output.GetPhaseDelay(4).Delay.Index);
            Assert.Equal(FilterType.Butterworth, Static.Workspace.Output.CrossOverFilters.GetCrossOvers(5)[0].FilterType.Value);
        }

        [Fact]
        public void AnEosFileBringsAnOutputBackAndAnyOtherFileIsRefused()
        {
            string eos = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eos");
            App.Answer = f => App.PickFile(f, eos) || App.Reply(f, DialogResult.OK);
            Static.Workspace.Output.GetOutputNodeByChannel(2).Gain.Value = -9;
            App.OnUi(() => mf.BindAll());
            Click(2, "btnStore");
            Assert.True(File.Exists(eos));

            Static.Workspace.Output.GetOutputNodeByChannel(2).Gain.Value = 0;
            Click(2, "btnRead");
            Assert.Equal(-9f, Static.Workspace.Output.GetOutputNodeByChannel(2).Gain.Value);

            File.WriteAllText(eos, "not output settings");
            Click(2, "btnRead");
            Assert.True(App.Saw("Error"));
            Assert.Equal(-9f, Static.Workspace.Output.GetOutputNodeByChannel(2).Gain.Value);

            Foreign.WriteTo(eos);
            Click(2, "btnRead");
            Assert.False(Foreign.Built);
        }

        [Fact]
        public void AnInputPageEditsTheInputsEqAndGain()
        {
            App.OnUi(() => mf.BindAll());
            EqContainer eq = App.Field<EqContainer[]>(mf, "inputEqs")[1];
            App.OnUi(() => App.Field<BindingSpinbox[]>(eq, "_freqs")[0].Value = 1000);
            Assert.InRange(Static.Workspace.Input.InputFilters.InputEq(2)[0].Frequency.Value, 990, 1010);

            TabPage page = null;
            App.OnUi(() => page = mf.SelectTab("tab_input2"));
            BindingSpinbox gain = null;
            foreach (Control c in page.Controls)
                foreach (Control g in c.Controls)
                    if (g is BindingSpinbox) gain = (BindingSpinbox)g;
            App.OnUi(() => gain.Value = -6);
            Assert.Equal(-6f, Static.Workspace.Input.GetInputNodeByChannel(2).Gain.Value);
        }
    }
}
