/*
 * Holds a digital channel's measurement settings, reading and writing Range through the inherited
 * _PropertySetter under "Range" and the owner's ChannelNo. Unlike BasicMeasurement, setting Range
 * here never touches auto-range.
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
  class DigitalSignalBaseMeasurement : BasicSettings, IDigiSignalBaseMeasurement
  {
    /// <summary>
    /// Digital channel that supplies ChannelNo to each Range call. It must be set before Range is
    /// read or written.
    /// </summary>
    protected IDigiChannelSettings _owner;
    public DigitalSignalBaseMeasurement(Device IoObject, String BlockName)
      : base(IoObject, BlockName)
		{		
		}
    public DigitalSignalBaseMeasurement(Device IoObject, SettingBlock oParentBlock, String BlockName)
      : base(IoObject, oParentBlock, BlockName)
		{		
		}		
		#region IDigiSignalBaseMeasurement members
	
		public virtual enumMeasurementType MeasurementType 
		{
			get{ return enumMeasurementType.eDCVolts; }
		}

    public virtual IDigiChannelSettings Owner
		{
			get{ return this._owner; }
		}

		public virtual double Range
		{
			get
			{ return _PropertySetter.GetDoubleProperty("Range", _owner.ChannelNo); }
			// Stores the value as given, with no simulated-device special case.
			set
			{ 
				_PropertySetter.SetDoubleProperty("Range", value, _owner.ChannelNo);
			}
		}		
		#endregion
	}
}
