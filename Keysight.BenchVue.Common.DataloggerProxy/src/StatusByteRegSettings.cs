/*
 * Exposes the status byte register: its condition value read through the property setter, and the
 * bit positions within the status byte that flag the standard operation, standard event and alarm
 * status registers, each taken from the DefaultValue of a property in the "StatusByteRegBlock"
 * block. StatusPoolingTask uses StdOperationRegBit to decide whether to read the standard
 * operation register.
 */
using System;
using System.Collections.Generic;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class StatusByteRegSettings : BasicSettings, IStatusByteRegSettings 
    {
        private readonly IStatusSystemSettings _StatusSystem;

        public StatusByteRegSettings(IStatusSystemSettings oStatusSystem,Device IoObject, SettingBlock oParentBlock)
            : base(IoObject, oParentBlock, "StatusByteRegBlock")
        {
            _StatusSystem = oStatusSystem;
        }

        public Int32 Init()
        {
            return 0;
        }

        #region Implementation of IStatusByteRegSettings
        public IStatusSystemSettings Owner
        {
            get { return _StatusSystem; }
        }

        public Int32 Condition
        {
            get { return _PropertySetter.GetIntProperty("Condition", 0); }
        }

        /// <summary>
        /// An absent property gives -1, and because conversion errors are caught and ignored, a
        /// DefaultValue that cannot be converted to Int16 also leaves -1; the two getters below
        /// follow the same rule.
        /// </summary>
        public Int16 StdOperationRegBit
        {
            get 
            {
                Int16 nRetVal = -1;
                SettingProperty oProperty = _SettingBlock.GetProperty("StdOperationRegBit");
                if (oProperty != null)
                {
                    try
                    {
                        nRetVal = Convert.ToInt16(oProperty.DefaultValue);
                    }
                    catch{}
                }
                return nRetVal;
            }
        }

        public Int16 StandardEventRegBit
        {
            get 
            {
                Int16 nRetVal = -1;
                SettingProperty oProperty = _SettingBlock.GetProperty("StandardEventRegBit");
                if (oProperty != null)
                {
                    try
                    {
                        nRetVal = Convert.ToInt16(oProperty.DefaultValue);
                    }
                    catch { }
                }
                return nRetVal;
            }
        }

        public Int16 AlarmStatusEventRegBit
        {
            get 
            {
                Int16 nRetVal = -1;
                SettingProperty oProperty = _SettingBlock.GetProperty("AlarmStatusEventRegBit");
                if (oProperty != null)
                {
                    try
                    {
                        nRetVal = Convert.ToInt16(oProperty.DefaultValue);
                    }
                    catch { }
                }
                return nRetVal;
            }
        }
        #endregion

        /// <summary>
        /// Only "Condition" is mapped to a value; every other name gives null.
        /// </summary>
        public override Object GetPropertyValue(string Name)
        {
            Object oRetVal = null;

            if (Name == "Condition")
            {
                oRetVal = Condition;
            }
            return oRetVal;
        }

        /// <summary>
        /// Always returns a new empty list.
        /// </summary>
        public override List<object> GetSupportedPropertyValues(string PropertyName)
        {
            return new List<Object>();
        }
    }
}
