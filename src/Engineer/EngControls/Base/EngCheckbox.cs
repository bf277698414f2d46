using Engineer.EngControls.UserControls;

namespace Engineer.EngControls.Base
{
    /// <summary>
    /// The routing page's "input pair to Engineer" toggle: a RoutingCheckBox with the Engineer
    /// images.
    /// </summary>
    public class EngCheckbox : RoutingCheckBox
    {
        public EngCheckbox()
        {
            this.img_off = ControlImages.eng_off;
            this.img_off_min = ControlImages.eng_off_minus;
            this.img_off_plus = ControlImages.eng_off_plus;
            this.img_on = ControlImages.eng_on;
            this.img_on_plus = ControlImages.eng_on_plus;
            this.img_on_min = ControlImages.eng_on_minus;
        }
    }
}
