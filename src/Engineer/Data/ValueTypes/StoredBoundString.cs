/*
 * Wraps a NotifyingString with a fixed index and sends its text through
 * Static.Communication.protocolHandler.SendString using that index. Setting IsSlave suppresses
 * sending, and Value reads and writes the wrapped string's Value.
 */
using System;

using Engineer.Data.ValueTypes;
using Engineer.Data;

namespace Engineer.Data.ValueTypes
{
    [Serializable]
    public class StoredBoundString : IBaseDataContainer, ICloneable
    {
        private NotifyingString _value;

        private int _index;
        public int Index { get { return this._index; } }

        /// <summary>
        /// The name argument becomes the initial string, and the index stays fixed for the object's
        /// lifetime because Index has no setter.
        /// </summary>
        public StoredBoundString(int index, string name)
        {
            this._index = index;
            _value = new NotifyingString(name);
            
        }

        #region IPreset Members

        public override string ToString()
        {
            return _value.ToString();
        }

        #endregion

        public NotifyingString NameString
        {
            get { return _value;}
        }

        private bool _isSlave;

        public bool IsSlave
        {
            get { return _isSlave; }
            set { _isSlave = value; }
        }		
	

        public string Value
        {
            get { return this._value.Value; }
            set { this._value.Value = value; }
        }		

        #region IBaseDataContainer Members

        public void SendData()
        {
            if (IsSlave)return;
            Static.Communication.protocolHandler.SendString(this._index,this._value.Value);
        }

        #endregion

        #region IBaseDataContainer Members


        public void Paste(IBaseDataContainer source)
        {
            var sbs = source as StoredBoundString;
            // Replaces this container's NotifyingString with the source's, while Index and IsSlave
            // stay as they were.
            this._value = sbs._value;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IPreset Members


        public void UnHook()
        {   
            // Delegates to the wrapped string, so after a Paste it is the pasted-in string that
            // gets unhooked.
            _value.UnHook();
        }

        #endregion
    }
}
