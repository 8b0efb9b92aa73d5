/*
 * PosInCanvas holds a gadget's four canvas offsets; Loader holds a title and a launch size.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    public class PosInCanvas
    {
        public double Top { get; set; }
        public double Left { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        /// <summary>
        /// Arguments come in top, left, right, bottom order, which differs from the order the
        /// properties are declared in.
        /// </summary>
        public PosInCanvas(double nTop, double nLeft, double nRight, double nBottom)
        {
            Top = nTop;
            Right = nRight;
            Left = nLeft;
            Bottom = nBottom;
        }
    }
    public class Loader
    {
        public string Title { get; set; }
        public double LaunchHeight { get; set; }
        public double LaunchWidth { get; set; }

        /// <summary>
        /// Defaults are an empty title and a 125 by 125 launch size.
        /// </summary>
        public Loader()
        {
            Title = "";
            LaunchHeight = 125;
            LaunchWidth = 125;
        }
    }
}
