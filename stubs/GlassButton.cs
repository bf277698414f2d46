// Stand-in for Glass.GlassButton, a third-party glass-look button that no package registry
// serves. It is a plain Button that paints its BackColor with a light sheen, an outer border in
// OuterBorderColor and, while the mouse is over it, a glow in GlowColor.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Glass
{
    public class GlassButton : Button
    {
        private Color _glowColor = Color.White;
        private Color _outerBorderColor = Color.White;
        private bool _hover;

        public GlassButton()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [DefaultValue(typeof(Color), "White")]
        public Color GlowColor
        {
            get { return _glowColor; }
            set { _glowColor = value; Invalidate(); }
        }

        [DefaultValue(typeof(Color), "White")]
        public Color OuterBorderColor
        {
            get { return _outerBorderColor; }
            set { _outerBorderColor = value; Invalidate(); }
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
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            Color back = Enabled ? BackColor : Color.FromArgb(BackColor.A, (BackColor.R + 128) / 2, (BackColor.G + 128) / 2, (BackColor.B + 128) / 2);
            using (var b = new SolidBrush(back))
                g.FillRectangle(b, r);
            Rectangle top = new Rectangle(r.X, r.Y, r.Width, Math.Max(1, r.Height / 2));
            using (var sheen = new LinearGradientBrush(top, Color.FromArgb(90, Color.White), Color.FromArgb(20, Color.White), LinearGradientMode.Vertical))
                g.FillRectangle(sheen, top);
            if (_hover && Enabled)
            {
                using (var glow = new Pen(Color.FromArgb(160, _glowColor), 2))
                    g.DrawRectangle(glow, r.X + 2, r.Y + 2, r.Width - 5, r.Height - 5);
            }
            using (var border = new Pen(_outerBorderColor))
                g.DrawRectangle(border, r.X, r.Y, r.Width - 1, r.Height - 1);
            TextRenderer.DrawText(g, Text, Font, r, Enabled ? ForeColor : Color.Gray,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
