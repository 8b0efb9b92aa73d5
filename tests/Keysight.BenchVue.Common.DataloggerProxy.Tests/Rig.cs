using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy.Tests
{
    /// <summary>
    /// The instrument stand-in on a free loopback port and a DAQ connected to it as a host would.
    /// </summary>
    sealed class Rig : IDisposable
    {
        public readonly DAQInstrument Instrument;
        public readonly DAQ Daq = new DAQ();

        /// <param name="atInstrument">lines applied at the instrument before the DAQ connects</param>
        public Rig(string model, Dictionary<int, string> modules, Dictionary<int, double> readings = null, params string[] atInstrument)
        {
            // A null readings map becomes an empty dictionary, so the instrument is never given
            // null.
            Instrument = new DAQInstrument(model, modules, readings ?? new Dictionary<int, double>(), "DAQScpiMap.xml");
            // The instrument is started before the setup lines are handled and before its Port is
            // read for the resource string.
            Instrument.Start();
            foreach (string line in atInstrument)
            {
                Instrument.Handle(line);
            }
            Daq.Initialize(new InstrumentResource("TCPIP0::127.0.0.1::" + Instrument.Port + "::SOCKET", model));
        }

        public static Rig Daq970A(Dictionary<int, double> readings = null, params string[] atInstrument)
        {
            // Slot 1 holds a DAQM901A and slot 3 holds a DAQM900A, and slot 2 is left unassigned.
            return new Rig("DAQ970A", new Dictionary<int, string> { { 1, "DAQM901A" }, { 3, "DAQM900A" } }, readings, atInstrument);
        }

        public IModuleSettings Module(int slot)
        {
            // Null entries in Modules are skipped. First throws InvalidOperationException when no
            // module has the slot.
            return Daq.Modules.First(m => m != null && m.SlotNo == slot);
        }

        public T Channel<T>(int slot, int index)
        {
            // The index is a position in the module's Channels list. The cast throws
            // InvalidCastException when that channel is not a T.
            return (T)Module(slot).Channels[index];
        }

        public void Dispose()
        {
            Daq.Close();
            Instrument.Dispose();
        }
    }
}
