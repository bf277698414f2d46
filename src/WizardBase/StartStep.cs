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
    public class StartStep : IntermediateStep
    {
        /// <summary>
        /// Width of the side strip; the page's own controls start to the right of it.
        /// </summary>
        private const int SideWidth = 70;

        private Image icon;

        /// <summary>
        /// Drawn at its own size in the top-left corner, over the side image.
        /// </summary>
        public Image Icon
        {
            get { return icon; }
            set { icon = value; Invalidate(); }
        }

        /// <summary>
        /// The binding image goes down the left strip, the icon over it, the texts beside it.
        /// </summary>
        protected override void PaintHeader(Graphics g, Font tf, Font sf)
        {
            if (BindingImage != null)
            {
                g.DrawImage(BindingImage, new Rectangle(0, 0, SideWidth, Height));
            }
            if (icon != null)
            {
                g.DrawImage(icon, new Rectangle(11, 11, icon.Width, icon.Height));
            }
            int x = SideWidth + 12;
            TextRenderer.DrawText(g, Title, tf, new Point(x, 12), ForeColor);
            int y = 12 + TextRenderer.MeasureText(g, Title.Length > 0 ? Title : " ", tf).Height + 2;
            TextRenderer.DrawText(g, Subtitle, sf, new Point(x + 8, y), ForeColor);
        }
    }
}
