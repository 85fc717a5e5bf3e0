/*
 * Describes the Valnoria application on top of DeviceCore. It holds its identifier and title, the
 * words "Chart" and "TFS" used in place of generic terms, and empty analysis-state text.
 * _setAppAndIO applies the base setup and then makes the first analog input an H2S sensor.
 */
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassD.Valnoria
  {
  /*n===================================================================n*/
  ///<summary>Creates I/O classes for Valnoria target</summary>
  internal class Application : DeviceCore
    {
    protected const string AppIdS = "1377708B-FA39-417E-AA0D-AA34DF44388F";
    protected const string AppTitle = "Valnoria";

    internal const string wordForChart = "Chart";
    internal const string wordForDevice = "TFS";

    protected void _setAppAndIO(Discovery dInfo, IDeviceApplication pIApp, IDeviceSection[] sections)
      {
      _setApp(dInfo, pIApp, sections);

      //  extend base case defaults
      IAnalogIns ia = this[SectionCode.Setup_Analog_Input] as IAnalogIns;
      ia.AnalogInputs[0].SensorClass = edbSensorClass.H2S;
      }

    #region "IDeviceApplication overrides"

    public DeviceContext Context
      {
      get { return DeviceContext.Generic; }
      }

    /// <summary>
    /// An empty string means no analysis-state text for either overload.
    /// </summary>
    public string AnalysisStateDesc(ICoreResults res)
      {
      return string.Empty;
      }

    public string AnalysisStateDesc(byte streamID, byte evTyp, byte runCount, byte runTotal)
      {
      return string.Empty;
      }

    public string WordReplaceChart
      {
      get { return wordForChart; }
      }

    public string WordReplaceDevice
      {
      get { return wordForDevice; }
      }

    #endregion "IDeviceApplication overrides"
    }
  }
