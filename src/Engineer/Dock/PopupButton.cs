using System.Drawing;
using System.Windows.Forms;

namespace Engineer.Dock
{
    /// <summary>
    /// A small "pop out" icon button (a window with an arrow leaving it) drawn in ForeColor; it
    /// may have a transparent back colour. Its Click opens the page in a floating window.
    /// </summary>
    public class PopupButton : Control
    {
        public PopupButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            ForeColor = Color.White;
            Cursor = Cursors.Hand;
            Size = new Size(20, 20);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The icon is laid out on a 20x20 grid and scaled to the control's size.
            e.Graphics.ScaleTransform(Width / 20f, Height / 20f);
            using (Pen pen = new Pen(ForeColor, 1.5f))
            {
                e.Graphics.DrawRectangle(pen, 3, 7, 10, 10);
                e.Graphics.DrawLine(pen, 8, 12, 17, 3);
                e.Graphics.DrawLine(pen, 11, 3, 17, 3);
                e.Graphics.DrawLine(pen, 17, 3, 17, 9);
            }
            base.OnPaint(e);
        }
    }
}
