/*
 * Bounded index for a delay in milliseconds whose range is PhaseDelay.DelayRange; Minimum and
 * Maximum read that array's first and last entries.
 */
using System;
using Engineer.Data.OutputData;

namespace Engineer.Data.ValueTypes
{
    [Serializable]
    public class DelayIndex : ABoundIndex
    {
        public DelayIndex(string name)
            : base(name)
        {
        }

        #region AIndex Members

        public override float[] GetRange()
        {
            return PhaseDelay.DelayRange;
        }

        public override string Unit
        {
            get { return "ms"; }
        }

        public override void SendData()
        {
            
        }

        /// <summary>
        /// Assumes DelayRange is non-empty and ordered low to high; an empty array makes this throw
        /// an IndexOutOfRangeException.
        /// </summary>
        public override float Minimum
        {
            get { return GetRange()[0]; }
        }

        public override float Maximum
        {
            get { return GetRange()[GetRange().Length - 1]; }
        }

        public override int Decimals
        {
            get { return 5; }
        }

        public override object Clone()
        {
            // Copies only the name and _index.
            return new DelayIndex(_my_name) { _index = _index };
        }

        #endregion    
    }
}
