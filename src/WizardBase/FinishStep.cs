/*
 * Final wizard page that sets its own background colour and image, and applies them again,
 * together with a tiled layout, when Reset is called.
 */
using System.ComponentModel;
using System.Drawing;
using Engineer.EngControls.Wizzard.Properties;

namespace WizardBase
{
    [DefaultEvent("Click"), ToolboxItem(false), Designer(typeof(WizardStepDesigner))]
    public class FinishStep : WizardStep
    {
        public FinishStep()
        {
            BackColor = SystemColors.ControlLightLight;
            BackgroundImage = WizzardResource.left;
        }

        internal override void Reset()
        {
            BackColor = SystemColors.ControlLightLight;
            BackgroundImage = WizzardResource.left;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
        }

        /// <summary>
        /// Matches the constructor's colour, so the designer treats ControlLightLight as the
        /// unchanged default and does not serialize it.
        /// </summary>
        [DefaultValue(typeof(Color), "ControlLightLight")]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        /// <summary>
        /// Hidden from the property grid and excluded from designer serialization.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
    }
}
