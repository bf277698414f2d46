using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engineer.Data;

namespace Engineer.Forms
{
    /// <summary>
    /// The main window's side panel: the project's presets as a tree, renamed in place.
    /// </summary>
    public class SidePanelControl : UserControl
    {
        internal TreeView tree;
        private TreeNode _root;
        private PresetPool _pool;

        public SidePanelControl()
        {
            tree = new TreeView();
            tree.Dock = DockStyle.Fill;
            tree.LabelEdit = true;
            tree.HideSelection = false;
            tree.BackColor = Color.FromArgb(60, 60, 60);
            tree.ForeColor = Color.White;
            tree.BeforeLabelEdit += (sender, e) => e.CancelEdit = !(e.Node.Tag is PresetData);
            tree.AfterLabelEdit += new NodeLabelEditEventHandler(tree_AfterLabelEdit);
            _root = new TreeNode("Presets");
            tree.Nodes.Add(_root);
            Controls.Add(tree);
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
        }

        private void pool_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (InvokeRequired) BeginInvoke(new MethodInvoker(Fill));
            else Fill();
        }

        private void Fill()
        {
            tree.BeginUpdate();
            _root.Nodes.Clear();
            foreach (PresetData p in _pool)
                _root.Nodes.Add(new TreeNode(p.Name) { Tag = p });
            _root.Expand();
            tree.EndUpdate();
        }

        /// <summary>
        /// A new name (at most the unit's 12 characters) goes to the preset and to its label on
        /// the unit.
        /// </summary>
        private void tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            PresetData p = e.Node.Tag as PresetData;
            if (p == null || string.IsNullOrEmpty(e.Label) || e.Label.Trim().Length == 0)
            {
                e.CancelEdit = true;
                return;
            }
            string name = e.Label.Trim();
            if (name.Length > 12) name = name.Substring(0, 12);
            p.Name = name;
            if (p.Index >= 0 && p.Index < 28)
                Static.PresetPool.ProjectData.GetPresetLabel(p.Index).Value = name;
            e.CancelEdit = true;
            e.Node.Text = name;
        }
    }
}
