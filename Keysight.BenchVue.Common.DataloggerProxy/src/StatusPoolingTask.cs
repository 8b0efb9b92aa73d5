/*
 * Runs as a background task that first sets up the instrument's standard operation register and
 * then polls its status byte until cancellation. ConfigureRegisters builds an enable mask from the
 * configuration-change and setting-change bit positions, and PoolStatusRegister reads the status
 * byte, sleeping _nPoolRateDelay milliseconds between reads. When the standard operation bit is
 * set, the event register is read and a configuration change is reported to the DAQ unless the
 * device flags that the application made the change itself. Read failures end the loop with a
 * HardwareDisconnected event, after a few retries for one COM error code.
 */
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System;
using System.Threading;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{

    internal class StatusPoolingTask : BaseParallelTask
    {
        private readonly Device _IoObject;
        private readonly Int32 _nPoolRateDelay;
        private readonly IStatusSystemSettings _StatusSystem;
        /// <summary>
        /// Configuration-change bit position captured by ConfigureRegisters; it is -1 before that
        /// or when the block defines none, and while it is -1 no configuration change is reported.
        /// </summary>
        private Int32 _nConfigurationBit;
        private readonly DAQ _oDaq;

        public StatusPoolingTask(DAQ oIDaq, Int32 nPoolRateDelay)
        {
            _oDaq = oIDaq;
            _IoObject = oIDaq.IODevice;
            _nPoolRateDelay = nPoolRateDelay;
            _StatusSystem = oIDaq.StatusSystem;
            _nConfigurationBit = -1;
        }

        /// <summary>
        /// Registers are configured before polling starts, so _nConfigurationBit is known when the
        /// first status byte is checked; polling then runs until cancellation or failure.
        /// </summary>
        protected override void PerformTask()
        {
            ConfigureRegisters();
            PoolStatusRegister();
        }

        public void ConfigureRegisters()
        {
            try
            {
                IStandardOperationRegSettings oWrapper = _StatusSystem.StandardOperationRegister;
                
                if (oWrapper != null)
                {
                    // resetting the event register
                    Int32 nEvent = oWrapper.Event; 
					_nConfigurationBit = oWrapper.ConfigChangeBit;

                    Int32 nEnableEvent = 0;
                    // Bit positions become mask values as powers of two: config bit 5 and setting
                    // bit 9 give 32 + 512 = 544. A setting bit of -1 yields 0.5, which the cast
                    // truncates to 0, so only the config bit is enabled.
                    if (_nConfigurationBit != -1)
                    {
                        nEnableEvent += (Int32)Math.Pow(2, oWrapper.ConfigChangeBit) + (Int32)Math.Pow(2, oWrapper.SettingChangeBit);
                    }
                   
                    // With no configuration bit the mask stays 0 and the enable register is not
                    // written.
                    if (nEnableEvent != 0)
                    {
                        oWrapper.EnableEvent = nEnableEvent;
                    }
                }

                _IoObject.ReadSTB();

                // A leftover true value would make the next detected change be taken as the
                // application's own and ignored.
                _IoObject.IsAppChangeTheConfig = false;
            }
            catch (COMException comEx)
            {
                // Any failure here, COM or otherwise, is traced and reported as
                // HardwareDisconnected only while the device is still open; polling still starts
                // afterwards.
                Trace.WriteLine(comEx.ToString());
                if (_IoObject.IsDeviceOpened)
                {
                    RaiseHWStatusEvent(HWStatus.HardwareDisconnected);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                if (_IoObject.IsDeviceOpened)
                {
                    RaiseHWStatusEvent(HWStatus.HardwareDisconnected);
                }
            }
        }

        // Check the status register for any hardware status change both configuration and alarm
        private void PoolStatusRegister()
        {
			// Retry budget for the COM error code below; it starts at 5 and each successful read
			// resets it to 3. From 3, two failures in a row each wait 500 ms and retry, and the
			// third raises HardwareDisconnected and ends the loop; before the first good read,
			// four retries are allowed.
			Int32 tryLimit = 5; 
            while (!_Token.IsCancellationRequested)
            {
                Int16 nStatusRegisterStatus = 0;
                try
                {
                    // read the status byte to clear the register
                    if (_IoObject != null)
                    {
                        nStatusRegisterStatus = _IoObject.ReadSTB();
                    }
                    Trace.WriteLine(" ************* STB State is : " + nStatusRegisterStatus);
					
                    // A -1 reading is discarded without touching the retry budget or the
                    // registers.
                    if (nStatusRegisterStatus == -1)
                    {
                        continue;
                    }
					tryLimit = 3;
					// Converted to an array of '0' and '1' characters that
					// Check4StandardOperationRegister indexes with the bit position from the
					// status byte settings.
					Char[] cNewArray = DAQUtility.Decimal2Binary(nStatusRegisterStatus);

                    IStandardOperationRegSettings testStateReg = _StatusSystem.StandardOperationRegister;

					// Without a standard operation register there is nothing to check, but the
					// status byte is still read each cycle.
					if (testStateReg != null)
                    {
                        Check4StandardOperationRegister(cNewArray);
                    }
                }
                catch (COMException comEx)
                {
                    if (-2147221489 == comEx.ErrorCode && tryLimit > 0) // (uint) VI_ERROR_NLISTENERS == -2147221489
                    {
						tryLimit--;
						
						if (tryLimit > 0)
						{
							Thread.Sleep(500);
							continue;
						}
						else
						{
							RaiseHWStatusEvent(HWStatus.HardwareDisconnected);
							break;
						}
                    }
					else if (_IoObject != null)
					{
                        // Any other COM error ends polling, reporting HardwareDisconnected only if
                        // the device is still open.
                        if (_IoObject.IsDeviceOpened)
                        {
                            RaiseHWStatusEvent(HWStatus.HardwareDisconnected);
                        }
                        break;
					}
                }
                catch (Exception ex)
                {
                    // Non-COM failures are traced and end polling the same way.
                    Trace.WriteLine(ex.ToString());
                    if (_IoObject != null && _IoObject.IsDeviceOpened)
                    {
                        RaiseHWStatusEvent(HWStatus.HardwareDisconnected);
                    }
                    break;
                }
				
                // Checked again so a cancellation during the read ends the loop without waiting
                // out the delay.
                if (_Token.IsCancellationRequested)
                {
                    break;
                }

                Thread.Sleep(_nPoolRateDelay);
            }
        }

        /// <summary>
        /// Forwards the status and optional value to the DAQ object's own RaiseHWStatusEvent.
        /// </summary>
        public void RaiseHWStatusEvent(HWStatus oHWStatus, Object NewValue = null)
        {
            _oDaq.RaiseHWStatusEvent(oHWStatus, NewValue);
        }

        // Standard Operation Register is describing several hardware events including configuration change and frontpanel setting change
        private void Check4StandardOperationRegister(Char[] STBRegBitArray)
        {
            // Position of the standard operation flag within the status byte, taken from the
            // status byte settings.
            Int32 nStdOpRegBit = _StatusSystem.StatusByteRegister.StdOperationRegBit;
            IStandardOperationRegSettings oOperReg = _StatusSystem.StandardOperationRegister;

            if (STBRegBitArray[nStdOpRegBit] == '1')
            {
                // The event value is fetched through the property setter and converted to the same
                // character form for bit tests.
                Char[] OperRegEventBitArray = DAQUtility.Decimal2Binary(oOperReg.Event);

                if (_nConfigurationBit != -1)
                {
					// For a device whose ModelNo equals the literal, only the configuration bit
					// counts and the application-change flag is not consulted.
					if (_IoObject.ModelNo == "34970A")
					{
						if (OperRegEventBitArray[oOperReg.ConfigChangeBit] == '1')
                        {
							_IoObject.ReleaseKeyboardLock();
                            RaiseHWStatusEvent(HWStatus.ConfigurationChanged);
                        }
						return;
					}
					
                    // && binds tighter than ||: the configuration bit counts only for devices with
                    // Is34980Model, while the setting-change bit counts for any model that defines
                    // it.
                    if (_IoObject.Is34980Model && OperRegEventBitArray[oOperReg.ConfigChangeBit] == '1' ||

                        oOperReg.SettingChangeBit != -1 && OperRegEventBitArray[oOperReg.SettingChangeBit] == '1')
                    {
                        // A change flagged as made by the application is consumed here: the flag
                        // is reset and no event is raised, so one detected change is passed over
                        // per setting of the flag.
                        if (_IoObject.IsAppChangeTheConfig)
                        {
                            _IoObject.IsAppChangeTheConfig = false;

                            // Don't clear config, alarm bits that may be coming from the instrument.
                            Char[] cArrayCopy = DAQUtility.Decimal2Binary(oOperReg.Event);
                            for (int i = 0; i < cArrayCopy.Length && i < OperRegEventBitArray.Length; ++i)
                            {
                                if (cArrayCopy[i] == '1')
                                {
                                    OperRegEventBitArray[i] = '1';
                                }
                            }
                            Trace.WriteLine(" ************* StatusSystem: Configuration Changed ignored");
                        }
                        else
                        {
							// Otherwise the keyboard lock is released before ConfigurationChanged
							// is raised to the DAQ.
							_IoObject.ReleaseKeyboardLock();
                            RaiseHWStatusEvent(HWStatus.ConfigurationChanged);
                        }
                    }
                }
            }
        }
    }
}
