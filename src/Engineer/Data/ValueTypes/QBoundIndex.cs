/*
 * Describes a filter-selectivity value whose range, limits and unit depend on
 * Static.UserSettings.filter_selectivity. That setting is read again on every call, so switching
 * it changes them without recreating the object. Static.UserSettings must be assigned, for example
 * by UserSettings.LoadFromFile, before any of these members are used.
 */
using System;
using Torvora.Engineer;


using Engineer.Data.ValueTypes;

namespace Engineer.Data.ValueTypes
{
    [Serializable]
    public class QBoundIndex : ABoundIndex
    {
        public QBoundIndex(string name): base()
        {
            this._my_name = name;
        }
        /// <summary>
        /// Three decimals are used in both selectivity modes.
        /// </summary>
        public override int Decimals { get{return 3;}}

        public override float[] GetRange()
        {
            switch (Static.UserSettings.filter_selectivity)
            {
                case UserSettings.FilterSelectivity.Q:
                    return Constants.qDomain;
                case UserSettings.FilterSelectivity.Bandwidth:
                    return Constants.bandwidthDomain;
            }
            // Reached only for a selectivity value that neither case covers.
            throw new Exception("Filter selectivity enumeration not implemented.");
        }

        /// <summary>
        /// Bandwidth mode takes the limits from the opposite ends of its table: with a three-entry
        /// table, Q mode gives Minimum from entry 0 and Maximum from entry 2, while Bandwidth mode
        /// gives Minimum from entry 2 and Maximum from entry 0.
        /// </summary>
        public override float Minimum
        {
            get {
                switch (Static.UserSettings.filter_selectivity)
                {
                    case UserSettings.FilterSelectivity.Q:
                        return this.GetRange()[0];
                    case UserSettings.FilterSelectivity.Bandwidth:
                        return this.GetRange()[this.GetRange().Length - 1];
                }
                throw new Exception("Filter selectivity enumeration not implemented.");
            }
        }

        public override float Maximum
        {
            get
            {
                switch (Static.UserSettings.filter_selectivity)
                {
                    case UserSettings.FilterSelectivity.Q:
                        return this.GetRange()[this.GetRange().Length - 1];              
                    case UserSettings.FilterSelectivity.Bandwidth:
                        return this.GetRange()[0];
                }
                throw new Exception("Filter selectivity enumeration not implemented.");
            }
        }

        public override string Unit
        {
            get
            {
                switch (Static.UserSettings.filter_selectivity)
                {
                    case UserSettings.FilterSelectivity.Q:
                        return "1/Bandwidth";
                    case UserSettings.FilterSelectivity.Bandwidth:
                        return "Octave";
                }
                throw new Exception("Filter selectivity enumeration not implemented.");
            }
        }

        public override void SendData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #region ICloneable Members

        public override object Clone()
        {
            // The name goes through the constructor, while Index is copied through the property.
            return new QBoundIndex(this._my_name) { Index = this.Index };
        }

        #endregion
    }
}
