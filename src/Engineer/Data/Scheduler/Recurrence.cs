namespace Engineer.Data.Scheduler
{
    /// <summary>
    /// How a scheduler event repeats; sent in the low two bits of its preset byte.
    /// </summary>
    public enum Recurrence
    {
        Disabled = 0,
        Once = 1,
        Daily = 2,
        Weekly = 3
    }
}
