using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engineer.Controls;
using Engineer.Data;

namespace Engineer.Forms
{
    /// <summary>
    /// The main window's side panel: the active preset, the project's presets as a tree (renamed
    /// in place) with their commands, and the scheduler of the selected preset.
    /// </summary>
    public class SidePanelControl : UserControl
    {
        internal TreeView tree;
        internal DirtyLabel activePreset;
        private SchedulerView scheduler;
        private TreeNode _root;
        private PresetPool _pool;

        public SidePanelControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the presets of the current pool and follows its changes.
        /// </summary>
        public void Bind()
        {
            if (_pool != null) _pool.ListChanged -= pool_ListChanged;
            _pool = Static.PresetPool;
            _pool.ListChanged += pool_ListChanged;
            Fill();
            activePreset.Bind();
            activePreset.Monitor(Static.Workspace);
        }

        private PresetData Selected
        {
            get { return tree.SelectedNode == null ? null : tree.SelectedNode.Tag as PresetData; }
        }

        private void pool_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (InvokeRequired) BeginInvoke(new MethodInvoker(Fill));
            else Fill();
        }

        private void Fill()
        {
            PresetData selected = Selected;
            tree.BeginUpdate();
            _root.Nodes.Clear();
            foreach (PresetData p in _pool)
            {
                TreeNode node = new TreeNode(p.Name + " (" + p.PresetType + ")") { Tag = p };
                _root.Nodes.Add(node);
                if (p == selected) tree.SelectedNode = node;
            }
            _root.Expand();
            tree.EndUpdate();
            scheduler.Bind(Selected);
        }

        private void tree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            PresetData p = e.Node.Tag as PresetData;
            if (p == null) e.CancelEdit = true;
            else e.Node.Text = p.Name;
        }

        /// <summary>
        /// A new name (at most the unit's 12 characters) goes to the preset and to its label on
        /// the unit.
        /// </summary>
        private void tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            PresetData p = e.Node.Tag as PresetData;
            e.CancelEdit = true;
            if (p != null && e.Label != null && e.Label.Trim().Length > 0)
            {
                string name = e.Label.Trim();
                p.Name = name.Length > 12 ? name.Substring(0, 12) : name;
                Static.PresetPool.ProjectData.GetPresetLabel(p.Index).Value = p.Name;
            }
            BeginInvoke(new MethodInvoker(Fill));
        }

        /// <summary>
        /// Stores a copy of the workspace, of the type chosen, as a new preset.
        /// </summary>
        private void Store(object sender, EventArgs e)
        {
            string name = InputTextForm.ShowDialog("Name of the new preset:");
            PresetType? type = AskType();
            if (type == null) return;
            PresetData p = Static.Workspace.Clone() as PresetData;
            p.Name = name;
            p.PresetType = type.Value;
            AddAndStore(p);
        }

        private void AddAndStore(PresetData p)
        {
            try
            {
                Static.PresetPool.AddAndStore(p);
                Static.PresetPool.ProjectData.GetPresetLabel(p.Index).Value = p.Name;
            }
            catch (Exception ex)
            {
                Static.PresetPool.Remove(p);
                MessageBox.Show(this, ex.Message, "Preset not stored", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Delete(object sender, EventArgs e)
        {
            if (Selected != null)
                Static.PresetPool.RemoveAndStore(Selected);
        }

        /// <summary>
        /// The workspace takes the sections the preset holds; online, the unit loads the same slot.
        /// </summary>
        private void Recall(object sender, EventArgs e)
        {
            PresetData p = Selected;
            if (p == null) return;
            PresetData copy = p.Clone() as PresetData;
            PresetData ws = Static.Workspace;
            switch (p.PresetType)
            {
                case PresetType.Input:
                    ws.Input = copy.Input;
                    break;
                case PresetType.Output:
                    ws.Output = copy.Output;
                    break;
                case PresetType.Routing:
                    ws.RoutingData = copy.RoutingData;
                    break;
                case PresetType.Engineer:
                    ws.EngineerAdvancedData = copy.EngineerAdvancedData;
                    break;
                default:
                    ws = copy;
                    break;
            }
            ws.Name = p.Name;
            Static.Workspace = ws;
            if (Static.Communication.protocolHandler.ComDriver.IsConnected)
                Static.Communication.protocolHandler.SendPresetRecall(p.Index);
            Static.FormsPool.GetForm<Dock.MainForm>(Formnames.MainForm).BindAll();
        }

        private void Export(object sender, EventArgs e)
        {
            if (Selected != null)
                PresetData.SaveToFile(Selected);
        }

        /// <summary>
        /// Reads a preset file and stores it on the unit as Static.Synchronize stores presets:
        /// its data first, then the store command, then the workspace again.
        /// </summary>
        private void Import(object sender, EventArgs e)
        {
            PresetData p = PresetData.FromFile();
            if (p == null) return;
            bool online = Static.Communication.protocolHandler.ComDriver.IsConnected;
            if (online) p.SendData();
            AddAndStore(p);
            if (online) Static.Workspace.SendData();
        }

        private PresetType? AskType()
        {
            using (Form f = new Form { Text = "Preset type", ClientSize = new Size(250, 80), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false, MinimizeBox = false, MaximizeBox = false })
            {
                ComboBox types = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 226 };
                foreach (PresetType t in new[] { PresetType.Complete, PresetType.Input, PresetType.Output, PresetType.Routing, PresetType.Engineer })
                    types.Items.Add(t);
                types.SelectedIndex = 0;
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(82, 45) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(163, 45) };
                f.Controls.AddRange(new Control[] { types, ok, cancel });
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                if (f.ShowDialog(this) != DialogResult.OK) return null;
                return (PresetType)types.SelectedItem;
            }
        }

        private void InitializeComponent()
        {
            tree = new TreeView();
            activePreset = new DirtyLabel();
            scheduler = new SchedulerView();
            FlowLayoutPanel commands = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 58, Padding = new Padding(2) };
            foreach (var c in new[] { Tuple.Create("Store", (EventHandler)Store), Tuple.Create("Recall", (EventHandler)Recall), Tuple.Create("Delete", (EventHandler)Delete), Tuple.Create("Export", (EventHandler)Export), Tuple.Create("Import", (EventHandler)Import) })
            {
                Button b = new Button { Text = c.Item1, Size = new Size(70, 24), ForeColor = Color.Black, BackColor = SystemColors.Control, Margin = new Padding(2) };
                b.Click += c.Item2;
                commands.Controls.Add(b);
            }
            activePreset.Dock = DockStyle.Top;
            activePreset.Height = 24;
            activePreset.TextAlign = ContentAlignment.MiddleLeft;
            activePreset.Font = new Font(Font, FontStyle.Bold);
            tree.Dock = DockStyle.Fill;
            tree.LabelEdit = true;
            tree.HideSelection = false;
            tree.BackColor = Color.FromArgb(60, 60, 60);
            tree.ForeColor = Color.White;
            tree.BeforeLabelEdit += new NodeLabelEditEventHandler(tree_BeforeLabelEdit);
            tree.AfterLabelEdit += new NodeLabelEditEventHandler(tree_AfterLabelEdit);
            tree.AfterSelect += (sender, e) => scheduler.Bind(Selected);
            tree.NodeMouseDoubleClick += (sender, e) => { if (e.Node.Tag is PresetData) Recall(sender, e); };
            _root = new TreeNode("Presets");
            tree.Nodes.Add(_root);
            scheduler.Dock = DockStyle.Bottom;
            Controls.Add(tree);
            Controls.Add(scheduler);
            Controls.Add(commands);
            Controls.Add(activePreset);
            BackColor = Color.FromArgb(40, 40, 40);
            ForeColor = Color.White;
            Name = "SidePanelControl";
            Size = new Size(230, 600);
        }
    }
}
