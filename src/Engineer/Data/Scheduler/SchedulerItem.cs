/*
 * Holds one scheduled entry (a time, recurrence, byte index and preset) and raises PropertyChanged
 * whenever a property setter runs, even if the value is unchanged. SendData hands the item to the
 * protocol handler. Before serialization every PropertyChanged subscriber is removed, so listeners
 * are not written out with the item and must subscribe again afterwards.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace Engineer.Data.Scheduler
{
    [Serializable()]
    internal class SchedulerItem : INotifiedDataChange, INotifyPropertyChanged, ICloneable
    {
        #region INotifiedDataChange Members

      

        /// <summary>
        /// The copy is built through the constructor, so it raises no notifications, starts with no
        /// subscribers and receives the same _preset value.
        /// </summary>
        public object Clone()
        {
            SchedulerItem s = new SchedulerItem(_time, _recurrence, _index, _preset);
            return s;
        }

        #endregion
       
        public SchedulerItem(DateTime time, Recurrence rec, int index, PresetData preset)
        {
            _time = time;
            _recurrence = rec;
            // The cast keeps only the low byte in the default unchecked context, so an index of
            // 256 is stored as 0.
            _index = (byte)index;
            _preset = preset;
        }

        internal PresetData Preset { get { return _preset; } set { _preset = value; OnPropertyChanged("Preset"); } }

        DateTime _time;
        Recurrence _recurrence;
        byte _index;
        PresetData _preset;



        #region Properties

        

        internal DateTime Time
        {
            get { return _time; }
            set { _time = value; this.OnPropertyChanged("Time"); } //notify about changes
        }

        internal Recurrence Recurrence
        {

            get { return _recurrence; }
            set { _recurrence = value; this.OnPropertyChanged("Recurrence"); }
        }

        internal byte Index
        {

            get { return _index; }
            set { _index = value; this.OnPropertyChanged("Index"); }
        }
        #endregion

        public void SendData()
        {
            Static.Communication.protocolHandler.SendSchedulerItem(this, this);
        }

        public void Paste(IBaseDataContainer data)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion


        private void OnPropertyChanged(string name)
        {
            // The event is null while nothing is subscribed.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public void UnHook()
        {
            if (PropertyChanged != null)
            {
                // Removing handlers from a snapshot of the invocation list leaves the loop
                // unaffected as they are detached.
                Delegate[] handlers = PropertyChanged.GetInvocationList();

                foreach (Delegate handler in handlers)
                {
                    this.PropertyChanged -= handler as PropertyChangedEventHandler;
                }
            }
        }

        [OnSerializing]
        public void OnSerializing(StreamingContext c)
        {
            this.UnHook();
        }
    }
}
