/*
 * Declares the callback signatures used by the control types to report parameter changes, closing,
 * clicks, drawing-pattern switches and gadget counts. GadgetAddedOrRemoved passes the gadget type,
 * the direction of change and a per-type count map.
 */
using System.Collections.Generic;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
	public delegate void ParamChangedDelegate( Loader loader );

	public delegate void GadgetClosedDelagate();
	public delegate void GadgetSendToBackDelegate( object sender );
	public delegate void ControlClicked( object sender );
	public delegate void GadgetChecking( object sender );
	public delegate void DrawingPatternChanged(bool isAuto);

	public delegate void CallbackOnDlgClose(object sender);
	public delegate void GadgetAddedOrRemoved(enumGadgetType enumGType, enumGadgetAddedOrRemoved enumGAddedOrRemoved, Dictionary<enumGadgetType, int> MapType2Count);
}
