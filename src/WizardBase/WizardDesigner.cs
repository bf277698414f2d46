using System.Windows.Forms.Design;

namespace WizardBase
{
    /// <summary>
    /// Design-time support for the wizard; its steps are edited through the WizardSteps collection.
    /// </summary>
    internal class WizardDesigner : ParentControlDesigner
    {
    }
}
