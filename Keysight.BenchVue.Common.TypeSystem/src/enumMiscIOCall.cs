/*
 * Lists miscellaneous instrument I/O requests by identifier; only the first member is pinned to 0,
 * and the rest are numbered in order.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
	public enum enumMiscIOCall
    {
        eUploadODOCount = 0,
	    eGet_InstTime, 
	    eSync_InstTime, 
	    eGet_FrontPanel, 
	    eSet_FrontPanel, 
	    eGet_AutoZero, 
	    eSet_AutoZero, 
	    eClear_Alarm, 
	    eGet_HWAlarmTrack, 
	    eSet_HWAlarmTrack, 
	    eGet_HWAlarmLow, 
	    eSet_HWAlarmLow, 
	    eGet_StateList, 
	    eSet_StateName, 
	    eState_Recall, 
	    eState_Store,

        eUploadRevision,


        /// <summary>
        /// Blank lines do not affect numbering: eUploadRevision is 16 and eSetUnstrainedOffset, the
        /// last member, is 26.
        /// </summary>
        eGet_Alarm,
        eClearAlarmQueue,
        eGetACalDateTime,
        eGetACalTemp,
        eGetCalDateTime,
        eGetCalTemp,
        eApplyACAL,
        eGetCurrentScreen,

        eGetUnstrainedOffset,
        eSetUnstrainedOffset
	}

}
