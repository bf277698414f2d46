namespace Engineer.Data.OutputData
{
    /// <summary>
    /// Biquad coefficients of a filter: a* the denominator, b* the numerator.
    /// </summary>
    public struct FilterCoefficientSet
    {
        public float a0, a1, a2, b0, b1, b2;
    }
}
