using System;
using System.Collections.Generic;

namespace Engineer.Data
{
    /// <summary>
    /// The audio paths of the outputs, 1 to 8, created when first asked for.
    /// </summary>
    internal class AudioPathPool
    {
        private readonly Dictionary<int, AudioPath> _paths = new Dictionary<int, AudioPath>();

        public AudioPath this[int channel]
        {
            get
            {
                lock (_paths)
                {
                    AudioPath path;
                    if (!_paths.TryGetValue(channel, out path))
                    {
                        path = new AudioPath();
                        _paths.Add(channel, path);
                    }
                    return path;
                }
            }
        }
    }

    /// <summary>
    /// The signal path feeding one output; its page follows it through PathChanged.
    /// </summary>
    internal class AudioPath
    {
        public event EventHandler PathChanged;

        /// <summary>
        /// Reports that the output's routing was read again, e.g. after a download.
        /// </summary>
        public void Reconstruct()
        {
            var handler = PathChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
