/*
 * Bounded index for a gain in dB, shown with one decimal. It starts at Constants.nullDbGain, and
 * its limits are read from the range array that subclasses can override. Clone keeps the runtime
 * type, so it copies derived kinds too.
 */
using System;

using Torvora.Engineer;
using Engineer.Data;
using Engineer.Data.General;

namespace Engineer.Data.ValueTypes
{
    [Serializable]
    public class GainIndex : ABoundIndex
    {
        
       public GainIndex(string property_name) : base(property_name)
        {
            this._index = Constants.nullDbGain;
        }
        public override float[] GetRange()
        {
            return Constants.gainDomain;
        }
        /// <summary>
        /// Overridden with no action, so SendData on a gain index sends nothing.
        /// </summary>
        public override void SendData()
        {
        }
        public override string Unit { get { return "dB"; } }
        /// <summary>
        /// Minimum and Maximum take the first and last range entries. For {a, …, z} they give a and
        /// z, which assumes an ascending, non-empty array.
        /// </summary>
        public override float Minimum
        {
            get
            {
                return GetRange()[0];
            }
        }
        public override float Maximum { get{ return GetRange()[(GetRange().Length)-1]; } }
        public override int Decimals { get { return 1; } }
        
        public override object Clone()
        {
            
            // The copy is of the same kind and carries only the name and the current index.
            object retval = Activator.CreateInstance(GetType(), _my_name);
            ((GainIndex)retval)._index = this._index;
            return retval;
        }
        public  void BindToComdriver()
        {
            ComBinding.BindToComdriver(this as IBaseDataContainer);
        }
    }
}
