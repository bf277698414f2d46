using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engineer.Data;
using Engineer.EngControls.UserControls;
using Engineer.UIComponents.Base;

namespace Engineer.Routing
{
    /// <summary>
    /// Base of the routing grids: one cell per cross-point of the routing matrix, outputs as 8
    /// columns and console signals as rows (the inputs, then Engineer L/R and Bass Creator L/R).
    /// A routed cell is lit and shows its gain. Left click toggles Routed, the mouse wheel steps
    /// the gain, a right click opens the gain editor.
    /// </summary>
    public abstract class VisualMatrix : SecureControl
    {
        private const int Columns = 8;
        /// <summary>Pitch of the input name boxes on the routing page.</summary>
        private const int InputPitch = 42;

        private static readonly Color LitColor = Color.FromArgb(0, 150, 0);
        private static readonly Color DarkColor = Color.FromArgb(60, 60, 60);

        private readonly int inputs;
        private readonly int rows;
        private readonly Size preferred;
        private readonly PropertyChangedEventHandler changed;
        private readonly List<INotifyPropertyChanged> hooked = new List<INotifyPropertyChanged>();
        private readonly GainNode[] nodes;
        private Point hot = new Point(-1, -1);
        private IContainer components;
        private ToolTip tip;

        /// <param name="inputs">Number of input rows; four rows (Engineer L/R, Bass Creator L/R) follow them.</param>
        /// <param name="height">Height of the control, border included.</param>
        protected VisualMatrix(int inputs, int height)
        {
            this.inputs = inputs;
            rows = inputs + 4;
            preferred = new Size(330, height);
            nodes = new GainNode[rows * Columns];
            changed = (sender, e) => DataChanged();
            InitializeComponent();
        }

        /// <summary>The node of one cross-point in the current workspace.</summary>
        protected abstract GainNode GetNode(int output, int row);

        /// <summary>
        /// Ties the cells to the current workspace's nodes; called again after every project load
        /// or download, it lets go of the previous nodes. It also takes the current access level,
        /// which a grid made after the login (the floating routing page) has not seen change.
        /// </summary>
        public void Bind()
        {
            SecurityUpdate();
            foreach (var item in hooked)
                item.PropertyChanged -= changed;
            hooked.Clear();
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < Columns; col++)
                {
                    GainNode node = GetNode(col, row);
                    nodes[row * Columns + col] = node;
                    hooked.Add(node.Routed);
                    hooked.Add(node.Gain);
                }
            }
            foreach (var item in hooked)
                item.PropertyChanged += changed;
            DataChanged();
        }

        private void InitializeComponent()
        {
            components = new Container();
            tip = new ToolTip(components);
            tip.ShowAlways = true;
            SuspendLayout();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.FromArgb(40, 40, 40);
            ForeColor = Color.White;
            Font = new Font("Microsoft Sans Serif", 7.5F);
            Name = "VisualMatrix";
            Size = preferred;
            ResumeLayout(false);
        }

        /// <summary>Fixed size, so AutoSize keeps the designer's size.</summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return preferred;
        }

        /// <summary>Row names for the tooltip: Input n, then Engineer L/R and Bass Creator L/R.</summary>
        private string RowName(int row)
        {
            if (row < inputs)
                return "Input " + (row + 1);
            string[] extra = { "Engineer L", "Engineer R", "Bass Creator L", "Bass Creator R" };
            return extra[row - inputs];
        }

        /// <summary>
        /// Input rows follow the 42 px pitch of the name boxes; the last four rows share the rest,
        /// two beside the Engineer button and two beside the Bass Creator button.
        /// </summary>
        private int RowTop(int row)
        {
            if (row <= inputs)
                return row * InputPitch;
            int rest = ClientSize.Height - inputs * InputPitch;
            return inputs * InputPitch + (row - inputs) * rest / 4;
        }

        private Rectangle CellBounds(int col, int row)
        {
            int left = col * ClientSize.Width / Columns, right = (col + 1) * ClientSize.Width / Columns;
            return Rectangle.FromLTRB(left, RowTop(row), right, RowTop(row + 1));
        }

        /// <summary>The cell (column, row) under a client point, or (-1, -1).</summary>
        private Point HitTest(Point p)
        {
            if (p.X < 0 || p.X >= ClientSize.Width || p.Y < 0)
                return new Point(-1, -1);
            for (int row = 0; row < rows; row++)
                if (p.Y < RowTop(row + 1))
                    return new Point(p.X * Columns / ClientSize.Width, row);
            return new Point(-1, -1);
        }

        private GainNode NodeAt(Point cell)
        {
            return cell.X < 0 ? null : nodes[cell.Y * Columns + cell.X];
        }

        /// <summary>Repaints after a data change; the change may come from the serial reader thread.</summary>
        private void DataChanged()
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(DataChanged));
                return;
            }
            UpdateTip();
            Invalidate();
        }

        private void UpdateTip()
        {
            GainNode node = NodeAt(hot);
            tip.SetToolTip(this, node == null ? null : string.Format("{0} \u2192 Output {1}: {2}, {3}",
                RowName(hot.Y), hot.X + 1, node.Routed.Value ? "on" : "off", node.Gain));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (var line = new Pen(Color.FromArgb(100, 100, 100)))
            {
                for (int row = 0; row < rows; row++)
                {
                    for (int col = 0; col < Columns; col++)
                    {
                        GainNode node = nodes[row * Columns + col];
                        if (node == null)
                            continue;
                        Rectangle r = CellBounds(col, row);
                        r.Inflate(-2, -2);
                        bool on = node.Routed.Value;
                        Color fill = on ? LitColor : DarkColor;
                        if (!Enabled)
                            fill = ControlPaint.Dark(fill, 0.3f);
                        using (var brush = new SolidBrush(fill))
                            e.Graphics.FillRectangle(brush, r);
                        bool isHot = hot.X == col && hot.Y == row && Enabled;
                        // An unrouted cell shows its gain only under the mouse, as wheel feedback.
                        if (on || isHot)
                        {
                            Color text = on ? (Enabled ? Color.White : Color.Silver) : Color.Gray;
                            using (var brush = new SolidBrush(text))
                                e.Graphics.DrawString(node.Gain.Value.ToString("F1") + "\ndB", Font, brush, r, format);
                        }
                        if (isHot)
                            e.Graphics.DrawRectangle(Pens.White, r.X, r.Y, r.Width - 1, r.Height - 1);
                    }
                }
                // Separators above the Engineer and the Bass Creator rows.
                e.Graphics.DrawLine(line, 0, RowTop(inputs), ClientSize.Width, RowTop(inputs));
                e.Graphics.DrawLine(line, 0, RowTop(inputs + 2), ClientSize.Width, RowTop(inputs + 2));
            }
        }

        /// <summary>
        /// Mono gives the wheel to the focused control, so the grid takes the focus under the
        /// mouse while its window has the focus, unless the user is typing in a text box.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Control active = FindForm();
            if (active == null || !active.ContainsFocus)
                return;
            while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null)
                active = ((ContainerControl)active).ActiveControl;
            if (!(active is TextBoxBase))
                Focus();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            GainNode node = NodeAt(HitTest(e.Location));
            if (node == null)
                return;
            if (e.Button == MouseButtons.Left)
            {
                node.Routed.Value = !node.Routed.Value;
            }
            else if (e.Button == MouseButtons.Right)
            {
                using (var popup = new UpDownPopup(node.Gain) { StartPosition = FormStartPosition.Manual, TopMost = true })
                    popup.ShowDialog();
            }
        }

        /// <summary>One wheel notch steps the gain of the cell under the mouse by one index (0.5 dB).</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            GainNode node = NodeAt(HitTest(e.Location));
            if (node != null && e.Delta != 0)
            {
                node.Gain.Index += Math.Sign(e.Delta);
                var handled = e as HandledMouseEventArgs;
                if (handled != null)
                    handled.Handled = true;
            }
            base.OnMouseWheel(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point cell = HitTest(e.Location);
            if (cell != hot)
            {
                hot = cell;
                UpdateTip();
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = new Point(-1, -1);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var item in hooked)
                    item.PropertyChanged -= changed;
                hooked.Clear();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
