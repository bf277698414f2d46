namespace WizardBase
{
    /// <summary>
    /// Handles a wizard navigation click (Back), raised before the wizard moves.
    /// </summary>
    public delegate void WizardClickEventHandler(WizardControl sender, WizardClickEventArgs args);
}
