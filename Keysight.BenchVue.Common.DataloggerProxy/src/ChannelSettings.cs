/*
 * Holds the identity of one channel within a module: a channel number built from the module's slot
 * and the channel's name, the owning module, and an odometer value kept in memory. The
 * hidden-channel variant adds no behaviour and is constructed the same way.
 */
using System;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    class ChannelSettings : BasicSettings, IChannelSettings
    {
        protected IModuleSettings _module;
        protected int _nChannelID;
        protected string _strChannelIDName; 
        protected  long _lOdometer;
        public ChannelSettings(IModuleSettings module, Device IoObject, SettingBlock oParentBlock, string ChannelName)
            : base(IoObject, oParentBlock, ChannelName)
        {
            _module = module;
            _strChannelIDName = ChannelName;
            // This step depends on _module being assigned first, because Owner returns it. For
            // example, slot 2 with an ID base of 100 and name "05" gives 205. A name that is not
            // an integer makes Convert.ToInt32 throw.
            _nChannelID = module.SlotNo * Owner.Owner.ChannelFormat_ID_Base + Convert.ToInt32(ChannelName);

            // The odometer starts at -1 and changes only through its setter.
            _lOdometer = -1;
        }

        // IChannelSettings 成员

        public int ChannelNo
        {
            get { return _nChannelID; }
        }

        public string ChannelIDName
        {
            get { return _strChannelIDName; }
        }

        public IModuleSettings Owner
        {
            get { return _module; }
        }

        public long Odometer
        {
            get { return _lOdometer; }
            set { _lOdometer = value; }
        }
    }

    class HiddenChannelSetting : ChannelSettings
    {
        public HiddenChannelSetting(IModuleSettings module,Device IoObject, SettingBlock oParentBlock,string ChanNo)
            : base(module, IoObject, oParentBlock, ChanNo)
        {
        }

    }
}
