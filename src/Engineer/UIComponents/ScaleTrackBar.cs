/*
 * A TrackBar subclass that adds only a public parameterless constructor.
 */
using System.Windows.Forms;

namespace Engineer.UIComponents
{
    public class ScaleTrackBar : TrackBar
    {
        public ScaleTrackBar() { }
    }
}
