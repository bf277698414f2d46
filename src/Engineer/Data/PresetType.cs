namespace Engineer.Data
{
    /// <summary>
    /// What a preset holds; 0 to 4 are the values the device stores.
    /// </summary>
    public enum PresetType
    {
        Complete = 0,
        Output = 1,
        Input = 2,
        Routing = 3,
        Engineer = 4,
        Undefined = 99,
        Workspace = 100
    }
}
