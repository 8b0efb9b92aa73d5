/*
 * Exposes the alarm status register of a status system as settings read and written through the
 * inherited property setter under the "AlarmStatusRegBlock" block. The event and condition values
 * are read-only, while the enable mask can also be written, and every access passes 0 as the
 * setter's last argument. StatusSystemSettings builds this object and passes itself as the owner.
 */
using System;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class AlarmStatusRegisterSetting : BasicSettings , IAlarmStatusRegisterSetting
    {
        private readonly IStatusSystemSettings _StatusSystem;

        /// <summary>
        /// The parent block and block name go to the base class, which resolves the settings this
        /// object reads; the status system is kept only to be returned by Owner.
        /// </summary>
        public AlarmStatusRegisterSetting(IStatusSystemSettings oStatusSystem,Device IoObject,SettingBlock oParentBlock) : base(IoObject,oParentBlock,"AlarmStatusRegBlock")
        {
            _StatusSystem = oStatusSystem;
        }

        /// <summary>
        /// Nothing to set up, so it always returns 0, the code StatusSystemSettings.Init checks
        /// before keeping this object.
        /// </summary>
        public Int32 Init()
        {
            return 0;
        }

        #region Implementation of IAlarmStatusRegisterSetting

        public IStatusSystemSettings Owner
        {
            get { return _StatusSystem; }
        }

        public Int32 Event
        {
            get { return _PropertySetter.GetIntProperty("AlarmStatusRegBlockEvent",0); }
        }

        public Int32 EnableEvent
        {
            get { return _PropertySetter.GetIntProperty("AlarmStatusRegBlockEnableEvent",0); }
            set { _PropertySetter.SetIntProperty("AlarmStatusRegBlockEnableEvent",value,0); }
        }

        public Int32 Condition
        {
            get { return _PropertySetter.GetIntProperty("AlarmStatusRegCondition",0); }
        }

        #endregion
        
        /// <summary>
        /// Maps the three register property names to their getters and returns the boxed Int32,
        /// read again through the property setter on each call; any other name gives null.
        /// </summary>
        public override Object GetPropertyValue(string Name)
        {
            Object oRetVal = null;
            if (Name == "AlarmStatusRegBlockEvent")
            {
                oRetVal = Event;
            }
            else if (Name == "AlarmStatusRegBlockEnableEvent")
            {
                oRetVal = EnableEvent;
            }
            else if (Name == "AlarmStatusRegCondition")
            {
                oRetVal = Condition;
            }
            return oRetVal;
        }
    }
}
