using System.ComponentModel;

namespace Engineer.EngControls.Engineer
{
    /// <summary>
    /// A correction level reported by the unit, with the boost and cut that bound it.
    /// </summary>
    public interface ILevel : INotifyPropertyChanged
    {
        byte Level { get; }
        void SetLevel(object sender, byte value);
        byte MaxBoost { get; }
        byte MaxCut { get; }
    }
}
