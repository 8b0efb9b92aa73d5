/*
 * Covers the rest of the DAQ proxy against a Rig: alarm limits and digital pattern alarms, labels
 * and relays, and the 34952A digital, totalizer and DAC channels. It also covers computed
 * channels, digitizer and SCD data, the monitor, the status-polling event, operations reached
 * through PerformMiscOperation, stored states, auto-zero, strain offset and odometer counts.
 * ScanOnce runs one scan over the given channels, and Misc wraps PerformMiscOperation so every
 * call must return 0. The dictionaries given to a Rig map channel numbers to the values later read
 * back by scans, the monitor, the digitizer and the offset query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Xunit;

namespace Keysight.BenchVue.Common.DataloggerProxy.Tests
{
    public class RemainingJobsTests
    {
        /// <summary>
        /// Sets the scan list, arms the scan and resets fetch state in that order, then fetches up
        /// to 100 readings.
        /// </summary>
        static MeasurementData[] ScanOnce(DAQ daq, params int[] channels)
        {
            daq.ScanList = channels.ToList();
            IMeasurementScan scan = daq.MeasurementScanSystem;
            scan.InitMeasurement();
            scan.InitializeVariablesForFetchingData();
            return scan.GetScanData(100);
        }

        /// <summary>
        /// value is passed by reference, and whatever the operation leaves in it is returned. slot
        /// defaults to "DMM"; calls that address a slot or channel pass "1" or "101" instead.
        /// </summary>
        static object Misc(DAQ daq, enumMiscIOCall call, object value = null, string slot = "DMM")
        {
            Assert.Equal(0, daq.PerformMiscOperation(call, ref value, true, slot));
            return value;
        }

        [Fact]
        public void AlarmLimitsSourceAndAnAlarmedReading()
        {
            using (var rig = Rig.Daq970A(new Dictionary<int, double> { { 101, 3.5 }, { 102, 1.5 } }))
            {
                // Limits are set on channel 101 only: low 1 and high 2, both enabled.
                IAlarmSettings alarm = rig.Channel<IScanChannelSettings>(1, 0).AlarmSettings;
                alarm.AlarmLowLimit = 1;
                alarm.AlarmUpperLimit = 2;
                alarm.IsAlarmLowEnable = true;
                alarm.IsAlarmUpperEnable = true;
                alarm.AlarmType = enumAlarmType.eAlarm2;
                Assert.Equal(1, alarm.AlarmLowLimit);
                Assert.Equal(2, alarm.AlarmUpperLimit);
                Assert.True(alarm.IsAlarmLowEnable && alarm.IsAlarmUpperEnable);
                Assert.Equal(enumAlarmType.eAlarm2, alarm.AlarmType);

                // 101 reads 3.5, above its upper limit of 2, and reports alarm 2 as set by
                // eAlarm2. 102 has no limits and reports 0.
                MeasurementData[] readings = ScanOnce(rig.Daq, 101, 102);
                Assert.Equal(new[] { 2, 0 }, readings.Select(r => r.Alarm));

                // A channel in no alarm reads the default, and nothing is left in the error queue.
                Assert.Equal(default(enumAlarmType), rig.Channel<IScanChannelSettings>(1, 1).AlarmSettings.AlarmType);
                Assert.Equal("+0,\"No error\"", rig.Instrument.Handle("SYST:ERR?"));
            }
        }

        [Fact]
        public void DigitalPatternAlarmOn34952A()
        {
            using (var rig = new Rig("34980A", new Dictionary<int, string> { { 2, "34952A" } }))
            {
                // The cast fails unless the channel's AlarmSettings is the 34980A digital type.
                var alarm = (IAlarmSettingDigital34980A)rig.Channel<IScanChannelSettings>(2, 0).AlarmSettings;
                alarm.PatternCompData = 0x0F;
                alarm.PatternCompMask = 0xFF;
                alarm.PatternCompDataWord = 0xF0F0;
                alarm.PatternCompMaskLWord = 0xFFFF0000;
                alarm.PatternCompType = enumAlarmTestType.eNotEqual;
                alarm.IsPatternCompEnable = true;
                // Every pattern field round-trips unchanged, including the 32-bit mask 0xFFFF0000.
                Assert.Equal(0x0Fu, alarm.PatternCompData);
                Assert.Equal(0xFFu, alarm.PatternCompMask);
                Assert.Equal(0xF0F0u, alarm.PatternCompDataWord);
                Assert.Equal(0xFFFF0000u, alarm.PatternCompMaskLWord);
                Assert.Equal(enumAlarmTestType.eNotEqual, alarm.PatternCompType);
                Assert.True(alarm.IsPatternCompEnable);
            }
        }

        [Fact]
        public void ChannelLabelAndSwitches()
        {
            using (var rig = Rig.Daq970A())
            {
                var channel = rig.Channel<IDAQ970ScanChannelSettings>(1, 0);
                channel.ChannelLabel = "Inlet";
                Assert.Equal("Inlet", channel.ChannelLabel);
            }
            using (var rig = new Rig("34970A", new Dictionary<int, string> { { 2, "34903A" } }))
            {
                // Closes and reopens the first channel on the 34903A that reports IsNormalSwitch.
                ISwitchSettings relay = rig.Module(2).Channels.OfType<ISwitchSettings>().First(s => s.IsNormalSwitch);
                relay.IsClosed = true;
                Assert.True(relay.IsClosed);
                relay.IsClosed = false;
                Assert.False(relay.IsClosed);
            }
        }

        [Fact]
        public void SwitchesOnScanModulesWithTheDmmOff()
        {
            // Both rigs are built before the loop, each with the extra command "INST:DMM 0", and
            // each is disposed by the using inside the loop.
            foreach (var rig in new[] { Rig.Daq970A(null, "INST:DMM 0"), new Rig("34972A", new Dictionary<int, string> { { 1, "34908A" } }, null, "INST:DMM 0") })
            {
                using (rig)
                {
                    // The relay checked is channel 103 on the DAQ970A and 101 on the 34972A.
                    int number = rig.Daq.InstrumentName == "DAQ970A" ? 103 : 101;
                    var relay = (ISwitchSettings)rig.Module(1).Channels.First(c => c.ChannelNo == number);
                    relay.IsClosed = true;
                    // The instrument itself is asked whether the relay is closed, not only the
                    // proxy.
                    Assert.Equal("1", rig.Instrument.Handle("ROUT:CLOS? (@" + number + ")"));
                    Assert.True(relay.IsClosed);
                    relay.IsClosed = false;
                    Assert.False(relay.IsClosed);
                }
            }
        }

        [Fact]
        public void DigitalPortsDacAndTotalizerOn34980A()
        {
            using (var rig = new Rig("34980A", new Dictionary<int, string> { { 2, "34952A" } }, new Dictionary<int, double> { { 2001, 170 } },
                "SOUR:FUNC CURR,(@2005)", "FUNC DAC:SENS,(@2007)"))
            {
                // Indexes 0 to 6 are channels 2001 to 2007, and 2001 reads 170.
                IDigital34980ScanChannelSettings[] ports = Enumerable.Range(0, 7).Select(i => rig.Channel<IDigital34980ScanChannelSettings>(2, i)).ToArray();
                ports[0].MeasurementType = enumMeasurementType.eRead8Bit;
                ports[1].MeasurementType = enumMeasurementType.eWrite8Bit;
                Assert.Equal(enumMeasurementType.eRead8Bit, ports[0].MeasurementType);
                Assert.Equal(enumMeasurementType.eWrite8Bit, ports[1].MeasurementType);
                Assert.Equal("170", ((IDigitalRead8Bit)ports[0].Measurement).ReadDigitalData);
                ((IDigitalWrite8Bit)ports[1].Measurement).DigitalOutputData = 0x55;
                Assert.Equal(0x55u, ((IDigitalWrite8Bit)ports[1].Measurement).DigitalOutputData);

                ((I34980DigitalRead)ports[0].Measurement).PortWidth = enumDigitalPortWidth.eWord;
                // Widening 2001 to a word groups 2002 into it, so ports[1] reports 2001 as its
                // group while 2003 stays ungrouped at −1.
                Assert.Equal(2001, ports[1].GroupedChannelNo);
                Assert.Equal(-1, ports[2].GroupedChannelNo);

                // ports[4] is channel 2005, used here as a totalizer that counts falling edges.
                ports[4].MeasurementType = enumMeasurementType.eTotalizeReset;
                Assert.Equal(enumMeasurementType.eTotalizeReset, ports[4].MeasurementType);
                ((ITotalizeBaseMeasurement)ports[4].Measurement).EdgeToCount = enumTotalieSlopeType.eFall;
                Assert.Equal(enumTotalieSlopeType.eFall, ((ITotalizeBaseMeasurement)ports[4].Measurement).EdgeToCount);

                // ports[5] is channel 2006 and becomes a voltage DAC write. ports[6] is 2007, and
                // the channel two below it is 2005, whose source function the Rig's setup command
                // made current.
                ports[5].MeasurementType = enumMeasurementType.eDACWriteVolt;
                ((IDACWriteVolt)ports[5].Measurement).DACVoltage = 2.5;
                Assert.Equal(2.5, ((IDACWriteVolt)ports[5].Measurement).DACVoltage);
                Assert.Equal(enumMeasurementType.eDACWriteVolt, ports[5].MeasurementType);
                // A DAC read channel follows the write type of the channel two below it.
                Assert.Equal(enumMeasurementType.eDACReadCurr, ports[6].MeasurementType);
            }
        }

        [Fact]
        public void ComputedChannels()
        {
            // The extra command gives channel 402 the expression 1/(@103), which the proxy is
            // expected to read back as a fraction over 103.
            using (var rig = Rig.Daq970A(null, "CALC:COMP:EXPR \"1/(@103)\",(@402)"))
            {
                // Slot 4 holds the computed channels, and index 0 is channel 401.
                var sum = rig.Channel<IComputedChannelSettings>(4, 0);
                sum.ApplyExpression(enumComputedExpression.eADD, new List<string> { "101", "102" });
                Assert.Equal(enumComputedExpression.eADD, sum.ComputedExpression);
                Assert.Equal(new[] { "101", "102" }, sum.ArgsList);
                Assert.Equal(new[] { "101", "102" }, sum.ChannelIDArgs);
                // The proxy writes the sum to the instrument as (@101)+(@102).
                Assert.Equal("(@101)+(@102)", rig.Daq.Query("CALC:COMP:EXPR? (@401)"));

                var inverse = rig.Channel<IComputedChannelSettings>(4, 1);
                Assert.Equal(enumComputedExpression.eFRACTION, inverse.ComputedExpression);
                Assert.Equal(new[] { "103" }, inverse.ArgsList);

                var power = rig.Channel<IComputedChannelSettings>(4, 4);
                // For a power, the second argument is the exponent 2, not a channel. ChannelIDArgs
                // therefore keeps only 101, while ArgsList keeps both.
                power.ApplyExpression(enumComputedExpression.ePOWER, new List<string> { "101", "2" });
                Assert.Equal(enumComputedExpression.ePOWER, power.ComputedExpression);
                Assert.Equal(new[] { "101", "2" }, power.ArgsList);
                Assert.Equal(new[] { "101" }, power.ChannelIDArgs);

                IScanChannelSettings scan = rig.Channel<IScanChannelSettings>(1, 0);
                // Scan channel 101 switches to the built-in computed function, and its Range is
                // written and read back through Measurement.
                scan.MeasurementType = enumMeasurementType.eBuiltInComputed;
                scan.Measurement.Range = 5;
                Assert.Equal(enumMeasurementType.eBuiltInComputed, scan.Measurement.MeasurementType);
                Assert.Equal(5, scan.Measurement.Range);
            }
        }

        [Fact]
        public void DigitizerAndScd()
        {
            // The digitizer module is in slot 3. Channel 301 starts at 2 and 101 at 7, and both
            // sample runs below count up by one from there.
            using (var rig = new Rig("DAQ970A", new Dictionary<int, string> { { 1, "DAQM901A" }, { 3, "DAQM909A" } }, new Dictionary<int, double> { { 301, 2 }, { 101, 7 } }))
            {
                rig.Daq.DigitizerScanList = new List<int> { 301, 302 };
                Assert.Equal(new[] { 301, 302 }, rig.Daq.DigitizerScanList);

                var digitizer = rig.Channel<IDigiChannelSettings>(3, 0);
                digitizer.Sampling.SampleCount = 4;
                digitizer.Sampling.SampleRate = 100;
                digitizer.SignalCondition.InputCoupling = enumDigiCoupling.eAC;
                digitizer.TriggerCondition.TriggerCount = 2;
                digitizer.TriggerCondition.TriggerSlope = enumDigiSlope.eNeg;
                digitizer.TriggerCondition.TriggerLevel = 0.5f;
                Assert.Equal(4, digitizer.Sampling.SampleCount);
                Assert.Equal(100, digitizer.Sampling.SampleRate);
                Assert.Equal(enumDigiCoupling.eAC, digitizer.SignalCondition.InputCoupling);
                Assert.Equal(enumDigiSlope.eNeg, digitizer.TriggerCondition.TriggerSlope);
                Assert.Equal(0.5f, digitizer.TriggerCondition.TriggerLevel);

                IMeasurementScan scan = rig.Daq.MeasurementScanSystem;
                // Starting one second early leaves slack when the trigger time is checked against
                // a window.
                DateTime started = DateTime.Now.AddSeconds(-1);
                scan.InitMeasurementDigitizer("(@301)");
                Assert.True(scan.IsDigitizingRunningOnIntrument);
                // Two records, matching the trigger count of 2 set above.
                Assert.Equal(2, scan.GetRecords(301));
                // RawData holds 4-byte floats with unit "float", and this call yields four
                // samples, 2 to 5.
                DigitizerRawData record = scan.GetDigitizerData(0, 3, 1, 301);
                Assert.Equal("float", record.Unit);
                Assert.Equal(new[] { 2f, 3f, 4f, 5f }, Enumerable.Range(0, 4).Select(i => BitConverter.ToSingle(record.RawData, 4 * i)));
                Assert.InRange(scan.DigitizerTriggerTime(301, 1), started, DateTime.Now);
                scan.AbortInstrumentDigitizing();
                Assert.False(scan.IsDigitizingRunningOnIntrument);

                // Slot 0 is the SCD; its channel number stays 0 until it is set to 101.
                var scd = rig.Channel<IDigiChannelSettings>(0, 0);
                Assert.Equal(0, scd.SCDChannelNo);
                scd.SCDChannelNo = 101;
                Assert.Equal(new[] { enumMeasurementType.eDCVolts, enumMeasurementType.eDCCurrent, enumMeasurementType.eTemp }, scd.SupportedFunctions.ToArray());
                // Each supported function is set and read back, ending on DC volts.
                foreach (enumMeasurementType type in new[] { enumMeasurementType.eDCCurrent, enumMeasurementType.eTemp, enumMeasurementType.eDCVolts })
                {
                    scd.MeasurementTypeForSCD = type;
                    Assert.Equal(type, scd.MeasurementTypeForSCD);
                }
                Assert.Equal(101, scd.SCDChannelNo);
                scan.InitMeasurement();
                // SCD data are 8-byte doubles with unit "double": three readings, 7, 8 and 9, from
                // channel 101.
                DigitizerRawData scdData = scan.GetSCDData(0, 2, 101);
                Assert.Equal("double", scdData.Unit);
                Assert.Equal(new[] { 7.0, 8.0, 9.0 }, Enumerable.Range(0, 3).Select(i => BitConverter.ToDouble(scdData.RawData, 8 * i)));
                Assert.Equal(scan.ScanStartTime, scan.SCDTriggerTime());
            }
        }

        [Fact]
        public void MonitorChannelModeAndData()
        {
            using (var rig = Rig.Daq970A(new Dictionary<int, double> { { 102, 4.25 } }))
            {
                IMonitor monitor = rig.Daq.Monitor;
                // Channel 102 reads 4.25, which MonitorData returns once monitoring is on.
                monitor.MonitorChannel = 102;
                monitor.MonitorMode = true;
                Assert.Equal(102, monitor.MonitorChannel);
                Assert.True(monitor.MonitorMode);
                Assert.Equal(4.25, monitor.MonitorData);
            }
        }

        [Fact]
        public void StatusPollingReportsInstrumentChangesAndALostConnection()
        {
            using (var rig = Rig.Daq970A())
            {
                var events = new List<HWStatus>();
                var seen = new AutoResetEvent(false);
                // Events may arrive from the polling task, so the list is locked and seen wakes
                // the waiting test.
                rig.Daq.HWStatusEvent += (sender, e) => { lock (events) { events.Add(((HWStatusEventArgs)e).HWStatus); } seen.Set(); };

                // The polling task arms the operation register before it watches it.
                for (int i = 0; i < 50 && rig.Instrument.Handle("STAT:OPER:ENAB?") == "0"; i++)
                {
                    Thread.Sleep(100);
                }
                // The loop above waits up to 50 × 100 ms = 5 s for a nonzero enable mask. A range
                // change made directly on the instrument must then raise exactly one
                // ConfigurationChanged.
                rig.Instrument.Handle("VOLT:RANG 1,(@101)");
                Assert.True(seen.WaitOne(5000));
                Assert.Equal(HWStatus.ConfigurationChanged, events.Single());

                rig.Daq.StopStatusRegisterPooling();
                // The wait lets the stopped task finish its current interval, so the next change
                // must raise no event.
                Thread.Sleep(1500);
                rig.Instrument.Handle("VOLT:RANG 10,(@101)");
                Assert.False(seen.WaitOne(1500));

                rig.Daq.StartStatusRegisterPooling();
                Thread.Sleep(300);
                // Disposing the instrument side while polling runs must be reported as
                // HardwareDisconnected.
                rig.Instrument.Dispose();
                Assert.True(seen.WaitOne(5000));
                Assert.Equal(HWStatus.HardwareDisconnected, events.Last());
            }
        }

        [Fact]
        public void StatusPollingStopsAfterASuspendAndResume()
        {
            using (var rig = Rig.Daq970A())
            {
                var seen = new ManualResetEvent(false);
                rig.Daq.HWStatusEvent += (sender, e) => seen.Set();
                rig.Daq.SuspendConnection();
                rig.Daq.ResumeConnection();
                // The suspended polling task's thread ends within one poll interval.
                Thread.Sleep(1500);
                rig.Daq.StopStatusRegisterPooling();
                Thread.Sleep(1500);
                // Clears any event raised before polling stopped, so only a change made afterwards
                // could set it.
                seen.Reset();
                rig.Instrument.Handle("VOLT:RANG 1,(@101)");
                Assert.False(seen.WaitOne(2000));
            }
        }

        [Fact]
        public void FrontPanelTimeAndCalibration()
        {
            using (var rig = Rig.Daq970A())
            {
                Misc(rig.Daq, enumMiscIOCall.eSet_FrontPanel, false);
                Assert.Equal(false, Misc(rig.Daq, enumMiscIOCall.eGet_FrontPanel));
                // After a time sync, the instrument clock must be within 5 s before and 1 s after
                // now.
                Misc(rig.Daq, enumMiscIOCall.eSync_InstTime);
                Assert.InRange((DateTime)Misc(rig.Daq, enumMiscIOCall.eGet_InstTime), DateTime.Now.AddSeconds(-5), DateTime.Now.AddSeconds(1));
                Assert.InRange((DateTime)Misc(rig.Daq, enumMiscIOCall.eGetCalDateTime), DateTime.Now.AddMinutes(-10), DateTime.Now);
                Assert.Equal(23.0, Misc(rig.Daq, enumMiscIOCall.eGetCalTemp));
                // The ACAL operations address slot "1". Applying leaves 0.0 in value, and the ACAL
                // time must fall within the last 5 s.
                Assert.Equal(0.0, Misc(rig.Daq, enumMiscIOCall.eApplyACAL, null, "1"));
                Assert.InRange((DateTime)Misc(rig.Daq, enumMiscIOCall.eGetACalDateTime, null, "1"), DateTime.Now.AddSeconds(-5), DateTime.Now);
                Assert.Equal(23.0, Misc(rig.Daq, enumMiscIOCall.eGetACalTemp, null, "1"));
                var screen = (byte[])Misc(rig.Daq, enumMiscIOCall.eGetCurrentScreen);
                Assert.Equal((byte)'B', screen[0]);
                Assert.Equal(0, screen[screen.Length - 2]);
            }
        }

        [Fact]
        public void HardwareAlarmsAndTheAlarmQueue()
        {
            using (var rig = Rig.Daq970A(new Dictionary<int, double> { { 101, 3.5 } }))
            {
                Misc(rig.Daq, enumMiscIOCall.eSet_HWAlarmTrack, true);
                Assert.Equal(true, Misc(rig.Daq, enumMiscIOCall.eGet_HWAlarmTrack));
                Misc(rig.Daq, enumMiscIOCall.eSet_HWAlarmLow, false);
                Assert.Equal(false, Misc(rig.Daq, enumMiscIOCall.eGet_HWAlarmLow));
                Misc(rig.Daq, enumMiscIOCall.eClear_Alarm, 1);
                Misc(rig.Daq, enumMiscIOCall.eClear_Alarm, 0);

                IAlarmSettings alarm = rig.Channel<IScanChannelSettings>(1, 0).AlarmSettings;
                alarm.AlarmUpperLimit = 2;
                alarm.IsAlarmUpperEnable = true;
                alarm.AlarmType = enumAlarmType.eAlarm1;
                // 101 reads 3.5, over its limit of 2, with alarm 1, so the queue entry ends with
                // 101, 2 and 1.
                ScanOnce(rig.Daq, 101);
                string[] entry = ((string)Misc(rig.Daq, enumMiscIOCall.eGet_Alarm)).Split(',');
                Assert.Equal(new[] { "101", "2", "1" }, entry.Skip(entry.Length - 3));
                // A second alarmed scan queues another entry, and clearing the queue leaves an
                // entry ending in three zeros.
                ScanOnce(rig.Daq, 101);
                Misc(rig.Daq, enumMiscIOCall.eClearAlarmQueue);
                Assert.EndsWith(",0,0,0", (string)Misc(rig.Daq, enumMiscIOCall.eGet_Alarm));
            }
        }

        [Fact]
        public void InstrumentStates()
        {
            using (var rig = Rig.Daq970A())
            {
                rig.Daq.Trigger.TriggerCount = 7;
                // State 1 is named, then stored while the trigger count is 7. Recalling it after a
                // change to 3 must restore 7.
                Misc(rig.Daq, enumMiscIOCall.eSet_StateName, new InstrumentStateItem { StateNo = 1, StateName = "Bench" });
                var stored = (InstrumentStateItem)Misc(rig.Daq, enumMiscIOCall.eState_Store, new InstrumentStateItem { StateNo = 1 });
                Assert.True(stored.ValidState);
                rig.Daq.Trigger.TriggerCount = 3;
                Misc(rig.Daq, enumMiscIOCall.eState_Recall, new InstrumentStateItem { StateNo = 1 });
                Assert.Equal(7, rig.Daq.Trigger.TriggerCount);

                // The first entry carries the stored name and is valid; the second is not valid.
                var states = ((InstrStateList)Misc(rig.Daq, enumMiscIOCall.eGet_StateList)).StateList.Cast<InstrumentStateItem>().ToArray();
                Assert.Equal("Bench", states[0].StateName);
                Assert.True(states[0].ValidState);
                Assert.False(states[1].ValidState);
            }
        }

        [Fact]
        public void AutoZeroAndUnstrainedOffset()
        {
            using (var rig = Rig.Daq970A(new Dictionary<int, double> { { 101, 0.0015 } }))
            {
                rig.Daq.ScanList = new List<int> { 101, 102 };
                Misc(rig.Daq, enumMiscIOCall.eSet_AutoZero, false);
                Assert.Equal(false, Misc(rig.Daq, enumMiscIOCall.eGet_AutoZero));
                Misc(rig.Daq, enumMiscIOCall.eSet_AutoZero, true);
                Assert.Equal(true, Misc(rig.Daq, enumMiscIOCall.eGet_AutoZero));
                // A 2-wire resistance channel gets the resistance form of the command; the query
                // waits until the instrument has taken it.
                rig.Channel<IScanChannelSettings>(1, 2).MeasurementType = enumMeasurementType.eOhms2W;
                // Only 103 is in the scan list when auto-zero is turned off, so the 2-wire
                // resistance form must reach it.
                rig.Daq.ScanList = new List<int> { 103 };
                Misc(rig.Daq, enumMiscIOCall.eSet_AutoZero, false);
                rig.Daq.Query("*OPC?");
                Assert.Equal("0", rig.Instrument.Handle("RES:ZERO:AUTO? (@103)"));

                object offset = null;
                // The offset for channel 101 comes back as a string equal to its reading 0.0015,
                // parsed with the invariant culture. Setting 0.002 leaves that string in value.
                Assert.Equal(0, rig.Daq.PerformMiscOperation(enumMiscIOCall.eGetUnstrainedOffset, ref offset, true, "101"));
                Assert.Equal(0.0015, double.Parse((string)offset, System.Globalization.CultureInfo.InvariantCulture));
                offset = "0.002";
                Assert.Equal(0, rig.Daq.PerformMiscOperation(enumMiscIOCall.eSetUnstrainedOffset, ref offset, true, "101"));
                Assert.Equal("0.002", offset);
            }
        }

        [Fact]
        public void OdometerCountsLandOnTheirChannels()
        {
            using (var rig = new Rig("DAQ970A", new Dictionary<int, string> { { 1, "DAQM909A" }, { 2, "DAQM901A" } }))
            {
                // The digitizer module is set to scan, so both filters of the odometer must skip it.
                Assert.Equal(0, rig.Daq.SetModule("DAQM909A", enumModuleType.eScanModule, 1));
                // One close and one open of relay 203 add two counts.
                rig.Daq.Command("ROUT:CLOS (@203)");
                rig.Daq.Command("ROUT:OPEN (@203)");
                Misc(rig.Daq, enumMiscIOCall.eUploadODOCount);
                // After the upload, channel 203, the third of slot 2, holds 2 and its neighbours
                // 0.
                Assert.Equal(new long[] { 0, 0, 2, 0 }, rig.Module(2).Channels.Take(4).Select(c => c.Odometer));
            }
        }

        [Fact]
        public void SlipsInTheProxyAreMended()
        {
            using (var rig = new Rig("34970A", new Dictionary<int, string> { { 1, "34901A" } }))
            {
                IScanChannelSettings channel = rig.Channel<IScanChannelSettings>(1, 0);
                // A quarter-bridge bending strain gage factor of 2.1 must reach the instrument
                // unchanged.
                channel.MeasurementType = enumMeasurementType.eQBendingStrain;
                ((IBridgeStrainMeasurement)channel.Measurement).GageFactor = 2.1;
                Assert.Equal("2.1", rig.Daq.Query("QBENSTR:GFAC? (@101)"));

                // A computed channel id is left out of the instrument's scan list without a stray comma.
                rig.Daq.ScanList = new List<int> { 901, 102 };
                // 901 is dropped, leaving only 102.
                Assert.Equal(new[] { 102 }, rig.Daq.ScanList);

                var volts = (IDCVoltMeasurement)rig.Channel<IScanChannelSettings>(1, 1).Measurement;
                volts.IsApertureModeEnabled = true;
                Assert.True(volts.IsApertureModeEnabled);
            }
            using (var rig = Rig.Daq970A())
            {
                // An unknown module name clears the module of that slot, not another array entry.
                rig.Daq.SetModule("NOT-A-MODULE", enumModuleType.eScanModule, 1);
                // Slot 1's entry becomes null while the other entries keep their modules, so the
                // selector has to allow null.
                Assert.Equal(new[] { "SCD", null, "DAQM900A", "DAQ970A Computed Channels" }, rig.Daq.Modules.Select(m => m == null ? null : m.ModuleName));
            }
        }
    }
}
