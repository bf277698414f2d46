namespace Engineer.Wizzards
{
    /// <summary>
    /// Which way a project goes when it meets a unit: downloaded from it, or uploaded to it.
    /// </summary>
    public enum SyncDirection
    {
        FromHardware,
        ToHardware
    }
}
