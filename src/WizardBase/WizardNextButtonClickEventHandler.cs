namespace WizardBase
{
    /// <summary>
    /// Handles the wizard's Next click, raised before the wizard moves on.
    /// </summary>
    public delegate void WizardNextButtonClickEventHandler(WizardControl sender, WizardNextButtonClickEventArgs args);
}
