using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// AGA8 compatible component dictionary: also, holder for calc base information.
    /// </summary>
    public interface IMoleComponentDictionary : IDeviceSection, IPivotTable, IColumnNaming
    {
        /// <summary>
        /// Object to the device calculation manager.
        /// </summary>
        Calculations.GasDataSet GasCalculator { get; set; }

        /// <summary>
        /// Standard temperature.
        /// </summary>
        /// <remarks>
        /// Equal to base temperature by default.
        /// </remarks>
        [ObjectID(269)]
        float StandardTemp { get; set; }

        /// <summary>
        /// Calulations &amp; standard temperature.
        /// </summary>
        [ObjectID(270)]
        float BaseTemp { get; set; }

        /// <summary>
        /// Calulations &amp; standard pressure.
        /// </summary>
        [ObjectID(271)]
        float BasePress { get; set; }

        /// <summary>
        /// Basis for comparing gas density and heating values.
        /// </summary>
        [ObjectID(272)]
        Mibedor.Devices.Calculations.AGA5.edbCalcBase BaseType { get; set; }

        /// <summary>
        /// AGA5 HCDP pressure.
        /// </summary>
        [ObjectID(284)]
        float HCDP_BasePress { get; set; }

        /// <summary>
        /// AGA5 HCDP method.
        /// </summary>
        [ObjectID(285)]
        Calculations.HCDP.edbMethod HDCP_Method { get; set; }

        /// <summary>
        /// Component properites.
        /// </summary>
        TDeviceArray<IMoleComponentDictionaryItem> Props { get; }

        /// <summary>
        /// Generate first instance names and preset controls.
        /// </summary>
        void GenerateDefaults();

    } //interface IMoleComponentDictionary
}//namespace Mibedor.Devices
