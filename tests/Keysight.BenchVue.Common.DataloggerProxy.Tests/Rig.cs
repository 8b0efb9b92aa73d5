using System;
using System.Collections.Generic;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.DataloggerProxy.Tests
{
    /// <summary>
    /// The instrument stand-in on a free loopback port and a DAQ connected to it as a host would.
    /// </summary>
    sealed class Rig : IDisposable
    {
        public readonly DAQInstrument Instrument;
        public readonly DAQ Daq = new DAQ();

        public Rig(string model, Dictionary<int, string> modules, Dictionary<int, double> readings = null)
        {
            Instrument = new DAQInstrument(model, modules, readings ?? new Dictionary<int, double>(), "DAQScpiMap.xml");
            Instrument.Start();
            Daq.Initialize(new InstrumentResource("TCPIP0::127.0.0.1::" + Instrument.Port + "::SOCKET", model));
        }

        public static Rig Daq970A(Dictionary<int, double> readings = null)
        {
            return new Rig("DAQ970A", new Dictionary<int, string> { { 1, "DAQM901A" }, { 3, "DAQM900A" } }, readings);
        }

        public void Dispose()
        {
            Daq.Close();
            Instrument.Dispose();
        }
    }
}
