using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Engineer.Controls.MicPreAmp;
using Engineer.Data;
using Engineer.Data.Engineer;
using Engineer.Dock;
using Engineer.EngControls;
using Engineer.UIComponents;
using Xunit;

namespace Engineer.Tests
{
    /// <summary>
    /// The Engineer's advanced block, the meters and the mic preamps.
    /// </summary>
    public class EngineerTests : IDisposable
    {
        private readonly MainForm mf;

        public EngineerTests()
        {
            mf = App.Start();
        }

        public void Dispose()
        {
            Static.InputBoardAType = InputBoardType.Line;
            Static.InputBoardBType = InputBoardType.Line;
        }

        [Fact]
        public void LevellerSettingsReachTheUnitAndAutocatchComesBackIntoThem()
        {
            using (var unit = new Unit())
            {
                unit.Connect();
                App.OnUi(() => mf.BindAll());
                Leveller leveller = Static.Workspace.EngineerAdvancedData.Leveller;
                leveller.MaxBoostIndex.Index = 3;
                Assert.True(unit.Got("LEVELLER"));
                Assert.Equal(1, unit.Count("boost 3"));

                Static.Communication.protocolHandler.SendAutoCatch();
                Assert.True(unit.Got("AUTOCATCH data"));
                string reply = unit.Log.Split('\n').Last(l => l.Contains("TX 24"));
                byte[] data = reply.Substring(reply.IndexOf('[') + 1, 23).Split(' ').Select(b => Convert.ToByte(b, 16)).ToArray();
                Assert.True(App.WaitFor(() => Static.Workspace.EngineerAdvancedData.GetDEQ(DeqType.High).MaxCutIndex.Index == data[7], 5));
                Leveller caught = Static.Workspace.EngineerAdvancedData.Leveller;
                Assert.Equal(6 - data[0], caught.ActionThreshold.Index);
                Assert.Equal(data[1], caught.MaxBoostIndex.Index);
            }
        }

        [Fact]
        public void HistogramAndMetersShowTheLevelsTheUnitSends()
        {
            using (var unit = new Unit())
            {
                unit.Connect();
                App.OnUi(() => mf.BindAll());
                EngineerHistogram histogram = App.Field<EngineerHistogram[]>(mf, "histograms")[0];
                VuBar meter = App.Field<VuBar[]>(mf, "meters")[0];
                Static.Workspace.EngineerAdvancedData.Leveller.SetLevel(this, 40);
                RunningBuffer buffer = App.Field<RunningBuffer>(histogram, "level");
                Assert.Equal(8, buffer.GetContent().Last());

                Static.Communication.protocolHandler.VisualsEnabled = true;
                Assert.True(unit.Got("VU "));
                Assert.True(App.WaitFor(() => App.Field<int>(meter, "_level") > 0, 5));
                Static.Communication.protocolHandler.VisualsEnabled = false;
            }
        }

        [Fact]
        public void MicSettingsStayInTheProjectAndFollowTheInputBoards()
        {
            var pool = new PresetPool();
            pool.ProjectData.GetMicGain(0).Gain.Value = 24;
            pool.ProjectData.GetMicPhantom(0).Phantom.Value = true;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".epr");
            pool.SaveToFile(file);
            PresetPool back = null;
            App.OnUi(() => back = PresetPool.FromFile(file));
            Assert.Equal(24f, back.ProjectData.GetMicGain(0).Gain.Value);
            Assert.True(back.ProjectData.GetMicPhantom(0).Phantom.Value);

            using (var unit = new Unit("--boards BA"))
            {
                unit.Connect();
                MicPreampGroup group = App.Field<MicPreampGroup>(mf, "micGroup");
                App.OnUi(() => group.Bind());
                Assert.True(App.Field<Engineer.MicPreAmp.MicPreAmp>(group, "micPreAmp1").Enabled);
                Assert.False(App.Field<Engineer.MicPreAmp.MicPreAmp>(group, "micPreAmp5").Enabled);
            }
        }
    }
}
