/*
 * Classifies module kinds, each with a label key; eScanModule = 0 is the default. The three
 * computed kinds share STR_Computed, so labels alone cannot separate them.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
	public enum enumModuleType	
	{
		[GUITextAttribute("STR_Scan")]
		eScanModule,
		[GUITextAttribute("STR_Switch")]
		eSwitchModule,
		[GUITextAttribute("STR_Computed")]
		eComputedModule,
        [GUITextAttribute("STR_Computed")]
        eDigitizerComputedModule,
        [GUITextAttribute("STR_Computed")]
        eBuiltInComputedModule,
        [GUITextAttribute("STR_Digitizer")]
        eDigitizerModule,
        [GUITextAttribute("STR_Inactive")]
        eInactive
	}
}
