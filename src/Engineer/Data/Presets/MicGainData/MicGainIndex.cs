/*
 * Mic preamp gain index shown in whole dB, with Constants.MicPreampGainDomain as its range.
 * Minimum and Maximum are that array's first and last entries, so they are the extremes only when
 * the array runs in ascending order. SendData sends nothing, and Clone copies only _index.
 */
using System;
using Engineer.Data.ValueTypes;
using Torvora.Engineer;

namespace Engineer.Data.Presets.MicGainData {
    [Serializable]
    public class MicGainIndex : ABoundIndex {
        public override int Decimals {
            get {
                return 0;
            }
        }

        public override float[] GetRange() {
            return Constants.MicPreampGainDomain;
        }

        public override float Minimum {
            get {
                return GetRange()[0];
            }
        }

        public override float Maximum {
            get {
                return GetRange()[GetRange().Length - 1];
            }
        }

        public override string Unit {
            get {
                return "dB";
            }
        }

        public override void SendData() {
        }
        public override object Clone() {
            return new MicGainIndex() { _index = _index};
        }
    }
}
