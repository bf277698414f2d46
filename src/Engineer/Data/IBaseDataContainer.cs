using System;

namespace Engineer.Data
{
    /// <summary>
    /// A piece of project data that can be sent to the device, unhooked from its listeners,
    /// enslaved to a linked channel and pasted over from another container of its kind.
    /// </summary>
    public interface IBaseDataContainer : ICloneable
    {
        bool IsSlave { get; set; }
        void UnHook();
        void SendData();
        void Paste(IBaseDataContainer source);
    }
}
