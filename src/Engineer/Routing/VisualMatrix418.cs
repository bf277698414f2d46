using Engineer.Data;

namespace Engineer.Routing
{
    /// <summary>
    /// Routing grid of the 418: 8 rows (inputs 1-4, Engineer L/R, Bass Creator L/R) by 8 outputs;
    /// MatrixNode418 maps rows 4-7 to the Engineer and Bass Creator slots 8-11.
    /// </summary>
    public class VisualMatrix418 : VisualMatrix
    {
        public VisualMatrix418() : base(4, 332)
        {
        }

        protected override GainNode GetNode(int output, int row)
        {
            return Static.Workspace.RoutingData.MatrixNode418(output, row);
        }
    }
}
