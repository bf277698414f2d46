using System.ComponentModel;

namespace Engineer.Data.Security
{
    /// <summary>
    /// The user's access level: 0 not logged in, 1 to 4 the password slot used, 3 offline.
    /// </summary>
    public class AccessLevel : INotifyPropertyChanged
    {
        private ushort _value;

        public AccessLevel(ushort value)
        {
            _value = value;
        }

        public ushort Value
        {
            get { return _value; }
            set
            {
                if (_value == value) return;
                _value = value;
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("Value"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
