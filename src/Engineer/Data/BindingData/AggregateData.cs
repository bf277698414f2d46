/*
 * Holds one aggregate's display colour, output channel and enabled flag, raising PropertyChanged
 * for a property only when its setter receives a different value. UnHook detaches every subscriber
 * at once, and Clone copies the three stored values into a fresh instance that starts with no
 * subscribers.
 */
using System;
using Engineer;
using System.ComponentModel;
using System.Drawing;

using Engineer.Data;

namespace Engineer.Data.BindingData
{
    [Serializable]
    public class AggregateData : INotifiedDataChange,INotifyPropertyChanged,ICloneable
    {
        #region storage
        private int            _outputChannel;
        private Color          _displayColor;
        private bool           _enabled;
        #endregion
        #region accessors
        internal Color DisplayColor
        {
          get { return _displayColor; }
          // Equal values return early, so assigning the current colour raises no event; the other
          // two setters use the same guard.
          set { if (value != this._displayColor){
            this._displayColor =  value;
            if (this.PropertyChanged != null)
              this.PropertyChanged(this, new PropertyChangedEventArgs("DisplayColor"));
          }}
        }
        internal int OutputChannel
        {
          get { return _outputChannel; }
          set { if (value != this._outputChannel){
            this._outputChannel =  value;
            if (this.PropertyChanged != null)
              this.PropertyChanged(this, new PropertyChangedEventArgs("OutputChannel"));
          }}
        }
        public bool Enabled
        {
          get { return _enabled; }
          set { if (value != this._enabled){
            this._enabled =  value;
            if (this.PropertyChanged != null)
              this.PropertyChanged(this, new PropertyChangedEventArgs("Enabled"));
          }}
        }
        #endregion

        #region IPreset Members
        public void UnHook()
        {
          if (this.PropertyChanged == null)
            return;
          // Removes each delegate from the invocation list captured when the loop starts, leaving
          // PropertyChanged null once the loop ends.
          foreach (PropertyChangedEventHandler eh in this.PropertyChanged.GetInvocationList())
            this.PropertyChanged -= eh;
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Applies NonSerialized to the event's backing field, so serializing this object does not
        /// try to serialize its subscribers.
        /// </summary>
        [field:NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        

        #region ICloneable Members

        public object Clone()
        {
            var clone = new AggregateData();
            clone._displayColor = this._displayColor;
            clone._enabled = this._enabled;
            clone._outputChannel = this._outputChannel;
            return clone;
        }

        #endregion
    }


}
