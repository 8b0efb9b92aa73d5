using System.Windows.Controls;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    /// <summary>
    /// Toolbar button that adds a gadget of its type; the key is that of the last gadget it added.
    /// </summary>
    public class BaseButton : Button, IButton2AddControl
    {
        public enumGadgetType ControlType { get; set; }

        public int UniqueKey { get; set; }
    }
}
