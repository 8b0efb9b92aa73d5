/*
 * Describes a holder that wraps a BaseControl with its gadget type, key and resize flag. It takes
 * close and click callbacks, plus drawing-pattern and parameter-change notifications.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    internal interface IControlHolder
    {
        BaseControl Control { get; set; }

        enumGadgetType ControlType { get; set; }

        int UniqueKey { get; set; }

        bool IsResizable { get; set; }

        void RegisterForCallBackOnClose(CallbackOnDlgClose obCallbackOnDlgClose);

        void RegisterForControlClicked(ControlClicked obControlClicked);

        void DrawingPatternChanged(bool isAuto);

        void ParamChangedHandler(Loader loader);
    }
}
