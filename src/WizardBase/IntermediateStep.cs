using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WizardBase
{
    /// <summary>
    /// An inner page: a 60-pixel header band with the title and subtitle over the binding image;
    /// the page's own controls go below it.
    /// </summary>
    [ToolboxItem(false), Designer(typeof(WizardStepDesigner))]
    public class IntermediateStep : WizardStep
    {
        /// <summary>
        /// Height of the header band.
        /// </summary>
        private const int HeaderHeight = 60;

        private Image bindingImage;
        private string title = string.Empty;
        private string subtitle = string.Empty;
        private Font titleFont = new Font(Control.DefaultFont, FontStyle.Bold);
        private Font subtitleFont = Control.DefaultFont;

        /// <summary>
        /// The header image, stretched over the whole band.
        /// </summary>
        public Image BindingImage
        {
            get { return bindingImage; }
            set { bindingImage = value; Invalidate(); }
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
            PaintHeader(e.Graphics, titleFont ?? Font, subtitleFont ?? Font);
        }

        /// <summary>
        /// Draws the binding image, the title and the subtitle.
        /// </summary>
        protected virtual void PaintHeader(Graphics g, Font tf, Font sf)
        {
            if (bindingImage != null)
            {
                g.DrawImage(bindingImage, new Rectangle(0, 0, Width, HeaderHeight));
            }
            g.DrawLine(SystemPens.ControlDark, 0, HeaderHeight - 1, Width, HeaderHeight - 1);
            TextRenderer.DrawText(g, title, tf, new Point(12, 10), ForeColor);
            int y = 10 + TextRenderer.MeasureText(g, title.Length > 0 ? title : " ", tf).Height + 4;
            TextRenderer.DrawText(g, subtitle, sf, new Point(24, y), ForeColor);
        }
    }
}
