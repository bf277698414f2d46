using System.ComponentModel;

namespace Engineer.Tools
{
    /// <summary>
    /// A setting stored as an index into a table of values, as the value controls edit it.
    /// </summary>
    public interface IRangedIndexItem : INotifyPropertyChanged
    {
        float Minimum { get; }
        float Maximum { get; }
        int Decimals { get; }
        string Unit { get; }
        float Value { get; set; }
        int Index { get; set; }
        float[] GetRange();
    }
}
