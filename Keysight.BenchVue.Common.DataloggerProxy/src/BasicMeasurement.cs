/*
 * Exposes a scan channel's measurement settings as properties. Each property is read or written
 * through the inherited _PropertySetter, using a fixed property name and the owning channel's
 * ChannelNo, so every accessor needs _owner assigned first.
 */
namespace Keysight.BenchVue.Common.DataloggerProxy
{
	using System;
	using Keysight.BenchVue.Common;
	using Keysight.BenchVue.Common.TypeSystem.DAQ;
	using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

	/// <summary>
	/// To be base class for all which is using IchannelSettings as parent.
	/// </summary>		
  class BasicMeasurement : BasicSettings, IBasicMeasurement
	{
    /// <summary>
    /// Channel whose ChannelNo addresses every property call here. Neither constructor sets it, so
    /// it must be assigned before any property is used, or the accessor dereferences null.
    /// </summary>
    protected IScanChannelSettings _owner;
    public BasicMeasurement(Device IoObject, String BlockName)
      : base(IoObject, BlockName)
		{
		}
    public BasicMeasurement(Device IoObject, SettingBlock oParentBlock, String BlockName)
      : base(IoObject, oParentBlock, BlockName)
    {
    }
    /// <summary>
    /// Only "Resolution" is recognised and returns the channel's resolution string. Any other name,
    /// null included, matches no case and yields null.
    /// </summary>
    public override object GetPropertyValue(string PropertyName)
    {
      object oRetValue = null;

      switch (PropertyName)
      {
        case "Resolution":
          oRetValue = Resolution;
          break;
      }
      return oRetValue;
    }
    #region IBasicMeasurement members

    public virtual IScanChannelSettings Owner
    {
      get { return this._owner; }
    }

    /// <summary>
    /// Reports eDCVolts. It is virtual so a derived class can report another type.
    /// </summary>
    public virtual enumMeasurementType MeasurementType
    {
      get { return enumMeasurementType.eDCVolts; }
    }

    public virtual double Range
    {
      get
      { return _PropertySetter.GetDoubleProperty("Range", _owner.ChannelNo); }
      set
      {
        _PropertySetter.SetDoubleProperty("Range", value, _owner.ChannelNo);
        // On a simulated device the range is stored first and then auto-range is switched off, so
        // IsAutoRange reads false after a manual range write.
        if(m_IoObject.IsSimulated)
        {
          this.IsAutoRange = false;
        }

      }
    
    }

    public bool IsAutoRange
    {
      get { return _PropertySetter.GetBooleanProperty("AutoRange", _owner.ChannelNo); }
      set { _PropertySetter.SetBooleanProperty("AutoRange", value, _owner.ChannelNo); }
    }
    public virtual string Resolution
    {
      get
      {
        return _PropertySetter.GetStringProperty("Resolution", "", _owner.ChannelNo);
      }
      set
      {
        _PropertySetter.SetStringProperty("Resolution", value, _owner.ChannelNo, false, true);
      }
    }

    #endregion
  }
}
