using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WizardBase
{
    /// <summary>
    /// The welcome page: a side image down the left, an icon over it, and the title and subtitle
    /// beside it at the top.
    /// </summary>
    [ToolboxItem(false), Designer(typeof(WizardStepDesigner))]
    public class StartStep : WizardStep
    {
        /// <summary>
        /// Width of the side strip; the page's own controls start to the right of it.
        /// </summary>
        private const int SideWidth = 70;

        private Image bindingImage;
        private Image icon;
        private string title = string.Empty;
        private string subtitle = string.Empty;
        private Font titleFont = new Font(Control.DefaultFont, FontStyle.Bold);
        private Font subtitleFont = Control.DefaultFont;

        /// <summary>
        /// The side image, stretched down the left strip.
        /// </summary>
        public Image BindingImage
        {
            get { return bindingImage; }
            set { bindingImage = value; Invalidate(); }
        }

        /// <summary>
        /// Drawn at its own size in the top-left corner, over the side image.
        /// </summary>
        public Image Icon
        {
            get { return icon; }
            set { icon = value; Invalidate(); }
        }

        public string Title
        {
            get { return title; }
            set { title = value ?? string.Empty; Invalidate(); }
        }

        public string Subtitle
        {
            get { return subtitle; }
            set { subtitle = value ?? string.Empty; Invalidate(); }
        }

        public Font TitleFont
        {
            get { return titleFont; }
            set { titleFont = value; Invalidate(); }
        }

        public Font SubtitleFont
        {
            get { return subtitleFont; }
            set { subtitleFont = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (bindingImage != null)
            {
                g.DrawImage(bindingImage, new Rectangle(0, 0, SideWidth, Height));
            }
            if (icon != null)
            {
                g.DrawImage(icon, new Rectangle(11, 11, icon.Width, icon.Height));
            }
            Font tf = titleFont ?? Font;
            Font sf = subtitleFont ?? Font;
            int x = SideWidth + 12;
            TextRenderer.DrawText(g, title, tf, new Point(x, 12), ForeColor);
            int y = 12 + TextRenderer.MeasureText(g, title.Length > 0 ? title : " ", tf).Height + 2;
            TextRenderer.DrawText(g, subtitle, sf, new Point(x + 8, y), ForeColor);
        }
    }
}
