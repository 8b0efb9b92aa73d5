using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.BenchVue.Common.DataloggerProxy;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Xunit;

namespace Keysight.BenchVue.Common.DataloggerProxy.Tests
{
    public class CoreJobsTests
    {
        static DAQInstrument Instrument(string model, Dictionary<int, string> modules, Dictionary<int, double> readings = null)
        {
            var instrument = new DAQInstrument(model, modules, readings ?? new Dictionary<int, double>(), "DAQScpiMap.xml");
            instrument.Start();
            return instrument;
        }

        static DAQ Connect(DAQInstrument instrument, string model)
        {
            var daq = new DAQ();
            daq.Initialize(new InstrumentResource("TCPIP0::127.0.0.1::" + instrument.Port + "::SOCKET", model));
            return daq;
        }

        [Fact]
        public void InitializeDiscoversModulesPerSlot()
        {
            using (var instrument = Instrument("DAQ970A", new Dictionary<int, string> { { 1, "DAQM901A" }, { 3, "DAQM900A" } }))
            {
                DAQ daq = Connect(instrument, "DAQ970A");
                try
                {
                    Assert.Equal(new[] { "DAQM901A", "DAQM900A" }, daq.Modules.Select(m => m.ModuleName));
                    Assert.Equal(new[] { 1, 3 }, daq.Modules.Select(m => m.SlotNo));
                    Assert.Equal(20, daq.Modules[0].Channels.Length);
                    Assert.Equal(301, daq.Modules[1].Channels[0].ChannelNo);
                    Assert.Equal(enumMeasurementType.eDCVolts, ((IScanChannelSettings)daq.Modules[0].Channels[0]).MeasurementType);
                }
                finally
                {
                    daq.Close();
                }
            }
        }
    }
}
