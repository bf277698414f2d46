using System.ComponentModel;
using System.Windows.Forms;

namespace WizardBase
{
    /// <summary>
    /// One page of a WizardControl. The wizard docks it to fill the space above its button bar.
    /// </summary>
    [Designer(typeof(WizardStepDesigner)), ToolboxItem(false)]
    public class WizardStep : Panel
    {
        public WizardStep()
        {
            Dock = DockStyle.Fill;
            BackgroundImageLayout = ImageLayout.Stretch;
            ResizeRedraw = true;
        }

        /// <summary>
        /// Restores the defaults a new step of this type starts with.
        /// </summary>
        internal virtual void Reset()
        {
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>
        /// The step's name, as shown for the current step in the property grid.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? GetType().Name : Name;
        }
    }
}
