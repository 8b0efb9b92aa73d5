using System;
using System.Linq;
using System.Threading;
using Keysight.BenchVue.Common.DataloggerProxy;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

// The host's part: connect to the instrument at the address given (and model), put the first two
// channels of the first scan module in the scan list, run one scan and print the readings.
class Program
{
    static void Main(string[] args)
    {
        string address = args.Length > 0 ? args[0] : "TCPIP0::127.0.0.1::5025::SOCKET";
        string model = args.Length > 1 ? args[1] : "DAQ970A";
        var daq = new DAQ();
        daq.Initialize(new InstrumentResource(address, model));
        try
        {
            IModuleSettings module = daq.Modules.First(m => m.ModuleType == enumModuleType.eScanModule);
            daq.ScanList = module.Channels.Take(2).Select(c => c.ChannelNo).ToList();
            daq.Trigger.TriggerSource = enumTriggerSource.IMMediate;
            daq.Trigger.TriggerCount = 1;
            IMeasurementScan scan = daq.MeasurementScanSystem;
            scan.InitMeasurement();
            scan.InitializeVariablesForFetchingData();
            while (scan.IsScanRunningOnInstrument)
            {
                Thread.Sleep(100);
            }
            foreach (MeasurementData reading in scan.GetScanData(100) ?? new MeasurementData[0])
            {
                Console.WriteLine("{0}: {1} {2} at {3:HH:mm:ss.fff}, alarm {4}", reading.ChannelID, reading.Data, reading.Unit, reading.TimeStamp, reading.Alarm);
            }
        }
        finally
        {
            daq.Close();
        }
    }
}
