using System;
using System.Drawing;
using System.Windows.Forms;
using Engineer.Data.BindingData;
using Engineer.Data.OutputData;
using Engineer.Eq;
using Torvora.Engineer;

namespace Engineer.Forms
{
    /// <summary>
    /// The "Sum" view of an output page: the summed EQ and crossover response of every output, one
    /// colour per output, with a row of check boxes that show or hide each output's curve.
    /// </summary>
    public class AggregateControl : UserControl
    {
        #region Fields

        private const int OutputCount = 8;

        private Aggregate graph;
        private FlowLayoutPanel channelBar;
        private CheckBox[] channelBoxes;
        private AggregateData[] data;
        private int _channelNr;

        #endregion

        #region Constructor

        public AggregateControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The page's own output, indexed from 0; its check box is shown in bold.
        /// </summary>
        public int ChannelNr
        {
            get { return _channelNr; }
            set
            {
                _channelNr = value;
                UpdateEmphasis();
            }
        }

        #endregion

        #region Data binding

        /// <summary>
        /// Shows the summed curves of outputs 1 to 8 of the current workspace, with the given
        /// output (indexed from 0) as the page's own, which is switched on. Safe to call again after
        /// every project load: each call builds fresh AggregateData, since Aggregate.Bind throws on
        /// a repeated object, and the previous ones drop their subscribers.
        /// </summary>
        public void Bind(int channel)
        {
            ChannelNr = channel;
            if (channel >= 0 && channel < OutputCount)
                channelBoxes[channel].Checked = true;

            if (data != null)
                foreach (AggregateData old in data)
                    old.UnHook();

            AggregateData[] fresh = new AggregateData[OutputCount];
            for (int i = 0; i < OutputCount; i++)
            {
                int output = i + 1;

                // A page bound earlier than the others would otherwise sum spectra that were never
                // calculated (all zero), because nothing reports them until a filter changes.
                foreach (BaseFilter f in global::Engineer.Static.Workspace.Output.OutputFilters.OutputEq(output))
                    f.RecalcSpectrum();
                foreach (BaseFilter f in global::Engineer.Static.Workspace.Output.CrossOverFilters.GetCrossOvers(output))
                    f.RecalcSpectrum();

                fresh[i] = new AggregateData();
                fresh[i].OutputChannel = output;
                fresh[i].DisplayColor = Constants.AGGREGATE_COLORS[i];
                fresh[i].Enabled = channelBoxes[i].Checked;
            }
            data = fresh;

            graph.Bind(data);
        }

        #endregion

        #region Event handlers

        private void channelBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            int i = (int)box.Tag;
            if (data != null)
                data[i].Enabled = box.Checked;
        }

        #endregion

        #region Helpers

        private void UpdateEmphasis()
        {
            if (channelBoxes == null) return;
            for (int i = 0; i < OutputCount; i++)
                channelBoxes[i].Font = new Font(Font, i == _channelNr ? FontStyle.Bold : FontStyle.Regular);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.graph = new Aggregate();
            this.channelBar = new FlowLayoutPanel();
            this.channelBoxes = new CheckBox[OutputCount];
            this.channelBar.SuspendLayout();
            this.SuspendLayout();
            //
            // graph
            //
            this.graph.Dock = DockStyle.Fill;
            this.graph.Location = new Point(0, 24);
            this.graph.Name = "graph";
            this.graph.Size = new Size(668, 346);
            this.graph.TabIndex = 1;
            this.graph.TabStop = false;
            //
            // channelBar
            //
            this.channelBar.Dock = DockStyle.Top;
            this.channelBar.Location = new Point(0, 0);
            this.channelBar.Name = "channelBar";
            this.channelBar.Padding = new Padding(2, 1, 2, 1);
            this.channelBar.Size = new Size(668, 24);
            this.channelBar.TabIndex = 0;
            this.channelBar.WrapContents = false;
            //
            // channelBoxes: one per output, in the output's curve colour
            //
            for (int i = 0; i < OutputCount; i++)
            {
                Color color = Constants.AGGREGATE_COLORS[i];
                CheckBox box = new CheckBox();
                box.AutoSize = true;
                box.BackColor = color;
                box.Checked = true;
                box.ForeColor = 0.299 * color.R + 0.587 * color.G + 0.114 * color.B > 128 ? Color.Black : Color.White;
                box.Margin = new Padding(1, 1, 3, 1);
                box.Name = "channelBox" + (i + 1);
                box.Padding = new Padding(2, 0, 2, 0);
                box.TabIndex = i;
                box.Tag = i;
                box.Text = (i + 1).ToString();
                box.UseVisualStyleBackColor = false;
                box.CheckedChanged += new EventHandler(this.channelBox_CheckedChanged);
                this.channelBoxes[i] = box;
                this.channelBar.Controls.Add(box);
            }
            //
            // AggregateControl
            //
            this.Controls.Add(this.graph);
            this.Controls.Add(this.channelBar);
            this.Name = "AggregateControl";
            this.Size = new Size(668, 370);
            this.channelBar.ResumeLayout(false);
            this.channelBar.PerformLayout();
            this.ResumeLayout(false);

            UpdateEmphasis();
        }

        #endregion
    }
}
