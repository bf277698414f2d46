using System.ComponentModel;

namespace Engineer.Data
{
    /// <summary>
    /// A value that reports its changes; ComBinding sends the owning container when it changes.
    /// </summary>
    public interface INotifiedDataChange : INotifyPropertyChanged
    {
        void UnHook();
    }
}
