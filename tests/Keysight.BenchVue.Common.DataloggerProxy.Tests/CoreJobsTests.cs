/*
 * Exercises the DAQ data-logger proxy through a Rig that each test creates and disposes. It covers
 * module discovery per slot for two mainframe models, simulated and failing initialisation, module
 * replacement, connection control, raw SCPI commands and errors, and channel, trigger and scan
 * settings. Settings are read back through the proxy and, where it matters, by querying the
 * instrument. The scan test needs the order InitMeasurement, InitializeVariablesForFetchingData,
 * SendManualTrigger, GetScanData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Xunit;

namespace Keysight.BenchVue.Common.DataloggerProxy.Tests
{
    public class CoreJobsTests
    {
        /// <summary>
        /// Finds the module by slot number and casts the channel at the zero-based index. First
        /// throws if no module has that slot, and the cast throws if the channel is not a scan
        /// channel.
        /// </summary>
        static IScanChannelSettings Channel(DAQ daq, int slot, int index)
        {
            return (IScanChannelSettings)daq.Modules.First(m => m.SlotNo == slot).Channels[index];
        }

        [Theory]
        [InlineData("DAQ970A", "DAQM900A", "SCD,DAQM901A,DAQM900A,DAQ970A Computed Channels", "0,1,3,4")]
        [InlineData("34970A", "34908A", "34901A,34908A", "1,3")]
        public void InitializeDiscoversModulesPerSlot(string model, string third, string names, string slots)
        {
            // Slot 1 gets the first listed name that is not SCD, and slot 3 gets the third module.
            // The DAQ970A also reports SCD in slot 0 and computed channels in slot 4; the 34970A
            // reports neither.
            using (var rig = new Rig(model, new Dictionary<int, string> { { 1, names.Split(',').First(n => n != "SCD") }, { 3, third } }))
            {
                Assert.Equal(names.Split(','), rig.Daq.Modules.Select(m => m.ModuleName));
                Assert.Equal(slots.Split(',').Select(int.Parse), rig.Daq.Modules.Select(m => m.SlotNo));
                IModuleSettings first = rig.Daq.Modules.First(m => m.SlotNo == 1);
                Assert.Equal(enumModuleType.eScanModule, first.ModuleType);
                Assert.Equal(20, first.Channels.Length);
                // Channel numbers combine slot and position, so the first channel of slot 3 is
                // 301.
                Assert.Equal(301, rig.Daq.Modules.First(m => m.SlotNo == 3).Channels[0].ChannelNo);
                Assert.Equal(enumMeasurementType.eDCVolts, Channel(rig.Daq, 1, 0).MeasurementType);
            }
        }

        [Fact]
        public void InitializeSimulatedAndUnreachable()
        {
            var daq = new DAQ();
            // The "none" entry leaves its slot without a module, so only the two named modules
            // appear between SCD and the computed channels.
            daq.SetSimulatedModule(new List<string> { "DAQM900A", "none", "DAQM901A" });
            daq.Initialize(new InstrumentResource("", "DAQ970A", true));
            daq.StopStatusRegisterPooling();
            Assert.Equal(new[] { "SCD", "DAQM900A", "DAQM901A", "DAQ970A Computed Channels" }, daq.Modules.Select(m => m.ModuleName));

            // Binding to port 0 picks a free loopback port. Stopping the listener leaves nothing
            // listening there, so the socket connection is refused and Initialize throws with
            // ErrorCode −1.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var error = Assert.Throws<BenchVueException>(() => new DAQ().Initialize(new InstrumentResource("TCPIP0::127.0.0.1::" + port + "::SOCKET", "DAQ970A")));
            Assert.Equal(-1, error.ErrorCode);
        }

        [Fact]
        public void ModulesCanBeListedAndSwapped()
        {
            using (var rig = Rig.Daq970A())
            {
                Assert.Equal(new[] { "DAQM901A", "DAQM900A", "DAQM909A" }, rig.Daq.GetSupportedModules.Select(m => m.ModuleName));
                // Slot 3's module is replaced by name and slot 1 is made inactive; both return 0,
                // while a call for slot 2 returns −1.
                Assert.Equal(0, rig.Daq.SetModule("DAQM901A", enumModuleType.eScanModule, 3));
                Assert.Equal("DAQM901A", rig.Daq.Modules.First(m => m.SlotNo == 3).ModuleName);
                Assert.Equal(0, rig.Daq.SetModule("DAQM901A", enumModuleType.eInactive, 1));
                Assert.False(rig.Daq.Modules.First(m => m.SlotNo == 1).ActiveModuleMode);
                Assert.Equal(-1, rig.Daq.SetModule("DAQM901A", enumModuleType.eScanModule, 2));
            }
        }

        [Fact]
        public void ConnectionControl()
        {
            using (var rig = Rig.Daq970A())
            {
                Assert.True(rig.Daq.IsCompatiblePersonaModel);
                rig.Daq.UnlockFrontPanel();
                rig.Daq.SuspendConnection();
                Assert.True(rig.Daq.IsSuspended);
                rig.Daq.ResumeConnection();
                Assert.False(rig.Daq.IsSuspended);
                rig.Daq.Command("TRIG:COUN 4");
                rig.Daq.ResetDevice();
                // ResetDevice discards the trigger count of 4, leaving 1.
                Assert.Equal("1", rig.Daq.Query("TRIG:COUN?"));
                rig.Daq.Close();
                // After Close, a query returns an empty string instead of throwing.
                Assert.Equal("", rig.Daq.Query("TRIG:COUN?"));
            }
        }

        [Fact]
        public void RawCommandsQueriesAndErrors()
        {
            using (var rig = Rig.Daq970A())
            {
                // The line starting with # is expected to be skipped, and only the two commands
                // after it are checked.
                rig.Daq.WriteCommands(new List<string> { "# not sent", "TRIG:COUN 3", "TRIG:TIM 2" });
                Assert.Equal("3", rig.Daq.Query("TRIG:COUN?"));
                Assert.Equal("2", rig.Daq.Query("TRIG:TIM?"));
                var error = Assert.Throws<BenchVueException>(() => rig.Daq.Command("NO:SUCH:COMMAND 1"));
                // An unknown command makes Command throw, carrying the instrument's error number
                // −113.
                Assert.Equal(-113, error.ErrorCode);

                // The bad header goes straight to rig.Instrument, not through the proxy, so
                // QueryError must find it in the instrument's error queue. message receives only
                // the text, not the number.
                rig.Instrument.Handle("FRONT:PANEL:TYPO");
                string message = "";
                rig.Daq.QueryError(ref message);
                Assert.Equal("Undefined header", message);
            }
        }

        [Fact]
        public void ScanListIsWrittenAndReadBack()
        {
            using (var rig = Rig.Daq970A())
            {
                rig.Daq.ScanList = new List<int> { 101, 302 };
                Assert.Equal(new[] { 101, 302 }, rig.Daq.ScanList);
            }
        }

        [Fact]
        public void ChannelFunctionRangeAndScaling()
        {
            using (var rig = Rig.Daq970A())
            {
                IScanChannelSettings volts = Channel(rig.Daq, 1, 0), temperature = Channel(rig.Daq, 1, 1);
                temperature.MeasurementType = enumMeasurementType.eTemp;
                Assert.Equal(enumMeasurementType.eTemp, temperature.MeasurementType);
                Assert.IsAssignableFrom<ITempMeasurement>(temperature.Measurement);
                Assert.Equal(enumMeasurementType.eDCVolts, volts.MeasurementType);

                var measurement = (IDCVoltMeasurement)volts.Measurement;
                measurement.IsAutoRange = false;
                measurement.Range = 1;
                measurement.Resolution = "0.0001";
                measurement.NPLC = 10;
                Assert.False(measurement.IsAutoRange);
                Assert.Equal(1, measurement.Range);
                Assert.Equal("0.0001", measurement.Resolution);
                Assert.Equal(10, measurement.NPLC);

                volts.Scale.Gain = 2;
                volts.Scale.Offset = -0.5;
                volts.Scale.Label = "s";
                Assert.Equal(2, volts.Scale.Gain);
                Assert.Equal(-0.5, volts.Scale.Offset);
                Assert.Equal("s", volts.Scale.Label);
                // The label "s" shows up on the instrument as the unit SEC.
                Assert.Equal("SEC", rig.Daq.Query("CALC:SCAL:UNIT? (@101)"));
            }
        }

        [Fact]
        public void TriggerCountTimerAndSource()
        {
            using (var rig = Rig.Daq970A())
            {
                ITrigger trigger = rig.Daq.Trigger;
                trigger.TriggerCount = 5;
                Assert.Equal(5, trigger.TriggerCount);
                // The largest int round-trips unchanged.
                trigger.TriggerCount = int.MaxValue;
                Assert.Equal(int.MaxValue, trigger.TriggerCount);
                trigger.TriggerTimer = 0.25;
                Assert.Equal(0.25, trigger.TriggerTimer);
                trigger.TriggerSource = enumTriggerSource.BUS;
                Assert.Equal(enumTriggerSource.BUS, trigger.TriggerSource);
            }
        }

        [Fact]
        public void ScanReturnsOneReadingPerChannel()
        {
            using (var rig = Rig.Daq970A(new Dictionary<int, double> { { 101, 1.5 }, { 102, 23.25 } }))
            {
                // Channel 102 switches to temperature, so its reading carries unit C while 101
                // stays VDC.
                Channel(rig.Daq, 1, 1).MeasurementType = enumMeasurementType.eTemp;
                rig.Daq.ScanList = new List<int> { 101, 102 };
                rig.Daq.Trigger.TriggerSource = enumTriggerSource.BUS;
                rig.Daq.Trigger.TriggerCount = 2;
                IMeasurementScan scan = rig.Daq.MeasurementScanSystem;

                // With a BUS trigger nothing is pending after arming until SendManualTrigger is
                // called.
                Assert.True(scan.InitMeasurement());
                scan.InitializeVariablesForFetchingData();
                Assert.True(scan.IsScanRunningOnInstrument);
                Assert.Equal(0, scan.GetPendingDataCount);
                scan.SendManualTrigger();
                // One trigger scans both listed channels, so two readings are pending.
                Assert.Equal(2, scan.GetPendingDataCount);

                // Up to 10 readings are requested, and both come back in scan-list order, each
                // stamped with ScanStartTime. Fetching them empties the pending count.
                MeasurementData[] readings = scan.GetScanData(10);
                Assert.Equal(new[] { 101, 102 }, readings.Select(r => r.ChannelID));
                Assert.Equal(new[] { 1.5, 23.25 }, readings.Select(r => r.Data));
                Assert.Equal(new[] { "VDC", "C" }, readings.Select(r => r.Unit));
                Assert.All(readings, r => Assert.Equal(0, r.Alarm));
                Assert.All(readings, r => Assert.Equal(scan.ScanStartTime, r.TimeStamp));
                Assert.Equal(0, scan.GetPendingDataCount);

                scan.AbortInstrumentScanning();
                Assert.False(scan.IsScanRunningOnInstrument);
            }
        }
    }
}
