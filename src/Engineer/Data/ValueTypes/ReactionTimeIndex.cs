/*
 * Bounded index over reaction times in seconds, shown with one decimal. Its range comes from
 * Leveller.DomainReactionTime, whose getter builds a new array on each call: 0.5, then 1 through
 * 7.
 */
using System;

namespace Engineer.Data.ValueTypes {
    [Serializable]
    public class ReactionTimeIndex : ABoundIndex {
        public ReactionTimeIndex(string name)
            : base(name) {
        }

        #region implemented abstract members of ABoundIndex

        public override float[] GetRange() {
            return Data.Engineer.Leveller.DomainReactionTime;
        }

        public override string Unit {
            get {
                return "Sec";
            }
        }
        public override void SendData() { throw new Exception("The method or operation is not implemented."); }

        public override float Minimum {
            get {
                return GetRange()[0];
            }
        }

        /// <summary>
        /// Maximum reads the last entry, 7, and calls GetRange twice, so two arrays are built each
        /// time it is read.
        /// </summary>
        public override float Maximum {
            get {
                return GetRange()[GetRange().Length - 1];
            }
        }

        public override int Decimals {
            get {
                return 1;
            }
        }
        #endregion

        /// <summary>
        /// The copy gets the same name and the same position, set straight through the _index
        /// field.
        /// </summary>
        public override object Clone() {
            return new ReactionTimeIndex(_my_name) { _index = _index };
        }
    }
}
