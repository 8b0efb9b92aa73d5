/*
 * Models one channel of a digitizer module as a proxy whose values are read from and written to
 * the instrument through _PropertySetter, keyed by the channel ID. Init runs only when the module
 * is both an internal DMM and a digitizer. It builds a measurement object for the current
 * function, records which functions have setting blocks, and creates signal, sampling and trigger
 * objects for the blocks present. The function setters write to the instrument first and then
 * rebuild the measurement object through SetMeasurmentBlock, so Measurement follows the last
 * function set. SCDChannelNo caches a channel number parsed from the module-level Function reply,
 * and MeasurementTypeForSCD writes to that channel.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
	internal class DigiChannelSetting : ChannelSettings, IDigiChannelSettings, IChannelSettings, IBasicSettings
	{
		/// <summary>
		/// Current measurement object. It is null until Init or a function setter builds it, and it
		/// is replaced whole on each SetMeasurmentBlock call.
		/// </summary>
		private DigitalSignalBaseMeasurement _basicMeasurement;

		private DigiSignal _digitizerSignalSetting;

		private DigiSampling _digitizerSamplingSetting;

		private DigiTrigger _digitizerTriggerSetting;

		/// <summary>
		/// Null until Init runs on a module that is both an internal DMM and a digitizer.
		/// </summary>
		private List<enumMeasurementType> _suportedFunctions;

		/// <summary>
		/// Cached SCD channel number, where 0 means none. Init resets it, and on a simulated device
		/// the getter returns it without querying.
		/// </summary>
		private int _scdChannel;

		public DigiChannelSetting(IModuleSettings module, Device IoObject, SettingBlock oParentBlock, string ChannelName)
			: base(module, IoObject, oParentBlock, ChannelName)
		{
		}

		public virtual string ChannelLabel
		{
			get
			{
				// The label is stored quoted. Doubled quotes are removed first, then any single
				// quotes, so a stored "Probe A" comes back as Probe A.
				return Regex.Replace(Regex.Replace(_PropertySetter.GetStringProperty("ChannelName", "", _nChannelID), "\"\"", ""), "\"", "");
			}
			set
			{
				string quotedLabel = "\"" + value + "\"";
				_PropertySetter.SetStringProperty("ChannelName", quotedLabel, _nChannelID, false, true);
			}
		}

		public virtual int Init()
		{
			int result = 0;
			// With no setting block, nothing is built and the sub-objects and supported list stay
			// null.
			if (_SettingBlock == null)
			{
				return result;
			}
			if (_module.IsInternalDMM && _module.IsDigitizer)
			{
				// The function is read back from the instrument through the MeasurementType
				// getter, so the measurement object matches the instrument's current state.
				SetMeasurmentBlock(MeasurementType);
				AddSuportedFunctions();
				InitSignalTriggerSamplingCond();
			}
			// Reset whichever branch ran, so a re-Init forgets any earlier SCD channel.
			_scdChannel = 0;
			return result;
		}

		private void InitSignalTriggerSamplingCond()
		{
			// Each sub-object is created only when its setting block exists; otherwise the
			// matching property returns null.
			if (_SettingBlock.GetSettingBlock("SignalCondition") != null)
			{
				_digitizerSignalSetting = new DigiSignal(this, m_IoObject, _SettingBlock);
			}
			if (_SettingBlock.GetSettingBlock("SamplingCondition") != null)
			{
				_digitizerSamplingSetting = new DigiSampling(this, m_IoObject, _SettingBlock);
			}
			if (_SettingBlock.GetSettingBlock("TriggerCondition") != null)
			{
				_digitizerTriggerSetting = new DigiTrigger(this, m_IoObject, _SettingBlock);
			}
		}

		private void AddSuportedFunctions()
		{
			// The list is rebuilt on each call, in the order of the checks below.
			_suportedFunctions = new List<enumMeasurementType>();
			if (_SettingBlock.GetSettingBlock("VOLT") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eDCVolts);
			}
			if (_SettingBlock.GetSettingBlock("QBENSTR") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eQBendingStrain);
			}
			if (_SettingBlock.GetSettingBlock("HBENSTR") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eHBendingStrain);
			}
			if (_SettingBlock.GetSettingBlock("HPOISSTR") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eHPoissonStrain);
			}
			if (_SettingBlock.GetSettingBlock("FBENSTR") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eFBendingStrain);
			}
			if (_SettingBlock.GetSettingBlock("FPOISSTR") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eFPoissonStrain);
			}
			if (_SettingBlock.GetSettingBlock("FBENPOISSTR") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eFBenPoissonStrain);
			}
			// Modules in a nonzero slot offer only the voltage and strain functions above. Slot 0
			// also gets current, direct strain, resistance and temperature.
			if (Owner.SlotNo != 0)
			{
				return;
			}
			if (_SettingBlock.GetSettingBlock("CURR") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eDCCurrent);
			}
			if (_SettingBlock.GetSettingBlock("DSTR") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eDirectStrain);
			}
			if (_SettingBlock.GetSettingBlock("FDSTR") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eFDirectStrain);
			}
			if (_SettingBlock.GetSettingBlock("RES") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eOhms2W);
			}
			if (_SettingBlock.GetSettingBlock("FRES") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eOhms4W);
			}
			if (_SettingBlock.GetSettingBlock("TEMP2WRTD") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eTemp2WRTD);
			}
			if (_SettingBlock.GetSettingBlock("TEMP4WRTD") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eTemp4WRTD);
			}
			if (_SettingBlock.GetSettingBlock("TEMPTHERM") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eTempTherm);
			}
			if (_SettingBlock.GetSettingBlock("TEMP4WTHERM") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eTemp4WTherm);
			}
			if (_SettingBlock.GetSettingBlock("TEMP") != null)
			{
				_suportedFunctions.Add(enumMeasurementType.eTemp);
			}
		}

		public int PowerCoupleChannel
		{
			get
			{
				// This needs the module to have at least three channels. A channel ending in 02
				// pairs with the first channel and one ending in 04 with the third. For example,
				// channel 102 returns Channels[0].ChannelNo when that channel measures DC volts
				// with power analysis on.
				IDigiChannelSettings firstChannel = (IDigiChannelSettings)_module.Channels[0];
				IDigiChannelSettings thirdChannel = (IDigiChannelSettings)_module.Channels[2];
				if (ChannelNo % 100 == 2 && firstChannel.MeasurementType == enumMeasurementType.eDCVolts && (firstChannel.Measurement as IDigiVoltMeasurement).IsPowerAnalysis)
				{
					return firstChannel.ChannelNo;
				}
				if (ChannelNo % 100 == 4 && thirdChannel.MeasurementType == enumMeasurementType.eDCVolts && (thirdChannel.Measurement as IDigiVoltMeasurement).IsPowerAnalysis)
				{
					return thirdChannel.ChannelNo;
				}
				// -1 means no power-coupled partner.
				return -1;
			}
		}

		public int SCDChannelNo
		{
			get
			{
				// A simulated device has no Function reply to parse, so the cached value is used.
				if (m_IoObject.IsSimulated)
				{
					return _scdChannel;
				}
				// Queried on channel ID 0, a module-level reply. "(@)" is an empty channel list
				// and maps to 0.
				string functionReply = _PropertySetter.GetStringProperty("Function", "", 0);
				if (functionReply == "(@)")
				{
					_scdChannel = 0;
					return _scdChannel;
				}
				// Takes the last comma-separated entry and trims parentheses and @. For example,
				// "(@101,102)" gives "102)", then "102", then 102. A non-numeric entry makes
				// Convert.ToInt32 throw.
				string[] fields = functionReply.Split(',');
				string lastChannel = fields[fields.Length - 1].Trim('(', '@', ')');
				_scdChannel = Convert.ToInt32(lastChannel);
				return _scdChannel;
			}
			set
			{
				_scdChannel = value;
				// Setting 0 on a real instrument also replaces the owner's scan list with an empty
				// list.
				if (!m_IoObject.IsSimulated && _scdChannel == 0)
				{
					_module.Owner.ScanList = new List<int>();
				}
			}
		}

		public IDigiSignalBaseMeasurement Measurement => _basicMeasurement;

		public enumMeasurementType MeasurementType
		{
			get
			{
				// Temperature functions are refined by probe type, so a generic temperature reply
				// becomes the specific thermistor, RTD or thermocouple variant.
				enumMeasurementType measurementType = (enumMeasurementType)_PropertySetter.GetEnumProperty("Function", typeof(enumMeasurementType), _nChannelID);
				if (DAQUtility.IsTempFunction(measurementType))
				{
					measurementType = GetProbeFunction(measurementType);
				}
				return measurementType;
			}
			set
			{
				// The write comes before the block rebuild. If the write throws, the block is not
				// rebuilt unless the error code is -221.
				try
				{
					_PropertySetter.SetEnumProperty("Function", value, _nChannelID, true, true);
					SetMeasurmentBlock(value);
				}
				catch (BenchVueException ex)
				{
					// For -221, the block is rebuilt for the requested value and only the message
					// is logged. The proxy's measurement object then matches the request even
					// though the instrument raised the error.
					if (ex.ErrorCode == -221)
					{
						SetMeasurmentBlock(value);
						BenchVueLogger.Instance.LogError(ex.Message);
					}
					else
					{
						throw;
					}
				}
			}
		}

		public enumMeasurementType MeasurementTypeForSCD
		{
			get
			{
				// Before any measurement block exists, this returns DC volts without querying. Any
				// exception while reading also falls back to DC volts.
				if (_basicMeasurement == null)
				{
					return enumMeasurementType.eDCVolts;
				}
				enumMeasurementType measurementType = enumMeasurementType.eDCVolts;
				try
				{
					measurementType = (enumMeasurementType)_PropertySetter.GetEnumProperty("Function", typeof(enumMeasurementType), _nChannelID);
					if (DAQUtility.IsTempFunction(measurementType))
					{
						measurementType = GetProbeFunction(measurementType);
					}
				}
				catch
				{
					measurementType = enumMeasurementType.eDCVolts;
				}
				return measurementType;
			}
			set
			{
				try
				{
					// Temperature functions are written as a probe type on the SCD channel instead
					// of through Function. Other functions write Function to _scdChannel, not to
					// this channel's ID.
					if (DAQUtility.IsTempFunction(value))
					{
						SetTempMeasurement(value, _scdChannel);
					}
					else
					{
						_PropertySetter.SetEnumProperty("Function", value, _scdChannel, false, false);
					}
					SetMeasurmentBlock(value);
				}
				catch (BenchVueException ex)
				{
					if (ex.ErrorCode == -221)
					{
						SetMeasurmentBlock(value);
						BenchVueLogger.Instance.LogError(ex.Message);
					}
					else
					{
						throw;
					}
				}
			}
		}

		private enumMeasurementType GetProbeFunction(enumMeasurementType eType)
		{
			enumMeasurementType result = eType;
			// Probe types not listed leave eType unchanged. Thermocouple and default probes both
			// map to the generic temperature function.
			switch ((enumTemProbeType)_PropertySetter.GetEnumProperty("TempProbe", typeof(enumTemProbeType), _nChannelID))
			{
			case enumTemProbeType.eTHER:
				result = enumMeasurementType.eTempTherm;
				break;
			case enumTemProbeType.eFTHER:
				result = enumMeasurementType.eTemp4WTherm;
				break;
			case enumTemProbeType.eRTD:
				result = enumMeasurementType.eTemp2WRTD;
				break;
			case enumTemProbeType.eFRTD:
				result = enumMeasurementType.eTemp4WRTD;
				break;
			case enumTemProbeType.eTC:
			case enumTemProbeType.eDEF:
				result = enumMeasurementType.eTemp;
				break;
			}
			return result;
		}

		private void SetTempMeasurement(enumMeasurementType measType, int channId)
		{
			// This mostly inverts GetProbeFunction. Generic temperature always writes the
			// thermocouple probe, never the default one. Non-temperature types write nothing.
			switch (measType)
			{
			case enumMeasurementType.eTemp:
				_PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.eTC, channId, false, false);
				break;
			case enumMeasurementType.eTempTherm:
				_PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.eTHER, channId, false, false);
				break;
			case enumMeasurementType.eTemp4WTherm:
				_PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.eFTHER, channId, false, false);
				break;
			case enumMeasurementType.eTemp2WRTD:
				_PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.eRTD, channId, false, false);
				break;
			case enumMeasurementType.eTemp4WRTD:
				_PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.eFRTD, channId, false, false);
				break;
			}
		}

		internal void SetMeasurmentBlock(enumMeasurementType eMeasType)
		{
			// A new object is built on each call, bound to this channel and its setting block. Any
			// type not listed keeps the previous measurement object, which may be null.
			switch (eMeasType)
			{
			case enumMeasurementType.eDCVolts:
				_basicMeasurement = new DigitizerVoltMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eDCCurrent:
				_basicMeasurement = new DigitizerCurrentDCMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eQBendingStrain:
				_basicMeasurement = new DigitizerQuaterStrainMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eHBendingStrain:
				_basicMeasurement = new DigitizerHalfBendingStrainMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eHPoissonStrain:
				_basicMeasurement = new DigitizerHalfPoisonStrainMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eFPoissonStrain:
				_basicMeasurement = new DigitizerFullPoisonStrainMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eFBendingStrain:
				_basicMeasurement = new DigitizerFullBendingStrainMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eFBenPoissonStrain:
				_basicMeasurement = new DigitizerFullBendingPoisonStrainMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eDirectStrain:
				_basicMeasurement = new DigitizerDirect2Wire(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eFDirectStrain:
				_basicMeasurement = new DigitizerDirect4Wire(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eOhms2W:
				_basicMeasurement = new DigitizerOhm2WireMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eOhms4W:
				_basicMeasurement = new DigitizerOhm4WireMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eTemp2WRTD:
				_basicMeasurement = new DigitizerTempRTD2WireMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eTemp4WRTD:
				_basicMeasurement = new DigitizerTempRTD4WireMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eTempTherm:
				_basicMeasurement = new DigitizerTempTherm2WireMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eTemp4WTherm:
				_basicMeasurement = new DigitizerTempTherm4WireMeasurement(this, m_IoObject, _SettingBlock);
				break;
			case enumMeasurementType.eTemp:
				_basicMeasurement = new DigitizerTempCoupleMeasurement(this, m_IoObject, _SettingBlock);
				break;
			}
		}

		/// <summary>
		/// These four return whatever Init built, null if it skipped them or has not run.
		/// </summary>
		public IDigiSampling Sampling => _digitizerSamplingSetting;

		public IDigiSignalCondition SignalCondition => _digitizerSignalSetting;

		public List<enumMeasurementType> SupportedFunctions => _suportedFunctions;

		public IDigiTrigger TriggerCondition => _digitizerTriggerSetting;
	}
}
