using Mibedor.Devices.Communications;

namespace Mibedor.Devices.Hardware.ClassC.H2S
{
    internal partial class Rev9
    {
        /// <summary>
        /// Common base of the H2S application revisions: the board I/O names, the results
        /// collections and the core-results poll key.
        /// </summary>
        class BaseApp : Application, IDeviceApplication
        {
            internal const int MAX_ANALYSIS_IN_ARCHIVE = Rev9.MAX_ANALYSIS_IN_ARCHIVE;

            /// <summary>
            /// Sets the sections, then registers the shared core-results poll with the size of the
            /// core-results section this revision has.
            /// </summary>
            protected new void _setAppAndIO(Discovery dInfo, IDeviceApplication pIApp, IDeviceSection[] sections)
            {
                base._setAppAndIO(dInfo, pIApp, sections);
                IDeviceSection core = this[SectionCode.Results_Core_System];
                _registerAnalysisCoreKey(new CommSharedDataRegistryKey(DeviceCore.CreateKey(OSAccessCode.Device_Result, 0), core.AccessSize(0), SectionCode.Results_Core_System));
            }

            public string GetDefaultName(int arrayIndex, edbChannelType dCls, edbDataDirection dDir)
            {
                return ApplicationIO.GetDefaultName(arrayIndex, dCls, dDir);
            }

            public int GetIOIndexViaTerminalName(string nameOnBoard)
            {
                return BoardIORevD.GetIOIndexViaTerminalName(nameOnBoard);
            }

            /// <summary>
            /// Only the analysis archive gives a collection here; a count of zero or less, or one
            /// above the archive, takes the archive's size.
            /// </summary>
            public IAnalysisResults CreateResultsCollection(SectionCode sCode, int numCapture)
            {
                if (sCode == SectionCode.Result_Analysis)
                    return new AnalysisResults(iApp, (numCapture <= 0 || numCapture > MAX_ANALYSIS_IN_ARCHIVE) ? MAX_ANALYSIS_IN_ARCHIVE : numCapture);
                return null;
            }

            /// <summary>
            /// The two calibration results archives give a calibration results collection.
            /// </summary>
            public override IAnalysisResults CreateResultsCollection(uint osCode, int numCapture)
            {
                switch ((OSAccessCode)osCode)
                {
                    case OSAccessCode.Device_CalResults_Archive_1:
                    case OSAccessCode.Device_CalResults_Archive_2:
                        return new CalibrationResults(iApp, (OSAccessCode)osCode, numCapture);
                }
                return null;
            }
        }
    }
}
