using System;
using Engineer.Data.General;

namespace Engineer.Data.ValueTypes
{
    /// <summary>
    /// Limiter release rate, stored as an index into Limiter.ReleaseRange and shown in milliseconds
    /// with no decimals.
    /// </summary>
    [Serializable]
    public class LimiterReleaseRateIndex : ABoundIndex
    {
        public LimiterReleaseRateIndex(string name) : base(name)
        {
        }
        #region ABoundIndex members

        /// <summary>
        /// Gets the available range for this value
        /// </summary>
        /// <returns>An array containing all values</returns>
        public override float[] GetRange()
        {
            return Limiter.ReleaseRange;
        }

        /// <summary>
        /// Gets the Unit of this value.
        /// </summary>
        /// <value>A string containing the unit, or NULL</value>
        public override string Unit
        {
            get { return "ms"; }
        }

        /// <summary>
        /// Sends the data to the Engineer, if present
        /// </summary>
        /// <exception cref="System.Exception">Not implemented</exception>
        public override void SendData()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Minimum and maximum are the first and last entries of the range, which assumes the range
        /// is in ascending order and not empty.
        /// </summary>
        public override float Minimum
        {
            get { return GetRange()[0]; }
        }

        public override float Maximum
        {
            get
            { return GetRange()[GetRange().Length - 1]; }
        }
        #endregion

        public override int Decimals
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The copy keeps the name and the selected index.
        /// </summary>
        public override object Clone()
        {
            object n = new LimiterReleaseRateIndex(_my_name);
            (n as LimiterReleaseRateIndex)._index = this._index;
            return n;
        }
    }
}
