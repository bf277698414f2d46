/*
 * Keeps a minute-resolution clock running from a given start time. Start arms a thread-pool timer
 * that fires after the seconds left in the start time's minute and then every 60 seconds. Each
 * tick advances the stored time by one minute and raises ClockChanged.
 */
using System;
using System.Threading;

namespace Engineer.Tools
{
    public class TickingClock
    {
        private DateTime _time;
        private Timer _timer;
        private TimerCallback _cb;

        public TickingClock()
        {
            _time = DateTime.Now;
            _cb = new TimerCallback(Update);

        }

        public void Start(DateTime dt)
        {
            _time = dt;
            if (_timer != null) _timer.Dispose();
            // For dt at 10:15:42 the first tick comes after 18000 ms; the timer is kept in a field
            // so it stays alive until the next Start disposes it.
            _timer = new Timer(_cb, null, 1000 * (60 - dt.Second), 60000);
            OnClockChanged();
        }

        public void Update(object state)
        {
            // Runs on a thread-pool thread, so ClockChanged subscribers are called there.
            _time = _time.AddSeconds(60);
            OnClockChanged();
        }

        private void OnClockChanged()
        {
            if (null != _clockChanged)
                _clockChanged(this, _time);
        }

        public bool ClockRunning { get { return null != _timer; } }

        public delegate void _ClockChangedHandler(object sender, DateTime dt);
        private _ClockChangedHandler _clockChanged;
        public event _ClockChangedHandler ClockChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _clockChanged += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _clockChanged -= value; }
        }

    }
}
