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
                        path = new AudioPath(channel);
                        _paths.Add(channel, path);
                    }
                    return path;
                }
            }
        }
    }

    /// <summary>
    /// The signal path feeding one output: the console signals routed to it in the matrix.
    /// </summary>
    internal class AudioPath
    {
        private readonly int _output;
        private readonly List<int> _inputs = new List<int>();

        public AudioPath(int output)
        {
            _output = output;
        }

        public int[] Inputs
        {
            get { lock (_inputs) return _inputs.ToArray(); }
        }

        public event EventHandler PathChanged;

        /// <summary>
        /// Reads the output's routing from the workspace again and reports it.
        /// </summary>
        public void Reconstruct()
        {
            lock (_inputs)
            {
                _inputs.Clear();
                for (int input = 0; input < 12; input++)
                {
                    if (Static.Workspace.RoutingData.MatrixNode818(_output - 1, input).Routed.Value)
                        _inputs.Add(input);
                }
            }
            var handler = PathChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
