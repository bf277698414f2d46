using System.Drawing;
using System.Windows.Forms;

namespace Engineer.EngControls.Base
{
    /// <summary>
    /// A dark-theme check box that paints itself as a push-button toggle: checked is lit in
    /// orange with its text in ForeColor, unchecked is a raised grey face with white text, and
    /// disabled is a flat face with grey text and no border light.
    /// </summary>
    public class ThemedCheckbox : CheckBox
    {
        private static readonly Color FaceOn = Color.FromArgb(255, 160, 0);
        private static readonly Color FaceOnDisabled = Color.FromArgb(130, 95, 40);
        private static readonly Color FaceOff = Color.FromArgb(100, 100, 100);
        private static readonly Color FaceDisabled = Color.FromArgb(55, 55, 55);

        public ThemedCheckbox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.FromArgb(80, 80, 80);
            ForeColor = Color.Black;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            using (var back = new SolidBrush(Parent != null ? Parent.BackColor : BackColor))
            {
                g.FillRectangle(back, r);
            }
            // A small margin keeps neighbouring cells of a grid apart.
            Rectangle face = Rectangle.Inflate(r, -1, -1);
            if (face.Width <= 2 || face.Height <= 2)
            {
                return;
            }

            Color fill;
            Color text;
            if (Checked)
            {
                fill = Enabled ? FaceOn : FaceOnDisabled;
                text = Enabled ? ForeColor : Color.FromArgb(60, 60, 60);
            }
            else
            {
                fill = Enabled ? FaceOff : FaceDisabled;
                text = Enabled ? Color.White : Color.FromArgb(110, 110, 110);
            }
            using (var brush = new SolidBrush(fill))
            {
                g.FillRectangle(brush, face);
            }

            if (Enabled)
            {
                // Raised when off, pressed in when on.
                Color light = Checked ? Color.FromArgb(150, 90, 0) : Color.FromArgb(150, 150, 150);
                Color dark = Checked ? Color.FromArgb(255, 210, 120) : Color.FromArgb(30, 30, 30);
                using (var pl = new Pen(light))
                using (var pd = new Pen(dark))
                {
                    g.DrawLine(pl, face.Left, face.Top, face.Right - 1, face.Top);
                    g.DrawLine(pl, face.Left, face.Top, face.Left, face.Bottom - 1);
                    g.DrawLine(pd, face.Left, face.Bottom - 1, face.Right - 1, face.Bottom - 1);
                    g.DrawLine(pd, face.Right - 1, face.Top, face.Right - 1, face.Bottom - 1);
                }
            }
            else
            {
                using (var pen = new Pen(Color.FromArgb(70, 70, 70)))
                {
                    g.DrawRectangle(pen, face.Left, face.Top, face.Width - 1, face.Height - 1);
                }
            }

            TextRenderer.DrawText(g, Text, Font, face, text,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
