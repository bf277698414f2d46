namespace Communications
{
    public delegate void DataReceivedHandler(byte[] data);

    /// <summary>
    /// A link to the unit that sends packets and reports the bytes it receives.
    /// </summary>
    public interface ICommunicationDriver
    {
        bool IsConnected { get; }
        bool InitializeConnection();
        bool CloseConnection();
        void SendPacket(byte[] data);
        event DataReceivedHandler DataReceived;
    }
}
