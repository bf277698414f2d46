/*
 * Bounded index over the shared Constants.sDomain array, shown with two decimals and no unit.
 * Minimum and Maximum are the array's first and last entries. These are its true bounds only if
 * the array is in ascending order.
 */
using System;

using Torvora.Engineer;

namespace Engineer.Data.ValueTypes {
    [Serializable]
    public class SBoundIndex : ABoundIndex {
        /// <summary>
        /// The name is stored into _my_name here, not handed to a base constructor.
        /// </summary>
        public SBoundIndex(string name) {
            _my_name = name;
        }

        #region implemented abstract members of ABoundIndex

        public override int Decimals {
            get {
                return 2;
            }
        }
        public override float[] GetRange() {
            return Constants.sDomain;
        }
        public override float Minimum {
            get {
                return this.GetRange()[0];
            }
        }
        public override float Maximum {
            get {
                return this.GetRange()[GetRange().Length - 1];
            }
        }
        public override string Unit {
            get {
                return "";
            }
        }
        public override void SendData() { throw new Exception("The method or operation is not implemented."); }

        /// <summary>
        /// Unlike ReactionTimeIndex, the copy's position is set through the Index property, not the
        /// raw field.
        /// </summary>
        public override  object Clone()
        {
            return new SBoundIndex(_my_name) {Index = this.Index};
        }
        #endregion
    }
}
