using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Engi;
using Engineer.Controls.MicPreAmp;
using Engineer.Data;
using Engineer.Data.Engineer;
using Engineer.EngControls;
using Engineer.Forms;
using Engineer.Tools;
using Engineer.UIComponents;
using Torvora.Eq;

namespace Engineer.Dock
{
    /// <summary>
    /// The main window's pages: routing, inputs, outputs, Bass Creator, Engineer (simple and
    /// advanced), limiters, meters and mic preamps.
    /// </summary>
    partial class MainForm
    {
        private static readonly Color PageColor = Color.FromArgb(40, 40, 40);

        private Routing818 routing818;
        private Routing418 routing418;
        private readonly ChannelUi[] channelUis = new ChannelUi[8];
        private readonly EqContainer[] inputEqs = new EqContainer[8];
        private readonly CheckBoxBinding[] inputMutes = new CheckBoxBinding[8];
        private readonly EngineerHistogram[] histograms = new EngineerHistogram[3];
        private readonly OutputLimiter[] engineerLimiters = new OutputLimiter[3];
        private readonly VuBar[] meters = new VuBar[8];
        private ControlOverview overview;
        private MicPreampGroup micGroup;
        private TabPage[] meterPages;

        /// <summary>
        /// Every spin box of the pages built here, with the setting it shows in the workspace.
        /// </summary>
        private readonly List<KeyValuePair<BindingSpinbox, Func<IRangedIndexItem>>> settings = new List<KeyValuePair<BindingSpinbox, Func<IRangedIndexItem>>>();

        private void InitPages()
        {
            TabPage routingPage = Page(tabs, "tab_routing", "Routing");
            routing818 = new Routing818();
            routing418 = new Routing418 { Visible = false };
            routingPage.Controls.Add(routing818);
            routingPage.Controls.Add(routing418);

            TabControl inputs = new TabControl { Dock = DockStyle.Fill };
            Page(tabs, "tab_inputs", "Inputs").Controls.Add(inputs);
            for (int n = 1; n <= 8; n++)
            {
                int ch = n;
                TabPage page = Page(inputs, "tab_input" + n, "Input " + n);
                inputEqs[n - 1] = new EqContainer(EqContainer.InOutPut.Input) { Dock = DockStyle.Fill, EqParamsVisible = true };
                Panel gain = new Panel { Dock = DockStyle.Bottom, Height = 36 };
                Setting(gain, "Input gain", 0, () => Static.Workspace.Input.GetInputNodeByChannel(ch).Gain);
                CheckBox mute = new CheckBox { Text = "Mute", Location = new Point(290, 10), AutoSize = true };
                gain.Controls.Add(mute);
                inputMutes[n - 1] = new CheckBoxBinding(mute, true);
                page.Controls.Add(inputEqs[n - 1]);
                page.Controls.Add(gain);
            }

            TabControl outputs = new TabControl { Dock = DockStyle.Fill };
            Page(tabs, "tab_outputs", "Outputs").Controls.Add(outputs);
            for (int n = 0; n < 8; n++)
            {
                TabPage page = Page(outputs, "tab_output" + n, "Output " + (n + 1));
                channelUis[n] = new ChannelUi { BoundChannel = n };
                page.Controls.Add(channelUis[n]);
            }

            TabPage bcr = Page(tabs, "tab_bcr", "Bass Creator");
            Setting(bcr, "Base frequency", 0, () => Static.Workspace.BassCreatorData.BaseFrequency);
            Setting(bcr, "Input volume", 1, () => Static.Workspace.BassCreatorData.InputVolume.Gain);
            Setting(bcr, "Output volume", 2, () => Static.Workspace.BassCreatorData.OutputVolume.Gain);

            TabPage simple = Page(tabs, "tab_engineer_simple", "Engineer");
            Setting(simple, "Bass", 0, () => Static.Workspace.EngineerSimpleData.BassGain.Gain);
            Setting(simple, "Treble", 1, () => Static.Workspace.EngineerSimpleData.TrebleGain.Gain);
            Setting(simple, "Overall", 2, () => Static.Workspace.EngineerSimpleData.OverallGain.Gain);

            InitEngineerAdvanced(Page(tabs, "tab_engineer_advanced", "Engineer advanced"));

            overview = new ControlOverview();
            Page(tabs, "tab_limiters", "Limiters").Controls.Add(overview);

            TabPage vu = Page(tabs, "tab_meters", "Meters");
            for (int i = 0; i < 8; i++)
            {
                meters[i] = new VuBar { Location = new Point(20 + 50 * i, 20), Size = new Size(30, 300), BorderStyle = BorderStyle.FixedSingle };
                vu.Controls.Add(meters[i]);
                vu.Controls.Add(new Label { Text = (i + 1).ToString(), Location = new Point(20 + 50 * i, 325), Size = new Size(30, 16), TextAlign = ContentAlignment.MiddleCenter });
            }

            micGroup = new MicPreampGroup();
            Page(tabs, "tab_mic", "Mic").Controls.Add(micGroup);

            meterPages = new TabPage[] { vu, (TabPage)overview.Parent, (TabPage)histograms[0].Parent.Parent };
            tabs.SelectedIndexChanged += (s, e) => ShowMeters();
        }

        private void InitEngineerAdvanced(TabPage page)
        {
            string[] titles = { "Leveller", "Dynamic EQ low", "Dynamic EQ high" };
            for (int i = 0; i < 3; i++)
            {
                int block = i;
                GroupBox box = new GroupBox { Text = titles[i], ForeColor = Color.White, Location = new Point(10 + 300 * i, 10), Size = new Size(290, 420) };
                page.Controls.Add(box);
                string[] names = { "Correction speed", "Tolerance", "Max boost", i == 0 ? "Action threshold" : "Max cut", i == 0 ? "Reaction time" : "Reaction threshold", i == 0 ? "Highpass" : "Reaction time", i == 0 ? "Lowpass" : "Cutoff" };
                for (int r = 0; r < names.Length; r++)
                {
                    int row = r;
                    Setting(box, names[r], r, () => EngineerSetting(block, row), 24);
                }
                histograms[i] = new EngineerHistogram { Location = new Point(10, 280), Size = new Size(270, 130), BoundChannel = i == 0 ? 0 : i + 1 };
                box.Controls.Add(histograms[i]);
            }
            FlowLayoutPanel limiters = new FlowLayoutPanel { Location = new Point(10, 440), Size = new Size(1200, 500) };
            page.Controls.Add(limiters);
            for (int i = 0; i < 3; i++)
            {
                engineerLimiters[i] = new OutputLimiter();
                limiters.Controls.Add(engineerLimiters[i]);
            }
            Button autocatch = new Button { Text = "Autocatch", Location = new Point(920, 20), Size = new Size(100, 28), ForeColor = Color.Black, BackColor = SystemColors.Control };
            autocatch.Click += (s, e) => Static.Communication.protocolHandler.SendAutoCatch();
            page.Controls.Add(autocatch);
        }

        /// <summary>
        /// The setting in one row of the Engineer page: block 0 the leveller, 1 and 2 the low and
        /// high dynamic EQ.
        /// </summary>
        private static IRangedIndexItem EngineerSetting(int block, int row)
        {
            EngineerAdvancedData data = Static.Workspace.EngineerAdvancedData;
            if (block == 0)
            {
                Leveller l = data.Leveller;
                IRangedIndexItem[] rows = { l.CorrectionSpeed, l.Tolerance, l.MaxBoostIndex, l.ActionThreshold, l.ReactionTime, l.HighpassFrequency, l.LowpassFrequency };
                return rows[row];
            }
            DynamicEq d = data.GetDEQ(block == 1 ? DeqType.Low : DeqType.High);
            IRangedIndexItem[] deq = { d.CorrectionSpeed, d.Tolerance, d.MaxBoostIndex, d.MaxCutIndex, d.ReactionThreshold, d.ReactionTime, d.CutoffFrequency };
            return deq[row];
        }

        /// <summary>
        /// Shows the routing page of the model the unit reported. Both exist from the start, so
        /// both follow the access level.
        /// </summary>
        private void BindRouting()
        {
            bool is418 = Static.DeviceType == DeviceType.Engi418;
            routing818.Visible = !is418;
            routing418.Visible = is418;
            if (is418) routing418.Bind();
            else routing818.Bind();
        }

        private void BindPages()
        {
            BindRouting();
            for (int n = 0; n < 8; n++)
            {
                channelUis[n].Bind();
                channelUis[n].tabEqXover.SelectedIndex = ChannelUi.selectedEQorXover;
                inputEqs[n].Bind(EqContainer.InOutPut.Input, n + 1);
                inputMutes[n].Bind(Static.Workspace.Input.GetInputNodeByChannel(n + 1).Routed);
                meters[n].Bind(n, 127);
            }
            foreach (var s in settings)
                s.Key.Bind(s.Value());
            EngineerAdvancedData data = Static.Workspace.EngineerAdvancedData;
            histograms[0].Bind(data.Leveller);
            histograms[1].Bind(data.GetDEQ(DeqType.Low));
            histograms[2].Bind(data.GetDEQ(DeqType.High));
            for (int i = 0; i < 3; i++)
                engineerLimiters[i].Bind(8 + i);
            overview.Bind();
            micGroup.Bind();
        }

        /// <summary>
        /// The unit sends its meters while a page that shows them is open.
        /// </summary>
        private void ShowMeters()
        {
            if (Static.Communication.protocolHandler.ComDriver.IsConnected)
                Static.Communication.protocolHandler.VisualsEnabled = Array.IndexOf(meterPages, tabs.SelectedTab) >= 0;
        }

        private static TabPage Page(TabControl parent, string name, string text)
        {
            TabPage page = new TabPage(text) { Name = name, AutoScroll = true, BackColor = PageColor, ForeColor = Color.White };
            parent.TabPages.Add(page);
            return page;
        }

        /// <summary>
        /// A labelled spin box in row `row` of a page, bound to the setting `target` returns.
        /// </summary>
        private void Setting(Control parent, string caption, int row, Func<IRangedIndexItem> target, int top = 10)
        {
            int y = top + 34 * row;
            parent.Controls.Add(new Label { Text = caption, Location = new Point(10, y + 3), Size = new Size(130, 18), ForeColor = Color.White });
            BindingSpinbox spin = new BindingSpinbox { Location = new Point(145, y), Size = new Size(80, 20) };
            parent.Controls.Add(spin);
            Label unit = new Label { Location = new Point(230, y + 3), Size = new Size(50, 18), ForeColor = Color.White };
            parent.Controls.Add(unit);
            settings.Add(new KeyValuePair<BindingSpinbox, Func<IRangedIndexItem>>(spin, () =>
            {
                IRangedIndexItem item = target();
                unit.Text = item.Unit;
                return item;
            }));
        }
    }
}
