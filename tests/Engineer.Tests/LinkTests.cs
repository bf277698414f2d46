using System;
using System.Threading;
using System.Windows.Forms;
using Engineer.Data;
using Engineer.Data.LinkData;
using Engineer.Dock;
using Xunit;

namespace Engineer.Tests
{
    /// <summary>
    /// Channel links and zones.
    /// </summary>
    public class LinkTests
    {
        private readonly MainForm mf;

        public LinkTests()
        {
            mf = App.Start();
        }

        [Fact]
        public void ALinkedOutputFollowsItsMasterUntilItIsFreed()
        {
            using (var unit = new Unit())
            {
                unit.Connect();
                LinkData links = Static.Workspace.LinkData;
                links.EnslaveOutput(3, 4);
                Assert.True(unit.Got("LINK pair 6 linked"));
                Assert.Equal(3, links.LinkedOutputs[4]);

                Static.Workspace.Output.OutputFilters.OutputEq(3)[2].Gain.Index = 200;
                Static.Workspace.Output.GetOutputNodeByChannel(3).Gain.Index = 170;
                Assert.Equal(200, Static.Workspace.Output.OutputFilters.OutputEq(4)[2].Gain.Index);
                Assert.Equal(170, Static.Workspace.Output.GetOutputNodeByChannel(4).Gain.Index);
                Assert.True(Static.Workspace.Output.OutputFilters.OutputEq(4)[2].IsSlave);

                links.EnslaveOutput(4, 4);
                Assert.True(unit.Got("LINK pair 6 unlinked"));
                Static.Workspace.Output.OutputFilters.OutputEq(3)[2].Gain.Index = 150;
                Assert.Equal(200, Static.Workspace.Output.OutputFilters.OutputEq(4)[2].Gain.Index);
                Assert.False(Static.Workspace.Output.OutputFilters.OutputEq(4)[2].IsSlave);
            }
        }

        [Fact]
        public void ZonesNamesAndLinksReachTheUnitAndComeBackOnADownload()
        {
            using (var unit = new Unit())
            {
                unit.Connect();
                App.OnUi(() => mf.BindAll());
                ProjectData project = Static.PresetPool.ProjectData;
                project.GetOutputChannel(2).ZoneNr.Index = 1;
                project.GetZoneName(0).Value = "Terrace";
                Static.Workspace.LinkData.EnslaveOutput(5, 6);
                Assert.True(unit.Got("ZONE ch 2 zone 1"));
                Assert.True(unit.Got("STRING slot 47 'Terrace'"));
                Assert.True(unit.Got("LINK pair 7 linked"));

                // Forgotten here only; the download brings them back.
                Static.Communication.protocolHandler.ComDriver.CanSend = false;
                project.GetOutputChannel(2).ZoneNr.Index = 0;
                project.GetZoneName(0).Value = "";
                Static.Workspace.LinkData.EnslaveOutput(6, 6);
                Static.Communication.protocolHandler.ComDriver.CanSend = true;
                var done = new ManualResetEvent(false);
                App.OnUi(() => Static.Communication.protocolHandler.StartDownSync(new MethodInvoker(() => done.Set())));
                Assert.True(done.WaitOne(90000));
                Assert.Equal(1, Static.PresetPool.ProjectData.GetOutputChannel(2).ZoneNr.Index);
                Assert.Equal("Terrace", Static.PresetPool.ProjectData.GetZoneName(0).Value);
                Assert.Equal(5, Static.Workspace.LinkData.LinkedOutputs[6]);
            }
        }
    }
}
