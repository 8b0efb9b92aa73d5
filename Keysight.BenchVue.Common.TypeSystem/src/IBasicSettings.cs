/*
 * Base contract that most settings interfaces here extend. Callers can list the supported property
 * names and, by name, look up each property's metadata, current value and allowed values.
 */
using System.Collections.Generic;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IBasicSettings
    {
        IList<string> GetSupportedProperties { get; }

        SettingProperty GetSettingProperty(string Name);

        object GetPropertyValue(string Name);

        List<object> GetSupportedPropertyValues(string Name);        
    }
}
