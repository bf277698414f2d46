namespace Engineer
{
    /// <summary>
    /// The unit's model: 8 inputs and 8 outputs, or 4 inputs and 8 outputs.
    /// </summary>
    public enum DeviceType
    {
        Engi818,
        Engi418
    }
}
