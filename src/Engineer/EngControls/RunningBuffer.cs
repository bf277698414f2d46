using System;

namespace Engineer.EngControls
{
    /// <summary>
    /// A fixed-size ring of signed samples, zero-filled at the start; each Add drops the oldest
    /// sample. Used by EngineerHistogram for its curve.
    /// </summary>
    public class RunningBuffer
    {
        private readonly int[] _samples;
        private readonly int[] _content;
        private readonly object _lock = new object();

        /// <summary>
        /// Index of the oldest sample, where the next Add writes.
        /// </summary>
        private int _next;

        /// <summary>
        /// Set by Add; GetContent rebuilds the cached array only then.
        /// </summary>
        private bool _changed;

        /// <summary>
        /// Creates a buffer of <paramref name="capacity"/> samples, all 0.
        /// </summary>
        public RunningBuffer(int capacity)
        {
            if (capacity < 1)
                throw new ArgumentOutOfRangeException("capacity");
            _samples = new int[capacity];
            _content = new int[capacity];
        }

        /// <summary>
        /// The number of samples held.
        /// </summary>
        public int Capacity
        {
            get { return _samples.Length; }
        }

        /// <summary>
        /// Appends a sample in place of the oldest one. May be called from any thread.
        /// </summary>
        public void Add(int sample)
        {
            lock (_lock)
            {
                _samples[_next] = sample;
                _next = (_next + 1) % _samples.Length;
                _changed = true;
            }
        }

        /// <summary>
        /// The samples, oldest first. The same cached array is returned each time and is only
        /// refreshed after an Add, so callers must not change it.
        /// </summary>
        public int[] GetContent()
        {
            lock (_lock)
            {
                if (_changed)
                {
                    int tail = _samples.Length - _next;
                    Array.Copy(_samples, _next, _content, 0, tail);
                    Array.Copy(_samples, 0, _content, tail, _next);
                    _changed = false;
                }
                return _content;
            }
        }
    }
}
