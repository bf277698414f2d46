using Engineer.Data;

namespace Engineer.Routing
{
    /// <summary>
    /// Routing grid of the 818: 12 rows (inputs 1-8, Engineer L/R, Bass Creator L/R) by 8 outputs.
    /// </summary>
    public class VisualMatrix818 : VisualMatrix
    {
        public VisualMatrix818() : base(8, 496)
        {
        }

        protected override GainNode GetNode(int output, int row)
        {
            return Static.Workspace.RoutingData.MatrixNode818(output, row);
        }
    }
}
