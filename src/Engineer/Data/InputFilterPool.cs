/*
 * Lazily creates Filter objects keyed by an integer index and hands them out, either eight at a
 * time for a channel's input EQ or one at a time by index. Missing filters are created on first
 * request. Cloning, hooking, unhooking and sending are each passed on to every stored filter, and
 * sending is limited to indexes below 80.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace Engineer.Data {
	    	[Serializable]
		public class InputFilterPool : IndexedBaseDataCollection, IBaseDataContainer, ICloneable {
			public InputFilterPool() { }

		protected InputFilterPool(SerializationInfo info,
		   StreamingContext context) : base(info, context) {
		}

						
			// input eq
			public Filter[] InputEq( int channel ) {
				
				// Channel 1 maps to keys 0–7 and channel 2 to keys 8–15.
				int startindex = channel * 8 - 8; 
				
				Filter[] retArray = new Filter[8];
				for ( int i = 0; i < 8; i++ ) {
					if ( !ContainsKey( startindex + i ) ) {
						this.Add( startindex + i, ( new Filter( ( byte )( startindex + i ) ) ) );
					}

					retArray[i] = this[startindex + i] as Filter;
					// Names 1 to 8 follow position in the band and are reset on every call.
					retArray[i].Name = ( i + 1 ).ToString();
				}
				return retArray;
			}


			public void HookAll(){

				foreach (IBaseDataContainer item in this.Values) {
					Filter f = item as Filter;
					f.HookMembers();
				}
			}

			public Filter GetFilterByIndex(int index){
				// Indexes above 79 return null without creating a filter.
				if ( index > 79 ) {
					return null;
				} else {
					if ( !ContainsKey( index ) ) {
						this.Add( index, ( new Filter( ( byte )index ) ) );
					}
				}
				return this[( byte )index] as Filter;
			}


		
			#region ICloneable Members

			public object Clone() {
				InputFilterPool ifp = new InputFilterPool();
				Filter f;
				foreach ( Filter item in this.Values ) {
					f = item.Clone() as Filter;
					// The copy is keyed by the cloned filter's own Index rather than by the
					// original key.
					ifp.Add( (int)f.Index, f);
				}
				return ifp;
			}

			#endregion

			#region IBaseDataContainer Members

			public  void UnHook() {
                foreach (IBaseDataContainer item in Values) {
                    item.UnHook();
                }
			}

		    public void SendData() {
                foreach (IBaseDataContainer item in Values) {
			        Filter f = item as Filter;

			        // Filters stored at index 80 or above are kept but never sent.
			        if (f.Index < 80) {
					    f.SendData();
				    }
			    }
		    }

			#endregion
		}
    }
