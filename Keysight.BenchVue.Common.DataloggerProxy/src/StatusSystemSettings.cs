/*
 * Builds and holds the status system of a DAQ: after construction, Init creates the standard
 * operation, status byte and alarm status register objects, each only when its block exists under
 * "StatusBlock", and passes itself as their owner and its own block as their parent. Until Init
 * runs, and for any block that is missing, the matching register property is null;
 * StatusPoolingTask checks StandardOperationRegister for null before using it.
 */
using System;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class StatusSystemSettings : BasicSettings , IStatusSystemSettings 
    {
        private readonly IDAQ _Daq;
        private IStandardOperationRegSettings _IStandardOperationReg;
        private IStatusByteRegSettings _StatusByteRegSettings;
        private IAlarmStatusRegisterSetting _AlarmStatusRegister;

        public StatusSystemSettings(IDAQ oDAQ,Device IoObject,SettingBlock oParentBlock) : base(IoObject,oParentBlock,"StatusBlock")
        {
            _Daq = oDAQ;
        }
        
        /// <summary>
        /// Returns the first nonzero code from a child's Init and stops there, leaving later
        /// registers unset; a child is stored only after its Init succeeds, and since each child
        /// Init shown returns 0, every register whose block exists ends up assigned.
        /// </summary>
        public Int32 Init()
        {
            Int32 nError = 0;

            if (_SettingBlock.GetSettingBlock("StandardOperationRegBlock") != null)
            {
                StandardOperationRegSettings oSettings = new StandardOperationRegSettings(this,m_IoObject,_SettingBlock);
                nError = oSettings.Init();
                if (nError != 0)
                {
                    return nError;
                }
                _IStandardOperationReg = oSettings;
            }

            if (_SettingBlock.GetSettingBlock("StatusByteRegBlock") != null)
            {
                StatusByteRegSettings oSettings = new StatusByteRegSettings(this,m_IoObject,_SettingBlock);
                nError = oSettings.Init();
                if (nError != 0)
                {
                    return nError;
                }
                _StatusByteRegSettings = oSettings;
            }

            if (_SettingBlock.GetSettingBlock("AlarmStatusRegBlock") != null)
            {
                AlarmStatusRegisterSetting oSettings = new AlarmStatusRegisterSetting(this,m_IoObject,_SettingBlock);
                nError = oSettings.Init();
                if (nError != 0)
                {
                    return nError;
                }
                _AlarmStatusRegister = oSettings;
            }
            return nError;
        }

        #region Implementation of IStatusSystemSettings
        public IDAQ Owner
        {
            get { return _Daq; }
        }

        public IStandardOperationRegSettings StandardOperationRegister
        {
            get { return _IStandardOperationReg; }
        }

        public IStatusByteRegSettings StatusByteRegister
        {
            get { return _StatusByteRegSettings; }
        }

        public IAlarmStatusRegisterSetting AlarmStatusRegister
        {
            get { return _AlarmStatusRegister; }
        }
        #endregion

        /// <summary>
        /// No status-system properties are mapped, so every name gives null.
        /// </summary>
        public override Object GetPropertyValue(string Name)
        {
            return null;
        }
    }
}
