/*
 * A gain index whose Minimum is fixed at -12. Clone builds a new instance under the same name and
 * copies the current index into it.
 */
using System;
using Engineer.Data.ValueTypes;

namespace Engineer.Data.BasscreatorData
{
    [Serializable]
    public class BcrGainIndex : GainIndex
    {
        public BcrGainIndex(string name)
            : base(name)
        {
        }
        public override float Minimum { get { return -12.0f; } }

        public override object Clone()
        {
            object n = new BcrGainIndex(_my_name);
            (n as BcrGainIndex)._index = this._index;
            return n;
        }
    }
}
