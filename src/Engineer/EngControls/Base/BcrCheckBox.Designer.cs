using Engineer.EngControls.UserControls;
using Engineer.Data.General;
using Torvora.Engineer;


namespace Engineer.EngControls.Base
{
    public class BcrCheckbox : RoutingCheckBox
    {
       
        public BcrCheckbox()
        {
            this.img_off = ControlImages.bcr_off;
            this.img_off_min = ControlImages.bcr_off_minus;
            this.img_off_plus = ControlImages.bc_off_plus;
            this.img_on = ControlImages.bcr_on;
            this.img_on_plus = ControlImages.bcr_on_plus;
            this.img_on_min = ControlImages.bcr_on_minus;
        }
    }

}
