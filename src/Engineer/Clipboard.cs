/*
 * Holds one shared object and raises ContentChanged with the caller's sender every time Set stores
 * a value, even when the value is unchanged.
 */
using System;

namespace Engineer
{
    class Clipboard
    {
        object _clip_object;
        public event EventHandler ContentChanged;
        public object Content { get { return _clip_object; } }
        public void Set(object sender, object content)
        {
            _clip_object = content;
            if (ContentChanged != null)
                ContentChanged(sender, EventArgs.Empty);
        }
    }
}
