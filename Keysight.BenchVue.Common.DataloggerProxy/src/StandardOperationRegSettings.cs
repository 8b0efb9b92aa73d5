/*
 * Exposes the standard operation register of a status system: the event, condition and enable mask
 * values through the property setter, and the bit positions of the configuration-change,
 * setting-change and calibration flags taken from the "StandardOperationRegBlock" block.
 * StatusPoolingTask combines the bit positions into the enable mask and tests them against the
 * event value.
 */
using System;
using System.Collections.Generic;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class StandardOperationRegSettings : BasicSettings, IStandardOperationRegSettings 
    {
        private readonly IStatusSystemSettings _StatusSystem;

        public StandardOperationRegSettings(IStatusSystemSettings oStatusSystem, Device IoObject, SettingBlock oParentBlock)
            : base(IoObject,oParentBlock,"StandardOperationRegBlock")
        {
            _StatusSystem = oStatusSystem;
        }

        public Int32 Init()
        {
            return 0;
        }

        #region Implementation of IStandardOperationRegSettings
        public IStatusSystemSettings Owner
        {
            get { return _StatusSystem; }
        }

        public Int32 Event
        {
            get { return  _PropertySetter.GetIntProperty("StandardOperationRegEvent", 0); }
        }

        public Int32 Condition
        {
            get { return _PropertySetter.GetIntProperty("StandardOperationRegCondition", 0); }
        }

        public Int32 EnableEvent
        {
            get { return _PropertySetter.GetIntProperty("StandardOperationRegEnableEvent", 0); }
            set { _PropertySetter.SetIntProperty("StandardOperationRegEnableEvent", value, 0); }
        }

        public Int16 ConfigChangeBit
        {
            get{return GetBits("ConfigChangeBit");}
        }

        public Int16 SettingChangeBit
        {
            get{return GetBits("SettingChangeBit");}
        }

        /// <summary>
        /// Reads the position stored under "ACALInProgressBit".
        /// </summary>
        public Int16 ACALChangeBit
        {
            get { return GetBits("ACALInProgressBit"); }
        }
        #endregion

        /// <summary>
        /// Looks up the named property in this object's setting block and converts its DefaultValue
        /// to Int16, so the bit position comes from the block definition; an absent property gives
        /// -1, which StatusPoolingTask treats as no such bit, and a value that cannot be converted
        /// raises its exception to the caller.
        /// </summary>
        private Int16 GetBits(String bitProperty)
        {
            Int16 nRetVal = -1;
            SettingProperty oProperty = _SettingBlock.GetProperty(bitProperty);
            if (oProperty != null)
            {
                try
                {
                    nRetVal = Convert.ToInt16(oProperty.DefaultValue);
                }
                catch (Exception oEx)
                {
                    throw oEx;
                }
            }
            return nRetVal;
        }

        /// <summary>
        /// Only the enable mask and event names are mapped; the condition and bit names, like any
        /// other name, give null.
        /// </summary>
        public override Object GetPropertyValue(string Name)
        {
            Object oRetVal = null;

            switch (Name)
            {
                case "StandardOperationRegEnableEvent":
                    oRetVal = EnableEvent;
                    break;
                case "StandardOperationRegEvent":
                    oRetVal = Event;
                    break;
            }
            return oRetVal;
        }

        /// <summary>
        /// Returns a fresh empty list on each call, so no property here offers a list of allowed
        /// values.
        /// </summary>
        public override List<object> GetSupportedPropertyValues(string PropertyName)
        {
            return new List<Object>();
        }
    }
}
