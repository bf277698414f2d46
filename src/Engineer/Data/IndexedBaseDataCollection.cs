/*
 * Int-keyed dictionary of data containers that is itself a container. UnHook and SendData pass
 * through to every stored value. Clone builds a new collection from per-entry clones under the
 * same keys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Serialization;

namespace Engineer.Data {
	[Serializable()]
	[Synchronization]
	public class IndexedBaseDataCollection : Dictionary<int, IBaseDataContainer>, IBaseDataContainer, ICloneable {
		#region IBaseData Members

		public bool IsSlave {
			get { return false; }
			set { throw new Exception("IsSlave property can not be sent in collection dataset"); }
		}

		public IndexedBaseDataCollection():base(){
		}
		/// <summary>
		/// Dictionary restores its entries through this serialization constructor, so it must stay
		/// for deserialization to work.
		/// </summary>
		protected IndexedBaseDataCollection(SerializationInfo info, StreamingContext context)
			: base(info, context) {
		}
 		public void UnHook() {
			foreach(IBaseDataContainer data in this.Values) {
				data.UnHook();
			}
		}

		public virtual void SendData() {
			foreach(IBaseDataContainer data in this.Values) {
				data.SendData();
			}
		}

		public void Paste(IBaseDataContainer source) {
			throw new Exception();
		}


		#endregion
		#region ICloneable Members

		public object Clone() {
			IndexedBaseDataCollection clone = new IndexedBaseDataCollection();
			foreach(int i in Keys) {
				// An entry whose Clone result is not an IBaseDataContainer is stored here as null.
				clone.Add(i, base[i].Clone() as IBaseDataContainer);
			}
			return clone;
		}

		#endregion
	}
}
