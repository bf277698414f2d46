using System.Collections;
using System.Windows.Forms.Design;

namespace WizardBase
{
    /// <summary>
    /// Design-time support for a step: it accepts child controls like a panel.
    /// </summary>
    internal class WizardStepDesigner : ParentControlDesigner
    {
        /// <summary>
        /// A step created in the designer starts from its type's defaults.
        /// </summary>
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            WizardStep step = Component as WizardStep;
            if (step != null)
            {
                step.Reset();
            }
        }
    }
}
