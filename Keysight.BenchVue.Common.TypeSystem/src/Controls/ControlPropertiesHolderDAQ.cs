using System.Windows.Controls;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    /// <summary>
    /// Hosts the property editor of one gadget in the workspace's properties panel.
    /// </summary>
    public class ControlPropertiesHolderDAQ : ContentControl, IControlPropertiesHolder
    {
        public ControlPropertiesHolderDAQ(BaseCtrlProperties controlProperties)
        {
            ControlProperties = controlProperties;
            ControlType = controlProperties.ControlType;
        }

        /// <summary>
        /// The hosted editor is the content, so setting null empties the holder.
        /// </summary>
        public BaseCtrlProperties ControlProperties
        {
            get { return (BaseCtrlProperties)Content; }
            set { Content = value; }
        }

        public enumGadgetType ControlType { get; set; }

        public int UniqueKey { get; set; }
    }
}
