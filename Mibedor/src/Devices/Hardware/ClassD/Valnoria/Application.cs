/*
 * The Valnoria application on the DeviceCore base. _setAppAndIO runs the shared _setApp setup,
 * then sets the first analog input's sensor class to H2S. The rest supplies a fixed Hybrid
 * context, empty analysis-state descriptions, and "Chart" and "TFS" as replacement words.
 */
using System.Resources;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassD.Valnoria
{
	internal class Application : DeviceCore
	{
		protected const string AppIdS = "1377708B-FA39-417E-AA0D-AA34DF44388F";
		protected const string AppTitle = "Valnoria";
		internal const string wordForChart = "Chart";
		internal const string wordForDevice = "TFS";

		protected void _setAppAndIO(Discovery dInfo, IDeviceApplication pIApp, IDeviceSection[] sections)
		{
			_setApp(dInfo, pIApp, sections);
			// Needs _setApp to have run first, since the section is found through this indexer.
			// The sections must include a Setup_Analog_Input section implementing IAnalogIns with
			// at least one input.
			IAnalogIns aIn = this[SectionCode.Setup_Analog_Input] as IAnalogIns;
			aIn.AnalogInputs[0].SensorClass = edbSensorClass.H2S;
		}

		#region IDeviceApplication

		public DeviceContext Context { get { return DeviceContext.Hybrid; } }

		/// <summary>
		/// Both overloads give an empty description whatever their arguments.
		/// </summary>
		public string AnalysisStateDesc(ICoreResults res) { return string.Empty; }
		public string AnalysisStateDesc(byte streamID, byte evTyp, byte runCount, byte runTotal) { return string.Empty; }

		public string WordReplaceChart { get { return Application.wordForChart; } }
		public string WordReplaceDevice { get { return Application.wordForDevice; } }

		#endregion
	}
}
