/*
 * Holds data-logging and export preferences, with defaults set in the constructor. SaveState
 * writes the data-log file-name settings and the log start time as attributes of a single XML
 * element. LoadState reads those same attributes from the reader's current node, so the reader
 * must already be on that element. Neither method saves or restores the other properties, so those
 * keep their constructor or caller-set values. LoadDefaultPreference fills in the export directory
 * only when it is still null or empty.
 */
using System;
using System.Xml;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Add just one entry below. Keep things simple!
    /// </summary>
	public class AppPreference
	{
        public bool DataLogFileName_IncludeDate { get; set; }

        public bool DataLogFileName_IncludeTime { get; set; }

        public bool DataLogFileName_IncludeTestNumber { get; set; }

        public string DataLogFileName_TestName { get; set; }

        public bool IsRememberChoiceForWhichConfigToLoad { get; set; }

        public bool IsLoadLastUsedConfig { get; set; }

        public bool IsLoadDefaultConfig { get; set; }

        public byte[] CanvasStateFile { get; set; }

        public byte[] ExportPreferences { get; set; }

        public string LastSaveStateFilePath { get; set; }

        public bool IsAppProperlyClosed { get; set; }

        public bool StateFileMarkersInfoOpen { get; set; }

        public string ExportDirPath { get; set; }

        public bool Export_IncludeDate { get; set; }

        public bool Export_IncludeTime { get; set; }

        public bool Export_IncludeTestNumber { get; set; }

        public string ExportTestName { get; set; }

        public bool TrialExpirationWarningGiven { get; set; }
                
        /// <summary>
        /// This time is used to log state file(s) created in a particular app session.
        /// </summary>
        public DateTime DataLogStartTime { get; set; }
        
        /// <summary>
        /// This is used to capture user defined file name which should be used with data logging.
        /// </summary>
        public string DataLogFileName { get; set; }
        
        /// <summary>
        /// Not exactly serializable. Since we need this for all sub objects created
        /// we needed to make an exception for this, which can be lost, even though,
        /// on the next execution the object will be initialized.
        /// </summary>
        public object NotificationManager { get; private set; }

        /// <summary>
        /// By default, file names include the test number but not the date or time, for both data
        /// logging and export. Config-loading flags start false. ExportDirPath is left null here;
        /// LoadDefaultPreference fills it in.
        /// </summary>
        public AppPreference()
        {
            StateFileMarkersInfoOpen = true;
            TrialExpirationWarningGiven = false;

            DataLogFileName_IncludeDate = false;
            DataLogFileName_IncludeTime = false;
            DataLogFileName_IncludeTestNumber = true;
            DataLogFileName_TestName = string.Empty;

            Export_IncludeDate = false;
            Export_IncludeTime = false;
            Export_IncludeTestNumber = true;
            ExportTestName = string.Empty;

            IsRememberChoiceForWhichConfigToLoad = false;
            IsLoadLastUsedConfig = false;
            IsLoadDefaultConfig = false;
            IsAppProperlyClosed = false;

            LastSaveStateFilePath = "";
        }

        /// <summary>
        /// Call this method too, when there is nothing found to load, in app.preference.
        /// </summary>
        public void LoadDefaultPreference()
        {
            // Only fills a missing value, so a directory already set by the caller or loaded
            // earlier is kept.
            if (string.IsNullOrEmpty(this.ExportDirPath))
            {
                this.ExportDirPath = Constant.ExportDirectoryForApp("DAQ");
            }
        }

        public void LoadState(XmlReader oXMLReader)
        {
            Utility.InvokeSafe(delegate
            {
                try
                {
                    // GetAttribute returns null for a missing attribute, and
                    // Convert.ToBoolean(null) gives false. SaveState writes "True"/"False", which
                    // Convert.ToBoolean parses without regard to case.
                    this.DataLogFileName_IncludeDate = Convert.ToBoolean(oXMLReader.GetAttribute("DataLogFileName_IncludeDate"));
                    this.DataLogFileName_IncludeTime = Convert.ToBoolean(oXMLReader.GetAttribute("DataLogFileName_IncludeTime"));
                    this.DataLogFileName_IncludeTestNumber = Convert.ToBoolean(oXMLReader.GetAttribute("DataLogFileName_IncludeTestNumber"));
                    // Unlike the constructor default of string.Empty, this becomes null when the
                    // attribute is absent.
                    this.DataLogFileName_TestName = oXMLReader.GetAttribute("DataLogFileName_TestName");
                    string startTimeStr = oXMLReader.GetAttribute("DataLogStartTime");
                    if(!string.IsNullOrEmpty(startTimeStr))
                    {
                        // The value is a Windows file time, counting 100-ns ticks since 1601 UTC.
                        // FromFileTime returns local time, matching the ToFileTime conversion in
                        // SaveState. A missing or empty attribute leaves the previous start time
                        // unchanged.
                        DataLogStartTime = DateTime.FromFileTime(long.Parse(startTimeStr));
                    }
                }
                catch(Exception ee)
                {
                    // If a later attribute fails to parse, properties assigned before it keep
                    // their new values; nothing is rolled back.
                    BenchVueLogger.Instance.Log("[DAQ} AppInstance::Load DAQ_AppPreference encounter a problem: " + ee.Message + ee.StackTrace);
                }
                return;
            });
        }

        public void SaveState(XmlWriter oXMLWriter)
        {
            Utility.InvokeSafe(delegate
            {
                try
                {
                    oXMLWriter.WriteStartElement("DataLogFileName_Preferences");
                    oXMLWriter.WriteAttributeString("DataLogFileName_IncludeDate", this.DataLogFileName_IncludeDate.ToString());
                    oXMLWriter.WriteAttributeString("DataLogFileName_IncludeTime", this.DataLogFileName_IncludeTime.ToString());
                    oXMLWriter.WriteAttributeString("DataLogFileName_IncludeTestNumber", this.DataLogFileName_IncludeTestNumber.ToString());
                    oXMLWriter.WriteAttributeString("DataLogFileName_TestName", this.DataLogFileName_TestName);
                    // default(DateTime) is year 1, which is before the 1601 file-time epoch, so
                    // ToFileTime would throw. Skipping the attribute here means LoadState leaves
                    // the start time unchanged on reload.
                    if(DataLogStartTime != default(DateTime))
                    {
                        oXMLWriter.WriteAttributeString("DataLogStartTime", DataLogStartTime.ToFileTime().ToString());
                    }
                    // Closes the element opened above. LoadState expects all of these attributes
                    // on this one element.
                    oXMLWriter.WriteEndElement();
                }
                catch(Exception ee)
                {
                    BenchVueLogger.Instance.Log("[DAQ} AppPreference::SaveState encounter a problem: " + ee.Message + ee.StackTrace);
                }
                return;
            });
        }
    }
}
