/*
 * Bass creator base frequency index running from 35 up to the last entry of
 * Constants.BcrFrequencyRange, whose values GetRange also returns.
 */
using System;
using Engineer.Tools;
using Torvora.Engineer;
using Engineer.Data;

namespace Engineer.Data.ValueTypes {
	[Serializable]
	public class BcrFrequencyIndex : FrequencyIndex {
		public BcrFrequencyIndex():base("BaseFrequency",35,Constants.BcrFrequencyRange[Constants.BcrFrequencyRange.Length-1]){}

		public override float[] GetRange() {
			return Constants.BcrFrequencyRange;
		}
	}
}
