/*
 * ChannelUi shows one output channel: its EQ and cross-over curves on two tabs, its output
 * settings, and a summed view. Bind must run after BoundChannel is set. It turns the zero-based
 * channel into the one-based index used by Static.AudioPaths, the EqContainers and most workspace
 * lookups. Copy and Save snapshot the channel through CopySettings into an OutputPaste. Paste and
 * Load both send such a snapshot to pasteSettings, which writes each part back to the workspace
 * one at a time. The paste button follows the shared clipboard through its ContentChanged event.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Engineer.Data;
using Engineer.Controller;
using Engineer.Data.General;
using Engineer.Data.OutputData;
using Torvora.Eq;
using Torvora.Engineer;

namespace Engineer.Forms {
    /// <summary>
    /// User control for the output eq
    /// </summary>
    public partial class ChannelUi : Engineer.UIComponents.Base.SecureControl 
    {
        #region Fields

        private EqContainer eq_settings;
        private EqContainer crossover;
        /// <summary>
        /// Static, so every ChannelUi shares it; it holds the tab index from whichever instance
        /// changed tab last.
        /// </summary>
        public static int selectedEQorXover;
        /// <summary>
        /// Null until Bind runs, which is why the VisibleChanged handler checks it before
        /// reconstructing.
        /// </summary>
        private AudioPath path;
        private int _channel;
        private ToolTip toolTip;
        #endregion

        /// <summary>
        ///The output channel to bind all controls contained to, indexed from 1
        /// </summary>
        [System.ComponentModel.Description("The output channel to bind all controls contained to, indexed from 1")]
        public int BoundChannel { get { return _channel; } set { _channel = value; } }

        #region Constructor
        public ChannelUi() {
            toolTip = new ToolTip();

            InitializeComponent();
            toolTip.InitialDelay = 1000;
            toolTip.SetToolTip(btnStore, "Store output settings to disk");
            toolTip.SetToolTip(btnRead, "Load output settings from disk");
            toolTip.SetToolTip(btnCopy, "Copy output settings to clipboard");
            toolTip.SetToolTip(btnPaste, "Paste output settings from clipboard");
            // The two EqContainers are built in code and added to the EQ and Cross-over tab pages,
            // so they exist before Bind calls their own Bind.
            this.crossover = new EqContainer(EqContainer.InOutPut.CrossOver);
            this.crossover.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.crossover.BackColor = System.Drawing.SystemColors.Control;
            this.crossover.Dock = System.Windows.Forms.DockStyle.Fill;
            this.crossover.DrawColor = System.Drawing.Color.Black;
            this.crossover.EqParamsVisible = true;
            this.crossover.Location = new System.Drawing.Point(3, 3);
            this.crossover.MinimumSize = new System.Drawing.Size(100, 100);
            this.crossover.Name = "crossover";
            this.crossover.SecurityLevel = ((byte)(0));
            this.crossover.Size = new System.Drawing.Size(487, 424);
            this.crossover.TabIndex = 1;
            this.Xover.Controls.Add(crossover);

            this.eq_settings = new EqContainer(EqContainer.InOutPut.Output);
            this.eq_settings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.eq_settings.BackColor = System.Drawing.SystemColors.Control;
            this.eq_settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eq_settings.DrawColor = System.Drawing.Color.Black;
            this.eq_settings.EqParamsVisible = true;
            this.eq_settings.Location = new System.Drawing.Point(3, 3);
            this.eq_settings.MinimumSize = new System.Drawing.Size(100, 100);
            this.eq_settings.Name = "eq_settings";
            this.eq_settings.SecurityLevel = ((byte)(0));
            this.eq_settings.Size = new System.Drawing.Size(487, 424);
            this.eq_settings.TabIndex = 1;
            this.EQ.Controls.Add(eq_settings);

            this.VisibleChanged += (sender, e) =>
            {
                // The curves don't update properly if layout controls change
                // while this control is not visible, so redraw now.
                if (this.Visible && path != null) path.Reconstruct();
            };

            // UpdatePasteButton marshals itself onto the UI thread, so this event may be raised
            // from any thread.
            Static.Clipboard.ContentChanged += (sender, e) => UpdatePasteButton();
            
            // Sets the initial enabled state from whatever the clipboard holds when the control is
            // built.
            UpdatePasteButton();
        }

        #endregion Constructor

        #region Data binding

        /// <summary>
        /// Binds channel data to controls
        /// </summary>
        public void Bind()
        {
            // Example: BoundChannel 0 gives channel 1 for the audio path, both EqContainers and
            // the output settings.
            int channel = _channel + 1;

            path = Static.AudioPaths[channel];

            SetButtons();

            eq_settings.Bind(EqContainer.InOutPut.Output, channel);
            crossover.Bind(EqContainer.InOutPut.CrossOver, channel);

            outputSettings1.Bind(channel);

            // Removing before adding keeps repeated Bind calls from attaching the handler more
            // than once; removing a handler that was never attached does nothing.
            path.PathChanged -= new EventHandler(path_PathChanged);
            path.PathChanged += new EventHandler(path_PathChanged);

            BindAggregate();

            // The colour table is indexed with the zero-based value, so BoundChannel 0 takes the
            // first colour.
            eq_settings.DrawColor = Constants.AGGREGATE_COLORS[_channel];
            crossover.DrawColor = Constants.AGGREGATE_COLORS[_channel];
        }

        /// <summary>
        /// Binds Aggregate data to the aggregate control
        /// </summary>
        private void BindAggregate()
        {
            // The aggregate control gets the zero-based BoundChannel, not the one-based channel
            // used above.
            aggregate.ChannelNr = BoundChannel;
            aggregate.Bind(BoundChannel);
            aggregate.Refresh();
        }

        #endregion Data binding
		
		#region Eventhandlers

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // The snapshot holds clones, so later edits to the channel do not change what sits on
            // the clipboard.
            OutputPaste outputPaste = CopySettings(_channel + 1);

            Static.Clipboard.Set(this, outputPaste);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            OutputPaste outputPaste = CopySettings(_channel + 1);

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.AddExtension = true;
            dialog.CheckPathExists = true;
            dialog.OverwritePrompt = true;
            dialog.DefaultExt = ".eos";
            // The suggested file name comes from the output's label, looked up with the zero-based
            // channel.
            dialog.FileName = Static.PresetPool.ProjectData.GetOutputLabel(_channel).NameString.Value;
            dialog.Title = "Save output settings";
            dialog.Filter = "engineer output setting files (*.eos)|*.eos|All files (*.*)|*.*";

            DialogResult result = dialog.ShowDialog();

            // Only Cancel returns here; any other result goes on to open the chosen file.
            if (result == DialogResult.Cancel) return;

            Stream fileStream = dialog.OpenFile();

            BinaryFormatter bFormatter = new BinaryFormatter();
            try
            {
                // If serialization throws, the user sees a message; the finally block closes the
                // stream in both cases.
                bFormatter.Serialize(fileStream, outputPaste);
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to save the outputsettings to file. Please make sure you have write permissions to the selected file.");
            }
            finally
            {
                fileStream.Close();
                fileStream.Dispose();
            }
        }

        /// <summary>
        /// Takes the channel's eight EQ filters, two cross-over filters, gain node, limiter and
        /// phase delay, cloning each. The arrays from OutputEq and GetCrossOvers must hold at least
        /// eight and two entries. The phase delay is looked up with the zero-based field _channel,
        /// while the others use the one-based parameter. Callers pass _channel + 1, so both refer
        /// to the same output.
        /// </summary>
        private OutputPaste CopySettings(int channel)
        {
            OutputPaste outputPaste = new OutputPaste(channel);

            Filter[] eqs = Static.Workspace.Output.OutputFilters.OutputEq(channel);
            for (int i = 0; i < 8; i++) outputPaste.eq[i] = eqs[i].Clone() as Filter;

            CrossOverFilter[] xovers = Static.Workspace.Output.CrossOverFilters.GetCrossOvers(channel);
            for (int i = 0; i < 2; i++) outputPaste.xover[i] = xovers[i].Clone() as CrossOverFilter;

            outputPaste.gainNode = Static.Workspace.Output.GetOutputNodeByChannel(channel).Clone() as GainNode;
            outputPaste.limiter = Static.Workspace.Output.GetOutputLimiter(channel).Clone() as Limiter;
            outputPaste.phaseDelay = Static.Workspace.Output.GetPhaseDelay(_channel).Clone() as PhaseDelay;

            return outputPaste;
        }
        
        private void btnPaste_Click(object sender, EventArgs e)
        {
            Static.Communication.protocolHandler.VisualsEnabled = false;
 
            int channel = _channel + 1;

            // The as cast gives null when the clipboard holds anything other than an OutputPaste,
            // and pasteSettings then does nothing.
            OutputPaste outputPaste = Static.Clipboard.Content as OutputPaste;

            pasteSettings(channel, outputPaste);
        }
        #endregion EventHandlers

        private void btnRead_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = ".eos";
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            dialog.Title = "Load ouput settings";
            dialog.Filter = "engineer output setting files (*.eos)|*.eos|All files (*.*)|*.*";

            dialog.ShowDialog();

            // A cancelled dialog leaves FileName empty, so nothing is loaded.
            if (dialog.FileName == String.Empty) return;

            try
            {
                using (Stream fileStream = new FileStream(dialog.FileName, System.IO.FileMode.Open))
                {
                    BinaryFormatter bFormatter = new BinaryFormatter();
                    // BinaryFormatter asks this binder to resolve the type names found in the
                    // stream.
                    bFormatter.Binder = new Tools.DataFileBinder();
                    // A file holding some other type yields null, which pasteSettings ignores. A
                    // stream that cannot be read throws, and the catch below reports it.
                    OutputPaste outputPaste = bFormatter.Deserialize(fileStream) as OutputPaste;

                    fileStream.Close();

                    pasteSettings(_channel + 1, outputPaste);
                }
            }
            catch
            {
                MessageBox.Show(this, "Error loading Output Settings file\nFile does not contain usable data", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applies the snapshot in a fixed order: eight EQ filters, two cross-overs, limiter, gain
        /// node, then phase delay. After each part, the communication driver is flushed and the
        /// thread sleeps 60 ms. A full paste therefore blocks the calling thread, here the UI
        /// thread, for at least 12 × 60 = 720 ms. A null snapshot changes nothing.
        /// </summary>
        private void pasteSettings(int channel, OutputPaste outputPaste)
        {
            if (outputPaste != null)
            {
                // Layout is suspended and visuals disabled for the whole paste; the finally block
                // restores both even if a Paste call throws.
                SuspendLayout();
                Static.Communication.protocolHandler.VisualsEnabled = false;
                // The visuals and the layout come back whatever the paste meets.
                try
                {
                    for (int i = 0; i < 8; i++)
                    {
                        Static.Workspace.Output.OutputFilters.OutputEq(channel)[i].Paste(outputPaste.eq[i]);
                        Static.Communication.protocolHandler.ComDriver.Flush();
                        Thread.Sleep(60);
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        Static.Workspace.Output.CrossOverFilters.GetCrossOvers(channel)[i].Paste(outputPaste.xover[i]);
                        Static.Communication.protocolHandler.ComDriver.Flush();
                        Thread.Sleep(60);
                    }
                    Static.Workspace.Output.GetOutputLimiter(channel).Paste(outputPaste.limiter);
                    Static.Communication.protocolHandler.ComDriver.Flush();
                    Thread.Sleep(60);

                    Static.Workspace.Output.GetOutputNodeByChannel(channel).Paste(outputPaste.gainNode);
                    Static.Communication.protocolHandler.ComDriver.Flush();
                    Thread.Sleep(60);

                    // channel - 1 gives the same zero-based index that CopySettings used for the
                    // phase delay.
                    Static.Workspace.Output.GetPhaseDelay(channel - 1).Paste(outputPaste.phaseDelay);
                    Static.Communication.protocolHandler.ComDriver.Flush();
                    Thread.Sleep(60);
                }
                finally
                {
                    Static.Communication.protocolHandler.VisualsEnabled = true;

                    ResumeLayout();
                }
            }
        }

        private void UpdatePasteButton()
        {
            // BeginInvoke queues the call on the UI thread without waiting, then this call
            // returns.
            if (InvokeRequired) { BeginInvoke((MethodInvoker)UpdatePasteButton); return; }
            btnPaste.Enabled = (Static.Clipboard.Content as OutputPaste) != null;
        }

        private void path_PathChanged(object sender, EventArgs e)
        {
    
            SetButtons();
        }

        private void SetButtons()
        {

        }

        protected override void SecurityUpdate()
        {
            base.SecurityUpdate();
        }

        /// <summary>
        /// Index 0 is the EQ page and 1 the Cross-over page, following the order in which the pages
        /// were added to tabEqXover.
        /// </summary>
        private void ChangeTab(object sender, EventArgs e)
        {
            // Save tab status while pre settings are loaded
            selectedEQorXover = tabEqXover.SelectedIndex;
        }
    }
}
