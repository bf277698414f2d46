/*
 * Pools Filter objects by integer key and creates a missing one on request, so OutputEq and
 * GetFilterByIndex add to the pool as they read. Clone copies every filter under its own Index,
 * and SendData sends each in turn.
 */
using System;
using System.Runtime.Serialization;

namespace Engineer.Data.OutputData {
	[Serializable()]
	public class OutputFilterPool : IndexedBaseDataCollection, IBaseDataContainer, ICloneable {
		public OutputFilterPool() {
		}
		protected OutputFilterPool( SerializationInfo info, StreamingContext context )
			: base( info, context ) {
		}

		public void HookAll() {
			foreach ( IBaseDataContainer i in Values ) {
				var filter = i as Filter;
				filter.HookMembers();
			}
		}

		public Filter[] OutputEq( int channel ) {
			// A channel owns eight consecutive keys: channel 2 gives keys 88 to 95.
			Int32 startIndex = 80 + ( channel - 1 ) * 8;

			var retval = new Filter[8];
			for ( int i = 0; i < 8; i++ ) {
				try {
					if ( !ContainsKey( startIndex + i ) ) {
						Add( startIndex + i, new Filter( (Byte)( startIndex + i ) ) );
					}
				} catch ( ArgumentException ) {
					// filter already exist
				}

				retval[i] = this[startIndex + i] as Filter;
				// Names are the 1-based slot within the channel and are overwritten on every call.
				retval[i].Name = ( i + 1 ).ToString();
			}
			return retval;
		}

		public Filter GetFilterByIndex( Int32 index ) {
			if ( !ContainsKey( index ) ) {
				Add( index, new Filter( (Byte)index ) );
			}
			return this[(Byte)index] as Filter;
		}

		public Object Clone() {
			var pool = new OutputFilterPool();
			foreach ( Filter f in Values ) {
				var clone = f.Clone() as Filter;
				pool.Add( clone.Index, clone );
			}
			return pool;
		}

		public override void SendData() {
			foreach ( IBaseDataContainer i in Values ) {
				Filter filter = i as Filter;

				// CanSend is forced to true so that every filter in the pool sends.
				while ( !filter.CanSend ) {
					filter.CanSend = true;
				}
				filter.SendData();
			}
		}
	}

}
