/*
 * Whole-number zone index with no unit, ranging from 0 to the last entry of Constants.ZoneRange.
 * Sending does nothing, and a clone copies only Index.
 */
using System;
using Engineer.Tools;
using Engineer.Data;
using Torvora.Engineer;

namespace Engineer.Data.ValueTypes {
	[Serializable]
	public class ZoneIndex : ABoundIndex {
		#region Properties (6) 
		
		public override int Decimals {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Returns the shared table itself, not a copy, so callers must not modify it.
		/// </summary>
		public override float[] GetRange() {
			return Constants.ZoneRange;
		}

		public override float Minimum {
			get { return 0; }
		}

		public override float Maximum {
			get {
				return Constants.ZoneRange[Constants.ZoneRange.Length-1];
			}
		}

		public override string Unit {
			get { return string.Empty; }
		}
		#endregion Properties 

		public override void SendData() {
		}

		#region ICloneable Members

		public override object Clone() {
			ZoneIndex clone = new ZoneIndex();
			clone.Index = Index;
			return clone;
		}

		#endregion
}
}
