using System;
using System.Collections.Generic;
using System.Drawing;

namespace Engineer
{
    /// <summary>
    /// A pool which stores all the parameters of all opened forms
    /// FormParameterHolders, which can then be stored in shutdown.
    /// </summary>
    [Serializable]
    public class FormPoolStorage
    {
        /// <summary>
        /// Stored whole by serialization. Every holder, and every object in its types arrays, must
        /// be serializable.
        /// </summary>
        public Dictionary<String, FormParameterHolder> formPositions = new Dictionary<string, FormParameterHolder>();
    }

    /// <summary>
    /// A special class to return parameters from the form pool.
    /// </summary>
    [Serializable]
    public class FormParameterHolder
    {
        public Dictionary<Type,object[]> types = new Dictionary<Type,object[]>();
        public String title = String.Empty;
        /// <summary>
        /// Position and size start at zero until a form stores real values.
        /// </summary>
        public Point position = new Point(0, 0);
        public Size size = new Size(0, 0);

        /* Some other data-driven parameters */
        public bool EqParamsHidden = true;
    }
}
