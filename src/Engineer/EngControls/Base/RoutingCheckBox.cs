using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engineer.Data;

namespace Engineer.EngControls.Base
{
    /// <summary>
    /// An 80x80 image toggle on the routing page that routes a pair of input nodes to an effect
    /// (Engineer or Bass Creator). Checked means every bound node is routed; a click routes or
    /// unroutes them all, and a change of the nodes' Routed flags updates Checked.
    /// </summary>
    /// <remarks>
    /// Images: img_on / img_off by Checked. The "_plus" variant means mixed: only some of the
    /// nodes are routed (Checked is then false, so img_off_plus shows). The "_min" variant is the
    /// hover highlight of the current state (img_on_min / img_off_min). img_on_plus is set by the
    /// subclasses but never shown, as a mixed box is never checked.
    /// </remarks>
    public class RoutingCheckBox : CheckBox
    {
        protected Image img_off, img_off_min, img_off_plus, img_on, img_on_plus, img_on_min;

        private GainNode[] _nodes = new GainNode[0];
        private bool _mixed;
        private bool _hover;
        // True while this box writes to the nodes or takes their state, so neither echoes back.
        private bool _updating;

        public RoutingCheckBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Size = new Size(80, 80);
        }

        /// <summary>
        /// Ties the box to the Routed flags of the workspace's input nodes with these indices,
        /// dropping the nodes bound before (the workspace is replaced on a project load).
        /// </summary>
        public void Bind(int[] nodeIndices)
        {
            foreach (GainNode node in _nodes)
                node.Routed.PropertyChanged -= NodeChanged;
            _nodes = new GainNode[nodeIndices.Length];
            for (int i = 0; i < nodeIndices.Length; i++)
            {
                _nodes[i] = global::Engineer.Static.Workspace.Input.GetInputNodeByIndex(nodeIndices[i]);
                _nodes[i].Routed.PropertyChanged += NodeChanged;
            }
            TakeState();
        }

        private void NodeChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(TakeState));
            else if (!_updating)
                TakeState();
        }

        /// <summary>Sets Checked (raising CheckedChanged) and the mixed look from the nodes.</summary>
        private void TakeState()
        {
            if (IsDisposed)
                return;
            int routed = 0;
            foreach (GainNode node in _nodes)
                if (node.Routed.Value)
                    routed++;
            _mixed = routed > 0 && routed < _nodes.Length;
            _updating = true;
            Checked = _nodes.Length > 0 && routed == _nodes.Length;
            _updating = false;
            Invalidate();
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // A change made here (click or code) goes to every node.
            if (!_updating && _nodes.Length > 0)
            {
                _updating = true;
                foreach (GainNode node in _nodes)
                    node.Routed.Value = Checked;
                _updating = false;
                _mixed = false;
            }
            Invalidate();
            base.OnCheckedChanged(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image img = Checked ? (_hover ? img_on_min : img_on)
                : _mixed ? img_off_plus : (_hover ? img_off_min : img_off);
            if (img != null)
                e.Graphics.DrawImage(img, ClientRectangle);
            else
                e.Graphics.Clear(Checked ? Color.Green : Color.FromArgb(40, 40, 40));
            if (!string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                foreach (GainNode node in _nodes)
                    node.Routed.PropertyChanged -= NodeChanged;
            base.Dispose(disposing);
        }
    }
}
