/*
 * Low-band dynamic EQ whose cutoff frequency index is bounded to 100–500.
 */
using System;
using Engineer.Tools;
using Engineer.Data.ValueTypes;

namespace Engineer.Data.Engineer {
	[Serializable]
	public class DynamicEqLow : DynamicEq{
		private FrequencyIndex _cutoff = new FrequencyIndex("CutoffFrequency",100,500);
		public override FrequencyIndex CutoffFrequency {
			get {
				// A null field is rebuilt with the same name and bounds, so the getter never
				// returns null.
				if(_cutoff == null) {
					_cutoff = new FrequencyIndex("CutoffFrequency", 100, 500);
				}
				return _cutoff; 
			}
		}	
	}
}
