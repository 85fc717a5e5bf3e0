/*
 * Declares contracts only, with no implementation. IDeviceApplication owns a set of IDeviceSection
 * objects reachable through three indexers, and every IDeviceObject links up to its App, Section
 * and Parent and down through Children, so a node can be walked in either direction.
 * IDeviceSection extends IDeviceObject, so a section is itself a node. IDeviceArray and its typed
 * form TDeviceArray<T> model list-shaped nodes, and the two delegates are the callback shapes
 * taken by ConfigRead, ConfigWrite and SetListener.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using Mibedor.ICE.Services;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Services.Translation;

namespace Mibedor.ICE.Services
{
	/// <summary>
	/// None is 0, so an unassigned Permission reads as None.
	/// </summary>
	enum Permission { None, ReadOnly, ReadWrite }
}

namespace Mibedor.ICE.Types
{
	internal interface IDeviceApplication
	{
		DeviceContext Context { get; }
		Discovery DiscoveryInfo { get; }
		Customer CustomerData { get; }

		void Sync(IDeviceApplication iApp);

		IDeviceLink Link { get; }

		/// <summary>
		/// The three indexers differ only by key type, so which one runs is chosen at compile time
		/// from the argument's static type.
		/// </summary>
		IDeviceSection this[SectionCode code] { get; }
		IDeviceSection this[IVariableAttribute key] { get; }
		IDeviceSection this[uint nativeCode] { get; }
		IDeviceSection[] ToArray();
		int Count { get; }

		/// <summary>
		/// Takes the values before and after a change as object, so value types arrive boxed and
		/// the receiver must cast them back.
		/// </summary>
		void LogChange(IDeviceObject pIObj, object preValue, object postValue);
		ChangeLog ChangeLogger { get; }

		string GetDefaultName(int arrayIndex, edbDataClassifier dCls, edbDataDirection dDir);
		int GetIOIndexViaTerminalName(string nameOnBoard);
		IAnalysisResults CreateResultsCollection(uint osCode, int numCapture);
		IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, uint offset, edbDataTypeCode dt);
		IVariableAttribute CreateVariableAttribute(uint nativeCode, uint offset, edbDataTypeCode dt);
		IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, IDeviceObject obj);
		uint CreateKey(IDeviceSection iSecOwner, uint offset);
		uint CreateKey(uint osCode, uint offset);
		uint CreateKey(IUserArchive iArchive, uint recordIndex, bool isAbsRecordIndex);
		uint CreateIndexKey(IUserArchive iArchive);
		int GetArchiveRecordSize(IUserArchive iArchive);
		string AnalysisStateDesc(ICoreResults res);
		string AnalysisStateDesc(byte streamID, byte evTyp, byte runCount, byte runTotal);

		bool HasReportFormat(ReportDocumentType rType);

		int AnalysisTraceCount { get; }
		ATraceSimulator CreateSimulator(int traceIndex);
		string GetPivotName(int index);
		string GetPivotDesc(int index);
		int GetPivotCount { get; }
		int[] GetPhysicalConstColumns(int calibrationTableID);
		string GetPhysicalConstName(int index);
		int PhysicalConstCount { get; }
		float GetPhysicalConstFactor(int columnIndex, int componentIndex);
		IProductStream GetStream(int index);
		edbProductStreamType GetStreamType(int index);
		string GetStreamTextInQueue(ICoreResults data, int qIndex);
		string GetStreamTextOnAnalysis(ICoreResults data);
		string GetStreamTextOnAnalysis(IAnalysisResult iRes);
		string GetStreamTextOnPurge(ICoreResults data);
		DeviceEvents.edbClassification GetEventType(byte eventIndex);
		IMoleComponentCalTable GetCalibrationInfo(byte tableID);
		ITimedEventTable GetTimedEvents(byte tableID);

		int StreamCount { get; }
		string WordReplaceChart { get; }
		string WordReplaceDevice { get; }
		/// <summary>
		/// Both device writes here return void and report through a CommAPI.OnReceiveData callback,
		/// and each has a matching Supports flag declared beside it.
		/// </summary>
		void WriteCustomerInfo(string text, CommAPI.OnReceiveData callback);
		bool SupportsFactoryCal { get; }
		void WriteFactoryCalCode(CommAPI.OnReceiveData callback);
		bool SupportsCustomerInfo { get; }
		/// <summary>
		/// The remove call takes only the callback, not the asyncObj given when adding, so a
		/// registration has to be found by delegate; .NET delegate equality compares target and
		/// method, so a fresh delegate for the same instance method still matches.
		/// </summary>
		void AddCoreDataListener(UICoreDevice.OnReceiveSharedData rxAna, object asyncObj);
		void RemoveCoreDataListener(UICoreDevice.OnReceiveSharedData rxAna);

		/// <summary>
		/// The single cancel call below takes no argument, so it cannot name which of
		/// StartRecordingData or CollectBlackboxData it stops.
		/// </summary>
		void StartRecordingData(OnRecieveSamples rxSamples, MultiChannelChartRecorder chart);
		void CollectBlackboxData(int backBy,OnRecieveSamples rxSamples, MultiChannelChartRecorder chart);
		void CancelRecordingDataPoll();

		void RetrieveAllAnalysis(OnRecieveAnalysisReportInfo callback, int count);
		void RetrieveCalibrationResults(OnRecieveAnalysisReportInfo callback, int count, int calTableID);

		bool CanShowEditor(SectionCode sCode);

		uint ArchiveSize { get; }
		/// <summary>
		/// ArchiveKeyCreate and ArchiveKeyResolve mirror each other: record index, field index and
		/// data type go into the key here and come back through the out parameters, which any
		/// implementation must assign before returning.
		/// </summary>
		IVariableAttribute ArchiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt);
		string ArchiveKeyResolve(IVariableAttribute key, out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath);
		string OperatingSystemUID { get; }

		bool IsSecure { get; }
		bool SetSecurity(bool state);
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
		void SetFrequencyOutput(uint channel, float value, byte PRS0, byte PRS1, ushort Period);
		void SetDiscreteOutputs(uint allStates, uint LEDs);
		void SetMotorSpeed(int skipCount);
		void OverrideDiscreteOutput(uint doID, edbDOControlMode mode);
		void SyncClock(DateTime dt);
		ushort GetAttributes(System.Reflection.FieldInfo fi);
		ushort GetAttributes(edbDataTypeCode dt);
		edbDataTypeCode GetDataType(ushort attr);
		ReportDocument FormatReport(ReportDocumentType tpy, string title, AnalysisReportGroup item);
		ReportDocument FormatReport(ReportDocumentType typ, string title, List<AnalysisReportGroup> list);
		Desktop.DeskContent GetDashboard();
		Desktop.DeskContent GetDeviceDiagnostics();
		void OnLoadComplete();
		void SetListener(OnFieldValueChanged callback);
		/// <summary>
		/// Update brackets come in two pairs, BeginUpdate/EndUpdate and
		/// BeginAppUpdate/EndAppUpdate, each with its own cancel; one EndUpdate overload takes an
		/// object and returns bool.
		/// </summary>
		void BeginUpdate();
		void EndUpdate();
		bool EndUpdate(IDeviceObject pIObj);
		void CancelUpdates();
		bool Update(IDeviceObject iObj);
		void BeginAppUpdate();
		void CancelAppUpdate();
		void EndAppUpdate();
		IUserArchive GetAlarmFormat();
		void RefreshLanguage();
		ADeviceDictionary PublishDictionary(int fieldCode);
		object SkinTag { get; set; }
		bool GetColumnVisibility(int dbId);
	}

	internal interface IDeviceObject
	{
		IDeviceApplication App { get; }
		IDeviceSection Section { get; }
		IDeviceObject Parent { get; }
		DeviceContext Context { get; }
		string ObjectName { get; }
		string ObjectPath { get; }
		edbDataTypeCode DataType { get; }
		int ObjectID { get; }
		int Ordinal { get; }
		uint ByteOffset { get; }
		bool Visible { get; }
		bool IsArray { get; }
		bool RepresentedByChildren { get; }
		bool IsResult { get; }

		string Text { get; }
		int BitSize { get; }
		bool IsDirty { get; }
		IDeviceObject[] Children { get; }

		/// <summary>
		/// MoveTo takes the index before the offset, while Clone takes the offset before the index;
		/// with int and uint variables a swap fails to compile, but with small non-negative
		/// literals it compiles without notice.
		/// </summary>
		void MoveTo(int index, uint offset);
		void Validate();
		void Read(Stream stream);
		void Write(Stream stream);
		void Update();
		void Translate(object obj);
		bool HasAttribute(Type t);
		object GetAttribute(Type type);
		IDeviceObject[] GetActiveChildren();
		/// <summary>
		/// Answers for one reflected property with a PropertyState, whose Ok value is also its
		/// default of 0.
		/// </summary>
		PropertyState GetPropertyState(System.Reflection.PropertyInfo property);
		IDeviceObject Clone(IDeviceObject parent, uint offset, int index);
		void Invalidate();
	}

	enum PropertyState { Ok, Unused, Error }

	internal interface IDeviceMorph
	{
		/// <summary>
		/// Typed as object, so callers must cast to use what it returns.
		/// </summary>
		object MorphedObject { get; }
	}

	/// <summary>
	/// Because a section is also an IDeviceObject, it carries its own App, Parent and Children and
	/// can be passed anywhere an object is expected.
	/// </summary>
	internal interface IDeviceSection : IDeviceObject
	{
		SectionCode SectionID { get; }
		SectionClass Classification { get; }
		uint NativeCode { get; }
		uint BaseKey { get; }
		/// <summary>
		/// Takes a record count and returns a ushort, so any size it computes is limited to 0
		/// through 65535 by the return type.
		/// </summary>
		ushort AccessSize(int recordCount);
		void OnLoadComplete();
		void XRef(IDeviceObject pIObj);
		void RefreshNames();
	}

	internal delegate void OnConfigActionComplete(IDeviceApplication iApp, string message, string caption);
	internal delegate void OnFieldValueChanged(IDeviceObject field);

	/// <summary>
	/// The non-generic view hands elements out as object and reports Length separately from a
	/// settable Count, with CountSaveType choosing among CountSerializationType values.
	/// </summary>
	internal interface IDeviceArray : IDeviceObject
	{
		object CreateFloater();
		object Add();
		object GetAbsObject(int index);
		object GetMappedObject(int index);
		CountSerializationType CountSaveType { get; }
		bool CanChangeCount { get; }
		bool CanMoveItems { get; }
		bool CanAddItem { get; }
		bool CanRemoveItem { get; }
		int Length { get; }
		int Count { get; set; }
		Type ElementType { get; }
		int ElementBitSize { get; }

		void Insert(int index, object obj);
		void RemoveAt(int index);
		void Swap(int index1, int index2);
		void Sort(System.Collections.IComparer comparer);
		void Translate(int index, IDeviceObject value);
		void Clear();
		void SetFlexMap(List<int> fMap);
		bool IsUsed(int index);
		string RowName(int index);
	}

	/// <summary>
	/// Adds typed access over the same elements; the int indexer here returns T, where the base
	/// interface's GetAbsObject and GetMappedObject return object.
	/// </summary>
	internal interface TDeviceArray<T> : IDeviceArray, IDeviceObject
	{
		void OverrideItem(T value, int index);
		void AddItem(T value);
		T GetAbsItem(int index);
		T this[int index] { get; set; }
		void SetItem(T value, int index);
		T[] ToArray();
		void AddRange(T[] items);
	}

	/// <summary>
	/// None is 0 and Length is 3; the trailing comma after Length is allowed and adds no member.
	/// </summary>
	public enum CountSerializationType
	{
		None,
		Count,
		CountAll,
		Length,
	}

	/// <summary>
	/// Samples is 0, so a default SampleEventType reads as Samples.
	/// </summary>
	internal enum SampleEventType
	{
		Samples,
		NewAnalysis,
		CalibraionTable,
		TimedEvents,
		Results
	}
}
