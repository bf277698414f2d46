namespace Engineer.Data
{
    /// <summary>
    /// The Engineer's own limiters, served as limiter indexes 8, 9 and 10.
    /// </summary>
    public enum EngineerLimiterType
    {
        Low,
        Mid,
        High
    }
}
