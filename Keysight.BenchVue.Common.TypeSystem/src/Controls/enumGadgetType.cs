/*
 * Enumerates the gadget kinds that GadgetAddedOrRemoved reports and counts per type; every member
 * except None carries a GUITextAttribute argument. None through SwitchView have the same names and
 * numbers, 0 to 8, as enumViewType, so a numeric cast between the two keeps matching names only in
 * that range.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
	public enum enumGadgetType
	{
        None,
        [GUITextAttribute("LBL_Chart")]
        StripChart,
        [GUITextAttribute("LBL_HistogramChartCaption")]
        HistogramView,
        [GUITextAttribute("LBL_Reading")]
        ReadingView,
        [GUITextAttribute("LBL_AlarmControlText")]
        AlarmView,
        [GUITextAttribute("LBL_DataTableCaptionText")]
        TableView,
        [GUITextAttribute("LBL_TextView")]
        TextView,
        [GUITextAttribute("LBL_BarMeterCaption")]
        BarMeterView,
        [GUITextAttribute("LBL_SwitchView")]
        SwitchView,
        [GUITextAttribute("LBL_DigitalWriteView")]
        DigitalWriteView,
        [GUITextAttribute("LBL_BackgroundView")]
        BackgroundView,
        [GUITextAttribute("LBL_ClearBackground")]
        ClearBackground,
        [GUITextAttribute("LBL_ClearAll")]
        ClearAll,
        [GUITextAttribute("LBL_XYChartCaption")]
        XYChart,
        [GUITextAttribute("LBL_DACWriteControlCaption")]
        DACWriteControl,
        [GUITextAttribute("LBL_DataLightPanelCaption")]
        DataLightPanel,
        [GUITextAttribute("LBL_ScreenCaptureCaption")]
        ScreenCaptureView,
        [GUITextAttribute("LBL_DACCurrentWriteCaption")]
        DACCurrentWriteControl,
        /// <summary>
        /// Unlike the LBL_ keys above, the last two members take plain phrases, and
        /// FrequencyDomainChartControl is labelled Digitizer Chart.
        /// </summary>
        [GUITextAttribute("Time Domain Chart")]
        TimeDomainChartControl,
        [GUITextAttribute("Digitizer Chart")]
        FrequencyDomainChartControl
    }
}
