namespace Engineer
{
    /// <summary>
    /// The kind of an input board of the unit.
    /// </summary>
    public enum InputBoardType
    {
        Line,
        Mic,
        AES
    }
}
