namespace WizardBase
{
    /// <summary>
    /// Arguments of the Next click; derived from WizardClickEventArgs so one handler can serve Back and Next.
    /// </summary>
    public class WizardNextButtonClickEventArgs : WizardClickEventArgs
    {
    }
}
