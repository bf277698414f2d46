using System;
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
        public void ZonesAndTheirNamesReachTheUnit()
        {
            using (var unit = new Unit())
            {
                unit.Connect();
                App.OnUi(() => mf.BindAll());
                Static.PresetPool.ProjectData.GetOutputChannel(2).ZoneNr.Index = 1;
                Static.PresetPool.ProjectData.GetZoneName(0).Value = "Terrace";
                Assert.True(unit.Got("ZONE ch 2 zone 1"));
                Assert.True(unit.Got("STRING slot 47 'Terrace'"));
            }
        }
    }
}
