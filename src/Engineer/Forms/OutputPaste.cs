/*
 * Carries one output channel's settings for pasting: phase delay, gain, limiter, eight EQ filters
 * and two crossover filters.
 */
using System;
using Engineer.Data.OutputData;
using Engineer.Data;
using Engineer.Data.General;


namespace Engineer.Forms{
	[Serializable]
	class OutputPaste{
		public int channel;
		public PhaseDelay phaseDelay;
		public GainNode gainNode;
		public Limiter limiter;
		public Filter[] eq = new Filter[8];
		public CrossOverFilter[] xover = new CrossOverFilter[2];

		public OutputPaste(int ch){
			channel = ch;
		}
	}
}
