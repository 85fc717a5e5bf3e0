/*
 * Declares the top-level contract for one device application: its context, link and sections, key
 * and attribute factories, stream, calibration and event lookups, report formatting, password
 * checks, and commands sent to the device. The update members come in two sets, BeginUpdate,
 * EndUpdate and CancelUpdates, and BeginAppUpdate, EndAppUpdate and CancelAppUpdate. EndUpdate
 * also has an overload that takes an object and returns a bool.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;

namespace Mibedor.Devices
{
    public interface IDeviceApplication
    {
        DeviceContext Context { get; }
        Discovery DiscoveryInfo { get; }
        Customer CustomerData { get; }

        void Sync(IDeviceApplication iApp);

        IDeviceCommLink Link { get; }

        /// <summary>
        /// Sections are reachable through three indexers, by SectionCode, by a variable attribute
        /// key or by a raw native code. All three can coexist because their parameter types differ.
        /// </summary>
        IDeviceSection this[SectionCode code] { get; }

        IDeviceSection this[IVariableAttribute key] { get; }

        IDeviceSection this[uint nativeCode] { get; }

        IDeviceSection[] ToArray();

        int Count { get; }

        /// <summary>
        /// Receives the changed object together with its value before and after the change.
        /// </summary>
        void LogChange(IDeviceObject pIObj, object preValue, object postValue);
        ChangeLog ChangeLogger { get; }

        string GetDefaultName(int arrayIndex, edbChannelType dCls, edbDataDirection dDir);
        int GetIOIndexViaTerminalName(string nameOnBoard);

        /// <summary>
        /// Every key factory returns a plain UInt32. A key is built from a section and an offset,
        /// from a raw OS code and an offset, or, for archives, from a record index that
        /// isAbsRecordIndex marks as absolute or not.
        /// </summary>
        IAnalysisResults CreateResultsCollection(SectionCode sCode, int numCapture);
        IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, UInt32 offset, edbDataTypeCode dt);
        IVariableAttribute CreateVariableAttribute(UInt32 nativeCode, UInt32 offset, edbDataTypeCode dt);
        IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, IDeviceObject obj);
        UInt32 CreateKey(IDeviceSection iSecOwner, UInt32 offset);
        UInt32 CreateKey(UInt32 osCode, UInt32 offset);
        UInt32 CreateKey(IUserArchive iArchive, uint recordIndex, bool isAbsRecordIndex);

        UInt32 CreateIndexKey(IUserArchive iArchive);
        int GetArchiveRecordSize(IUserArchive iArchive);
        /// <summary>
        /// The second overload takes the same four bytes that ICoreResults exposes as
        /// CurrentStream, CurrentStreamEventType, CurrentStreamRunCount and CurrentStreamRunTotal.
        /// </summary>
        string AnalysisStateDesc(ICoreResults res);
        string AnalysisStateDesc(byte streamID, byte evTyp, byte runCount, byte runTotal);

        bool HasReportFormat(ReportDocumentType rType);


        int AnalysisTraceCount { get; }
        ATraceSimulator CreateSimulator(int traceIndex);

        string GetPivotName(int index);
        string GetPivotDesc(int index);
        int PivotCount { get; }

        /// <summary>
        /// Physical constants form a grid addressed by column index and component index.
        /// GetPhysicalConstColumns returns the column indexes for one calibration table ID.
        /// </summary>
        int[] GetPhysicalConstColumns(int calibrationTableID);
        string GetPhysicalConstName(int index);
        int PhysicalConstCount { get; }
        float GetPhysicalConstFactor(int columnIndex, int componentIndex);

        IProductStream GetStream(int index);
        edbProductStreamType GetStreamType(int index);
        string GetStreamTextInQueue(TDeviceArray<IStreamQueueItem> streamQueue, int qIndex);
        string GetStreamTextOnAnalysis(ICoreResults data);
        string GetStreamTextOnAnalysis(IAnalysisResult iRes);
        string GetStreamTextOnPurge(ICoreResults data);
        ISystemEvent GetSystemEvent(byte eventIndex);
        Mibedor.Devices.DeviceEvents.edbClassification GetEventType(byte eventIndex);

        IMoleComponentCalTable GetCalibrationInfo(byte tableID);
        ITimedEventTable GetTimedEvents(byte tableID);

        int StreamCount { get; }

        string WordReplaceChart { get; }
        string WordReplaceDevice { get; }

        /// <summary>
        /// Both writes report back through a CommOnReceiveData callback. SupportsCustomerInfo and
        /// SupportsFactoryCal are the matching capability flags.
        /// </summary>
        void WriteCustomerInfo(string text, CommOnReceiveData callback);
        bool SupportsFactoryCal { get; }
        void WriteFactoryCalCode(CommOnReceiveData callback);
        bool SupportsCustomerInfo { get; }

        void AddCoreDataListener(UICoreDevice.OnReceiveSharedData rxAna, object asyncObj);
        void RemoveCoreDataListener(UICoreDevice.OnReceiveSharedData rxAna);
        void StartRecordingData(ChartRecorder chart);
        void CancelRecordingDataPoll();
        void RetrieveAllAnalysis(CommOnRecieveAnalysisReportInfo callback, int count);
        void RetrieveCalibrationResults(CommOnRecieveAnalysisReportInfo callback, int count, int calTableID);
        bool CanShowEditor(SectionCode sCode);
        uint ArchiveSize { get; }
        /// <summary>
        /// ArchiveKeyCreate and ArchiveKeyResolve mirror each other in shape. One builds a key from
        /// a record index, a field index and a data type. The other returns those three through out
        /// parameters along with a string, and getPath selects whether a path is wanted.
        /// </summary>
        IVariableAttribute ArchiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt);
        string ArchiveKeyResolve(IVariableAttribute key, out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath);
        string OperatingSystemUID { get; }

        /// <summary>
        /// Answers if it's capability is secure to write to the device
        /// </summary>
        bool IsSecure { get; }

        /// <summary>
        /// sets the secure state for write access
        /// </summary>
        bool SetSecurity(bool state);

        /// <summary>
        /// Both report completion through an OnConfigActionComplete callback rather than a return
        /// value.
        /// </summary>
        void ConfigRead(OnConfigActionComplete callback);
        void ConfigWrite(OnConfigActionComplete callback);
        void SetStreamRun(int streamIndex, bool on, bool locked);
        void RunStreamSequence();
        void ResetStreamSequence();
        void AbortCurrentStream();
        void AbortAnalysis();
        void HaltAnalysis();
        void UnhaltAnalysis();
        void ClearLatches();
        void SetDiagnosticsMode(bool state, uint tmout);
        void SetAnalogOutput(uint channel, float value);
        /// <summary>
        /// PRS0, PRS1 and Period match, in name and type, the out parameters of
        /// IFrequencyOut.CalculateParameters.
        /// </summary>
        void SetFrequencyOutput(uint channel, float value, byte PRS0, byte PRS1, ushort Period);
        void SetDiscreteOutputs(uint allStates, uint LEDs);
        void SetMotorSpeed(int skipCount);
        void OverrideDiscreteOutput(uint doID, edbDOControlMode mode);
        void SetStreamSequencerInhibit(bool state);
        void SyncClock(DateTime dt);

        /// <summary>
        /// GetAttributes turns a field or a data type code into a ushort attribute word, and
        /// GetDataType turns such a word back into a data type code.
        /// </summary>
        ushort GetAttributes(FieldInfo fi);
        ushort GetAttributes(edbDataTypeCode dt);
        edbDataTypeCode GetDataType(ushort attr);

        ReportDocument FormatReport(ReportDocumentType tpy, string title, AnalysisReportGroup item);
        ReportDocument FormatReport(ReportDocumentType typ, string title, List<AnalysisReportGroup> list);
        void OnLoadComplete();
        void SetListener(OnFieldValueChanged callback);
        void SetListener(OnFieldUpdate callback);

        void BeginUpdate();
        void EndUpdate();
        bool EndUpdate(IDeviceObject pIObj);
        void CancelUpdates();

        bool Update(IDeviceObject iObj);

        bool Update(object sender, IDeviceObject obj);

        void BeginAppUpdate();
        void CancelAppUpdate();
        void EndAppUpdate();

        IUserArchive GetAlarmFormat();

        void RefreshLanguage();

        ADeviceDictionary PublishDictionary(int fieldCode);
        bool GetColumnVisibility(int dbId);

        /// <summary>
        /// DeviceCalibration and DevicePasswordInfo are the only settable properties in this
        /// contract.
        /// </summary>
        IMoleComponentCalTables DeviceCalibration { get; set; }

        Password DevicePasswordInfo { get; set; }
        UserAccess CheckDevicePassword(string pw);

        CalTableItemChangeRecord[] GenerateReport(IMoleComponentCalTables iCalSec);

    }

    /// <summary>
    /// Adds a fingerprint typed as plain object, archive chart loading for analysis or calibration
    /// data, and control of a single card thread or virtual machine by its ID.
    /// </summary>
    public interface IDeviceApplicationX : IDeviceApplication
    {
        object Fingerprint { get; }
        void GetAnalysisData(Mibedor.Devices.ChartRecorder chart, uint arciveIndex, bool isCal);
        void ForceLongTapeRun(byte cardAddress, byte threadID);
        void AbortMachine(int vMachineID);
        void SetMachineHaltState(int vMachineID, bool haltState);
    }
}
