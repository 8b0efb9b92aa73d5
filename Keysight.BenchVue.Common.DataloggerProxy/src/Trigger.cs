/*
 * Reads and writes the trigger count, timer interval and source in the "Trigger" block through the
 * inherited property setter, with 0 as the last argument. Int32.MaxValue stands for an infinite
 * count in both directions.
 */
using System;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class Trigger : BasicSettings, ITrigger
    {
        public Trigger(Device IoObject, SettingBlock oParentBlock) : base(IoObject,oParentBlock,"Trigger")
        {
        }

        #region Implementation of ITrigger
        public Int32 TriggerCount
        {
            get 
            { 
                Int32 nRetVal = _PropertySetter.GetIntProperty("TriggerCount",0);
                // A negative stored count is reported as Int32.MaxValue, so a count of -1 reads
                // back as 2147483647.
                if (nRetVal < 0)
                {
                    nRetVal = Int32.MaxValue;
                }
                return nRetVal;
            }
            set 
            {
                // Writing Int32.MaxValue runs the "TriggerCountInfinity" command instead of
                // storing the number, matching the getter's mapping of negative counts.
                if (value == Int32.MaxValue)
                {
                    _PropertySetter.ExecuteProperty("TriggerCountInfinity", "", false, false);
                }
                else
                {
                    _PropertySetter.SetIntProperty("TriggerCount", value, 0);
                }
            }
        }

        public Double TriggerTimer
        {
            get { return _PropertySetter.GetDoubleProperty("TriggerTimer",0); }
            set { _PropertySetter.SetDoubleProperty("TriggerTimer", value, 0); }
        }

        public enumTriggerSource TriggerSource
        {
            get { return (enumTriggerSource) _PropertySetter.GetEnumProperty("TriggerSource",typeof(enumTriggerSource),0); }
            set { _PropertySetter.SetEnumProperty("TriggerSource", value, 0); }
        }
        #endregion
    }
}
