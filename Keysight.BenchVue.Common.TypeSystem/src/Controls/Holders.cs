/*
 * Pairs one gadget's on-canvas holder and its properties holder under one key. The constructor
 * wraps the control and its properties and puts the key on the add button and on both holders.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    public class Holders
    {
        ControlHolderDAQ controlHolder;
        ControlPropertiesHolderDAQ propertiesHolder;
        public int UniqueKey { get; set; }
        public enumGadgetType ControlType { get; private set; }
        internal BaseButton AddControlButton { get; set; }
        
        public ControlHolderDAQ ControlHolder
        {
            get { return controlHolder; }
            private set { controlHolder = value; }
        }

        public ControlPropertiesHolderDAQ PropertiesHolder
        {
            get { return propertiesHolder; }
            private set { propertiesHolder = value; }
        }

        public Holders(int nkey, enumGadgetType eCtrlType, BaseButton addControlButton, BaseControl control, BaseCtrlProperties controlProperties, BaseIconButton iconButton = null)
        {
            UniqueKey = nkey;
            ControlType = eCtrlType;
            AddControlButton = addControlButton;
            // One button is shared by a gadget type, so each new gadget of that type overwrites
            // this key with the latest one.
            AddControlButton.UniqueKey = nkey;
            controlHolder = new ControlHolderDAQ(control, iconButton);
            propertiesHolder = new ControlPropertiesHolderDAQ(controlProperties);
            // Both the control and its holder receive the editor's parameter changes;
            // HandlerOnClose removes both subscriptions.
            controlProperties.paramChangedDelegate += control.ParamChangedHandler;
            controlProperties.paramChangedDelegate += ControlHolder.ParamChangedHandler;
            ControlHolder.UniqueKey = nkey;
            PropertiesHolder.UniqueKey = nkey;
        }
    }
}
