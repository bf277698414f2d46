namespace Engineer.Communications
{
    /// <summary>
    /// Holds the program's one link to the unit.
    /// </summary>
    public class CommunicationsPool
    {
        public readonly ProtocolHandler protocolHandler = new ProtocolHandler();
    }
}
