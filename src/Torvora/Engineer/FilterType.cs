namespace Torvora.Engineer
{
    /// <summary>
    /// Filter kinds; the device gets (int)type - 100 for the EQ kinds, the crossover families go
    /// as order codes.
    /// </summary>
    public enum FilterType
    {
        Bypass = 0,
        None = 1,
        Bell = 102,
        BandPass = 103,
        BandReject = 104,
        HighShelf = 105,
        LowShelf = 106,
        AllPass = 107,
        Bessel = 200,
        Butterworth = 201,
        LinkwitzRiley = 202
    }
}
