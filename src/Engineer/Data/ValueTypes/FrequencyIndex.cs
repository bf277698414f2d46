/*
 * Frequency index in hertz whose selectable values come from a shared frequency table, while its
 * own minimum and maximum narrow the usable span. Those bounds can be moved at run time with
 * SetMinMax, which pulls the current value back inside them.
 */
using System;
using Engineer.Data.ValueTypes;
using Engineer.Data.Engineer;
using Engineer.Properties;
using System.Windows;

namespace Engineer.Data.ValueTypes
{
    [Serializable()]
    public class FrequencyIndex : ABoundIndex
    {
        private float _min;
        private float _max;
        public FrequencyIndex(string name, float min, float max)
            : base(name)
        {
            _min = min;
            _max = max;
        }
        ///////////////////////////////////////////////////////////////////////
        public void SetMinMax(float min, float max)
        {
            // A bound is clamped against only when it changes: with bounds 2000 to 10000 and Value
            // 2500, SetMinMax(3000, 10000) sets Value to 3000 and skips the maximum block.
            if (_min != min)
            {
                _min = min;
                if (Value < min)
                    Value = min;
            }
            if (_max != max)
            {
                _max = max;
                if (Value > max)
                    Value = max;
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public override float[] GetRange()
        {
            return global::Torvora.Engineer.Constants.FrequencyDomain;
        }
        ///////////////////////////////////////////////////////////////////////
        public override string Unit
        {
            get { return "Hz"; }
        }
        public override float Maximum
        {
            get { return _max; }
        }

        public override float Minimum
        {
            get { return _min; }
        }

        public override void SendData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override int Decimals
        {
            get { return 0; }
        }

        public override object Clone()
        {
            // The copy keeps the bounds as well as the index position.
            FrequencyIndex fi = new FrequencyIndex(_my_name, _min, _max);
            fi._index = _index;
            return fi;
        }
    }
}
