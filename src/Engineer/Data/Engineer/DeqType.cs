namespace Engineer.Data.Engineer
{
    public enum DeqType
    {
        Low,
        High
    }
}
