/*
 * Wraps one named block of an instrument's XML-described settings and exposes what that block
 * offers. The block comes either from the static data for the device's model number or from a
 * given parent block. A PropertySetter bound to the same device and block is then built, and
 * subclasses read and write instrument settings through it.
 */
using System;
using System.Collections.Generic;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    class BasicSettings : IBasicSettings
    {
        protected Device m_IoObject;

        protected SettingBlock _SettingBlock;
        protected PropertySetter _PropertySetter;

        public BasicSettings(Device IoObject, String BlockName)
        {
            m_IoObject = IoObject;

            //Fetching the settings block node using factory model
            InstStaticData instSettings = Keysight.BenchVue.Common.GenericProxy.XMLProxy.StaticDataManager.Instance.GetInstStaticData(m_IoObject.ModelNo);
            // The model number is the key into the static data, so two devices of the same model
            // share one block definition.
            _SettingBlock = instSettings.GetSettingBlock(BlockName);
            _PropertySetter = new PropertySetter(IoObject, _SettingBlock);
        }

        public BasicSettings(Device IoObject, SettingBlock oParentBlock, String BlockName)
        {
            m_IoObject = IoObject;

            //Fetching the settings block node using factory model
            _SettingBlock = oParentBlock.GetSettingBlock(BlockName);
            _PropertySetter = new PropertySetter(IoObject, _SettingBlock);
        }

        public virtual IList<string> GetSupportedProperties
        {
            // Lists the names that GetSettingProperty and the PropertySetter can resolve in this
            // block.
            get { return _SettingBlock.GetAllProperties; }
        }

        public virtual SettingProperty GetSettingProperty(string Name)
        {
           return _SettingBlock.GetProperty(Name);
        }

        public virtual object GetPropertyValue(string PropertyName)
        {
            // Returns null in this class, so callers get values only from an override.
            return null;
        }

        public virtual List<object> GetSupportedPropertyValues(string Name)
        {
            return null;
        }
    }
}
