using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Engineer.EngControls.Wizzard.Properties
{
    /// <summary>
    /// Strongly-typed access to WizzardResource.resx, written in the style of the generated classes.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode(), CompilerGenerated()]
    internal class WizzardResource
    {
        private static ResourceManager resourceMan;

        internal WizzardResource()
        {
        }

        /// <summary>
        /// The cached ResourceManager of this class, created on first use.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Engineer.EngControls.Wizzard.Properties.WizzardResource", typeof(WizzardResource).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The left banner used as the background of a finish step.
        /// </summary>
        internal static Bitmap left
        {
            get { return (Bitmap)ResourceManager.GetObject("left", null); }
        }
    }
}
