/*
 * Controls scanning and digitizing on the instrument and returns what was acquired. It covers
 * setup calls for a scan or for digitizer channels, running and waiting-for-trigger flags, a
 * manual trigger, and abort calls. It also retrieves data: scan points, digitizer records and SCD
 * data, plus their start and trigger times.
 */
using System;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IMeasurementScan : IBasicSettings
    {
        void FormatDataForScan();
        bool InitMeasurement();
        bool InitMeasurementDigitizer(string channels);

        void InitializeVariablesForFetchingData();

        bool IsScanRunningOnInstrument { get; }
        bool IsWaiting4Trigger { get; }

        void SendManualTrigger();

        void AbortInstrumentScanning();

        int GetPendingDataCount { get; }

        void RemoveData();

        DateTime ScanStartTime { get; }

        DateTime DigitizerTriggerTime(int channelNo, int recordNo);

        DateTime SCDTriggerTime();

        MeasurementData[] GetScanData(int nMaxPoint);

        bool IsDigitizingRunningOnIntrument { get; }

        void AbortInstrumentDigitizing();

        int GetRecords(int chanId);

        DigitizerRawData GetDigitizerData(int startPoint, int endPoint, int recordNo, int chanId);

        DigitizerRawData GetSCDData(int startPoint, int endPoint, int chanId);

        bool IsSCDData { get; }

        /// <summary>
        /// Returns an int and passes the error text back through the ref errorMessage argument.
        /// </summary>
        int GetDeviceError(ref string errorMessage);
    }
}
