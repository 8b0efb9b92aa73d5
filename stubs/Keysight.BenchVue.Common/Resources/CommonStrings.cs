// Stand-in for the outside string table Keysight.BenchVue.Common.Resources.Resources.CommonStrings
// (assembly Keysight.BenchVue.Common), with the entries this repository reads.
namespace Keysight.BenchVue.Common.Resources.Resources
{
    public static class CommonStrings
    {
        public static string LBL_BringGadgetToFront
        {
            get { return "Bring gadget to front"; }
        }

        public static string GrayoutMarkerToolDefaultMessage
        {
            get { return "Markers are not available now."; }
        }
    }
}
