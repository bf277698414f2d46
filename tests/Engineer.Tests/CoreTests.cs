using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using Communications;
using Engineer.Data;
using Engineer.Data.OutputData;
using Engineer.Data.ValueTypes;
using Torvora.Engineer;
using Xunit;

namespace Engineer.Tests
{
    public class CoreTests
    {
        public CoreTests()
        {
            App.Start();
        }

        [Fact]
        public void BellBandAtItsCentreFrequencyHasItsGain()
        {
            var f = new Filter(80);
            f.FilterType.Value = FilterType.Bell;
            f.Frequency.Value = 1000;
            f.Gain.Value = 6;
            f.Q.Index = 60;
            f.RecalcSpectrum();
            int centre = f.Frequency.Index;
            Assert.Equal(6, f.GetSpectrum()[centre], 1);
            Assert.Equal(0, f.GetSpectrum()[0], 1);
        }

        [Fact]
        public void IndexSnapsToItsTableClampsAndReportsOnlyChanges()
        {
            var gain = new EqGainIndex("Gain");
            int raised = 0;
            gain.PropertyChanged += (s, e) => { raised++; Assert.Equal("Gain", e.PropertyName); };
            gain.Value = 3.1f;
            Assert.Equal(3f, gain.Value);
            gain.Value = 3.05f;
            Assert.Equal(1, raised);
            gain.Index = 10000;
            Assert.Equal(Constants.eqGainDomain.Length - 1, gain.Index);
            gain.Index = -5;
            Assert.Equal(0, gain.Index);
            Assert.Equal(3, raised);
            Assert.IsType<EqGainIndex>(gain.Clone());
        }

        [Fact]
        public void AFiltersSpectrumWorkerEndsWhenLetGoAndStartsAgainOnAChange()
        {
            var f = new Filter(80);
            foreach (bool dispose in new[] { true, false })
            {
                int spectra = 0;
                f.PropertyChanged += (s, e) => { if (e.PropertyName == "Spectrum") spectra++; };
                f.Gain.Value = dispose ? 6 : 3;
                Assert.True(App.WaitFor(() => spectra > 0, 5));
                Thread worker = typeof(BaseFilter).GetField("bgw", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f) as Thread;
                if (dispose) f.Dispose(); else f.UnHook();
                Assert.True(worker.Join(5000));
            }
        }

        [Fact]
        public void ProjectSavedToFileLoadsBackWithPresetsAndWorkspace()
        {
            var pool = new PresetPool();
            pool.Workspace.PresetType = PresetType.Complete;
            pool.Workspace.Output.GetOutputNodeByChannel(3).Gain.Value = -6;
            pool.Workspace.Output.OutputFilters.OutputEq(2)[1].Frequency.Index = 100;
            pool.ProjectData.GetOutputLabel(4).Value = "Bar";
            var preset = pool.Workspace.Clone() as PresetData;
            preset.Name = "Evening";
            pool.BaseAdd(preset);
            string file = Path.GetTempFileName();
            pool.SaveToFile(file);

            PresetPool loaded = null;
            App.OnUi(() => loaded = PresetPool.FromFile(file));

            Assert.Equal(-6f, loaded.Workspace.Output.GetOutputNodeByChannel(3).Gain.Value);
            Assert.Equal(100, loaded.Workspace.Output.OutputFilters.OutputEq(2)[1].Frequency.Index);
            Assert.Equal("Bar", loaded.ProjectData.GetOutputLabel(4).Value);
            Assert.Equal("Evening", loaded[0].Name);
            Assert.Equal(-6f, loaded[0].Output.GetOutputNodeByChannel(3).Gain.Value);
            Assert.NotNull(loaded.ActivePreset);
        }

        [Fact]
        public void PoolChangedHandlersSeeTheNewPool()
        {
            var pool = new PresetPool();
            PresetPool seen = null;
            EventHandler h = (s, e) => seen = Static.PresetPool;
            Static.PoolChanged += h;
            Static.PresetPool = pool;
            Static.PoolChanged -= h;
            Assert.Same(pool, seen);
        }

        [Fact]
        public void PackageDataFramesAPayloadWithItsChecksum()
        {
            byte[] data = { 0x0C, 0x05, 0xB4 };
            Rs232Driver.PackageData(ref data);
            Assert.Equal(new byte[] { 0xFE, 0x0C, 0x05, 0xB4, 0xFF, 0x43 }, data);
        }

        [Fact]
        public void OfflineTheSendQueueTakesEveryPacket()
        {
            var offline = new Rs232Driver();
            for (int i = 0; i < 100000; i++)
                offline.StartSendingPacket(new byte[] { 0x13, 0x00 });
        }
    }
}
