/*
 * Declares the section layouts used for each revision of the "Hybrid Controller" under
 * DeviceClass.ClassE, one nested BaseApp subclass per revision text, each tagged with a Discovery
 * attribute that carries the same identifier string. Every constructor builds an ordered list of
 * IDeviceSection objects, each constructed with the app itself as its argument. It hands that list
 * as an array to _setApp along with the Discovery info, and only then registers its lookup
 * dictionaries. Later revisions mostly swap a single section or dictionary for a newer variant and
 * keep the rest in the same order. ParametersV5, used from Rev. 5.0.0 on, exposes the setup
 * parameters through typed fields and packs three rollover settings into one 16-bit word.
 */
using System.Collections.Generic;
using Mibedor.Devices;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        /// <summary>
        /// Earliest layout in this file, with 30 sections and 11 dictionaries. The notes on later
        /// classes list only how they differ from their predecessor.
        /// </summary>
        [Discovery(DeviceClass.ClassE, "8B81FCEF-1058-4E64-B17F-630672697147", 0x20000, 0x20909, "Hybrid Controller", "Rev. 2.0.0-H")]
        private class AppGPA_1H : BaseApp
        {
            /// <summary>
            /// The steps run in a fixed order. All sections are constructed first, then the
            /// finished array goes to _setApp, and dictionary registration comes last, so _setApp
            /// always receives the complete section set.
            /// </summary>
            public AppGPA_1H(Discovery dInfo)
            {
                // The list is only a builder. ToArray at the end takes the snapshot that _setApp
                // receives, so later changes to the list would not reach the app.
                List<IDeviceSection> list = new List<IDeviceSection>();
                list.Add(new ApplicationIO(this));
                // Plain Parameters section, shared by revisions 2 through 4. From Rev. 5.0.0
                // ParametersV5 takes this slot.
                list.Add(new Parameters(this));
                list.Add(new AnalogIns(this));
                list.Add(new AnalogOuts(this));
                list.Add(new DiscreteIns(this));
                list.Add(new DiscreteOuts(this));
                list.Add(new FrequencyOuts(this));
                list.Add(new Alarms(this));
                list.Add(new SerialPorts(this));
                list.Add(new EventMonitors(this));
                list.Add(new StateMonitors(this));
                // ComponentPropertiesGPA appears only in this revision. Rev. 3.0.0 puts
                // ComponentPropertiesGPA1 in this slot.
                list.Add(new ComponentPropertiesGPA(this));
                list.Add(new ComponentCalibrations1(this));
                list.Add(new FractionalRedistributions(this));
                list.Add(new ProductStreamGPA(this));
                list.Add(new Analyses(this));
                list.Add(new TimedEvents(this));
                list.Add(new PeriodicSamples(this));
                list.Add(new Archives(this));
                list.Add(new ModbusSlave(this));
                list.Add(new Display(this));
                list.Add(new ModbusMasterRead(this));
                list.Add(new ModbusMasterWrite(this));
                list.Add(new CoreResults(this));
                list.Add(new Sim2251(this));
                list.Add(new DeviceControl(this));
                list.Add(new LogicDiagrams(this));
                list.Add(new PeriodicSampleResults(this));
                // The Results20 variant is unique to this revision. Every later GPA layout uses
                // ProductStreamGPA_AGA8Results21 here.
                list.Add(new ProductStreamGPAResults20(this));
                // The second argument is 0 in every class in this file, including where
                // AnalysisResultsV5 replaces this section.
                list.Add(new AnalysisResults(this, 0));
                // Every class below keeps this relative order of sections, apart from the entries
                // swapped or dropped as noted on each class.
                _setApp(dInfo, this, list.ToArray());
                // The 97 passed here is the same in every revision. As in each constructor,
                // dictionaries are registered only after _setApp has run.
                _registerDictionary(new DictionaryTimedEvents(this, 97));
                _registerDictionary(new DictionaryStreamComponents(this));
                // DictionaryAOControlSelect is registered twice, with 0 here and with 1 after
                // DictionaryADCSelect. Each call creates a separate instance.
                _registerDictionary(new DictionaryAOControlSelect(this, 0));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
                _registerDictionary(new DictionaryMasterDataType(this));
                _registerDictionary(new DictionaryStreamCalcsGPA(this));
                _registerDictionary(new DictionaryCalEntrySelect(this));
                _registerDictionary(new DictionaryADCSelect(this));
                // Second DictionaryAOControlSelect instance, differing from the earlier one only
                // by the argument 1.
                _registerDictionary(new DictionaryAOControlSelect(this, 1));
                _registerDictionary(new DictionaryFracMaps(this));
                _registerDictionary(new DictionaryPivotItems(this));
            }
        }

        /// <summary>
        /// Differs from Rev. 2.0.0-H in two slots: component properties and the product stream
        /// results section. The dictionaries are unchanged.
        /// </summary>
        [Discovery(DeviceClass.ClassE, "8B81FCEF-1058-4E64-B17F-630672697147", 0x30000, 0x30909, "Hybrid Controller", "Rev. 3.0.0")]
        private class AppGPA_3 : BaseApp
        {
            public AppGPA_3(Discovery dInfo)
            {
                List<IDeviceSection> list = new List<IDeviceSection>();
                list.Add(new ApplicationIO(this));
                list.Add(new Parameters(this));
                list.Add(new AnalogIns(this));
                list.Add(new AnalogOuts(this));
                list.Add(new DiscreteIns(this));
                list.Add(new DiscreteOuts(this));
                list.Add(new FrequencyOuts(this));
                list.Add(new Alarms(this));
                list.Add(new SerialPorts(this));
                list.Add(new EventMonitors(this));
                list.Add(new StateMonitors(this));
                // GPA1 variant, kept only for this revision before Rev. 4.0.0 moves to the AGA8
                // form.
                list.Add(new ComponentPropertiesGPA1(this));
                list.Add(new ComponentCalibrations1(this));
                list.Add(new FractionalRedistributions(this));
                list.Add(new ProductStreamGPA(this));
                list.Add(new Analyses(this));
                list.Add(new TimedEvents(this));
                list.Add(new PeriodicSamples(this));
                list.Add(new Archives(this));
                list.Add(new ModbusSlave(this));
                list.Add(new Display(this));
                list.Add(new ModbusMasterRead(this));
                list.Add(new ModbusMasterWrite(this));
                list.Add(new CoreResults(this));
                list.Add(new Sim2251(this));
                list.Add(new DeviceControl(this));
                list.Add(new LogicDiagrams(this));
                list.Add(new PeriodicSampleResults(this));
                // First revision to use the Results21 results section. Every later GPA layout
                // keeps it.
                list.Add(new ProductStreamGPA_AGA8Results21(this));
                list.Add(new AnalysisResults(this, 0));
                _setApp(dInfo, this, list.ToArray());
                _registerDictionary(new DictionaryTimedEvents(this, 97));
                _registerDictionary(new DictionaryStreamComponents(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 0));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
                _registerDictionary(new DictionaryMasterDataType(this));
                _registerDictionary(new DictionaryStreamCalcsGPA(this));
                _registerDictionary(new DictionaryCalEntrySelect(this));
                _registerDictionary(new DictionaryADCSelect(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 1));
                _registerDictionary(new DictionaryFracMaps(this));
                _registerDictionary(new DictionaryPivotItems(this));
            }
        }

        /// <summary>
        /// Differs from Rev. 3.0.0 in four slots: ApplicationIOV4, AnalogInsV4,
        /// ComponentPropertiesGPA1_AGA8 and CoreResultsV4. The section count stays at 30 and the 11
        /// dictionaries are unchanged.
        /// </summary>
        [Discovery(DeviceClass.ClassE, "8B81FCEF-1058-4E64-B17F-630672697147", 0x40000, 0x40909, "Hybrid Controller", "Rev. 4.0.0")]
        private class AppGPA_4 : BaseApp
        {
            public AppGPA_4(Discovery dInfo)
            {
                List<IDeviceSection> list = new List<IDeviceSection>();
                // V4 variant, used in this and every later revision.
                list.Add(new ApplicationIOV4(this));
                list.Add(new Parameters(this));
                // AnalogInsV4 replaces AnalogIns from this revision on.
                list.Add(new AnalogInsV4(this));
                list.Add(new AnalogOuts(this));
                list.Add(new DiscreteIns(this));
                list.Add(new DiscreteOuts(this));
                list.Add(new FrequencyOuts(this));
                list.Add(new Alarms(this));
                list.Add(new SerialPorts(this));
                list.Add(new EventMonitors(this));
                list.Add(new StateMonitors(this));
                // ComponentPropertiesGPA1_AGA8 is used through Rev. 6.0.0. Both Rev. 7.0.0
                // variants replace it with ComponentPropertiesFlexList.
                list.Add(new ComponentPropertiesGPA1_AGA8(this));
                list.Add(new ComponentCalibrations1(this));
                list.Add(new FractionalRedistributions(this));
                list.Add(new ProductStreamGPA(this));
                list.Add(new Analyses(this));
                list.Add(new TimedEvents(this));
                list.Add(new PeriodicSamples(this));
                list.Add(new Archives(this));
                list.Add(new ModbusSlave(this));
                list.Add(new Display(this));
                list.Add(new ModbusMasterRead(this));
                list.Add(new ModbusMasterWrite(this));
                // CoreResultsV4 replaces CoreResults from this revision on.
                list.Add(new CoreResultsV4(this));
                list.Add(new Sim2251(this));
                list.Add(new DeviceControl(this));
                list.Add(new LogicDiagrams(this));
                list.Add(new PeriodicSampleResults(this));
                list.Add(new ProductStreamGPA_AGA8Results21(this));
                list.Add(new AnalysisResults(this, 0));
                _setApp(dInfo, this, list.ToArray());
                _registerDictionary(new DictionaryTimedEvents(this, 97));
                _registerDictionary(new DictionaryStreamComponents(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 0));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
                _registerDictionary(new DictionaryMasterDataType(this));
                _registerDictionary(new DictionaryStreamCalcsGPA(this));
                _registerDictionary(new DictionaryCalEntrySelect(this));
                _registerDictionary(new DictionaryADCSelect(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 1));
                _registerDictionary(new DictionaryFracMaps(this));
                _registerDictionary(new DictionaryPivotItems(this));
            }
        }

        /// <summary>
        /// Differs from Rev. 4.0.0 in three slots: ParametersV5, DeviceControlV5 and
        /// AnalysisResultsV5. These V5 sections carry through to both Rev. 7.0.0 variants.
        /// </summary>
        [Discovery(DeviceClass.ClassE, "8B81FCEF-1058-4E64-B17F-630672697147", 0x50000, 0x50909, "Hybrid Controller", "Rev. 5.0.0")]
        private class AppGPA_5 : BaseApp
        {
            public AppGPA_5(Discovery dInfo)
            {
                List<IDeviceSection> list = new List<IDeviceSection>();
                list.Add(new ApplicationIOV4(this));
                // ParametersV5, declared at the end of this file, first appears here.
                list.Add(new ParametersV5(this));
                list.Add(new AnalogInsV4(this));
                list.Add(new AnalogOuts(this));
                list.Add(new DiscreteIns(this));
                list.Add(new DiscreteOuts(this));
                list.Add(new FrequencyOuts(this));
                list.Add(new Alarms(this));
                list.Add(new SerialPorts(this));
                list.Add(new EventMonitors(this));
                list.Add(new StateMonitors(this));
                list.Add(new ComponentPropertiesGPA1_AGA8(this));
                list.Add(new ComponentCalibrations1(this));
                list.Add(new FractionalRedistributions(this));
                list.Add(new ProductStreamGPA(this));
                list.Add(new Analyses(this));
                list.Add(new TimedEvents(this));
                list.Add(new PeriodicSamples(this));
                list.Add(new Archives(this));
                list.Add(new ModbusSlave(this));
                list.Add(new Display(this));
                list.Add(new ModbusMasterRead(this));
                list.Add(new ModbusMasterWrite(this));
                list.Add(new CoreResultsV4(this));
                list.Add(new Sim2251(this));
                // DeviceControlV5 replaces DeviceControl from this revision on.
                list.Add(new DeviceControlV5(this));
                list.Add(new LogicDiagrams(this));
                list.Add(new PeriodicSampleResults(this));
                list.Add(new ProductStreamGPA_AGA8Results21(this));
                // The V5 results section keeps the same second argument 0 as the earlier
                // AnalysisResults.
                list.Add(new AnalysisResultsV5(this, 0));
                _setApp(dInfo, this, list.ToArray());
                _registerDictionary(new DictionaryTimedEvents(this, 97));
                _registerDictionary(new DictionaryStreamComponents(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 0));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
                _registerDictionary(new DictionaryMasterDataType(this));
                _registerDictionary(new DictionaryStreamCalcsGPA(this));
                _registerDictionary(new DictionaryCalEntrySelect(this));
                _registerDictionary(new DictionaryADCSelect(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 1));
                _registerDictionary(new DictionaryFracMaps(this));
                _registerDictionary(new DictionaryPivotItems(this));
            }
        }

        /// <summary>
        /// Differs from Rev. 5.0.0 only in the calibration section, which becomes
        /// ComponentCalibrations2.
        /// </summary>
        [Discovery(DeviceClass.ClassE, "8B81FCEF-1058-4E64-B17F-630672697147", 0x60000, 0x60909, "Hybrid Controller", "Rev. 6.0.0")]
        private class AppGPA_6 : BaseApp
        {
            public AppGPA_6(Discovery dInfo)
            {
                List<IDeviceSection> list = new List<IDeviceSection>();
                list.Add(new ApplicationIOV4(this));
                list.Add(new ParametersV5(this));
                list.Add(new AnalogInsV4(this));
                list.Add(new AnalogOuts(this));
                list.Add(new DiscreteIns(this));
                list.Add(new DiscreteOuts(this));
                list.Add(new FrequencyOuts(this));
                list.Add(new Alarms(this));
                list.Add(new SerialPorts(this));
                list.Add(new EventMonitors(this));
                list.Add(new StateMonitors(this));
                list.Add(new ComponentPropertiesGPA1_AGA8(this));
                // ComponentCalibrations2 replaces ComponentCalibrations1 here, and both Rev. 7.0.0
                // variants keep it.
                list.Add(new ComponentCalibrations2(this));
                list.Add(new FractionalRedistributions(this));
                list.Add(new ProductStreamGPA(this));
                list.Add(new Analyses(this));
                list.Add(new TimedEvents(this));
                list.Add(new PeriodicSamples(this));
                list.Add(new Archives(this));
                list.Add(new ModbusSlave(this));
                list.Add(new Display(this));
                list.Add(new ModbusMasterRead(this));
                list.Add(new ModbusMasterWrite(this));
                list.Add(new CoreResultsV4(this));
                list.Add(new Sim2251(this));
                list.Add(new DeviceControlV5(this));
                list.Add(new LogicDiagrams(this));
                list.Add(new PeriodicSampleResults(this));
                list.Add(new ProductStreamGPA_AGA8Results21(this));
                list.Add(new AnalysisResultsV5(this, 0));
                _setApp(dInfo, this, list.ToArray());
                _registerDictionary(new DictionaryTimedEvents(this, 97));
                _registerDictionary(new DictionaryStreamComponents(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 0));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
                _registerDictionary(new DictionaryMasterDataType(this));
                _registerDictionary(new DictionaryStreamCalcsGPA(this));
                _registerDictionary(new DictionaryCalEntrySelect(this));
                _registerDictionary(new DictionaryADCSelect(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 1));
                _registerDictionary(new DictionaryFracMaps(this));
                _registerDictionary(new DictionaryPivotItems(this));
            }
        }

        /// <summary>
        /// Shares the identifier and both numeric arguments with AppGPA_7 below, so the two differ
        /// only in the final text argument. This layout has 29 sections because Sim2251 is absent.
        /// It registers 13 dictionaries.
        /// </summary>
        [Discovery(DeviceClass.ClassE, "8B81FCEF-1058-4E64-B17F-630672697147", 0x70000, 0x70909, "Hybrid Controller", "Rev. 7.0.0-ISO")]
        private class AppISO_7 : BaseApp
        {
            public AppISO_7(Discovery dInfo)
            {
                List<IDeviceSection> list = new List<IDeviceSection>();
                list.Add(new ApplicationIOV4(this));
                list.Add(new ParametersV5(this));
                list.Add(new AnalogInsV4(this));
                list.Add(new AnalogOuts(this));
                list.Add(new DiscreteIns(this));
                list.Add(new DiscreteOuts(this));
                list.Add(new FrequencyOuts(this));
                list.Add(new Alarms(this));
                list.Add(new SerialPorts(this));
                list.Add(new EventMonitors(this));
                list.Add(new StateMonitors(this));
                // Both Rev. 7.0.0 variants use ComponentPropertiesFlexList in this slot.
                list.Add(new ComponentPropertiesFlexList(this));
                list.Add(new ComponentCalibrations2(this));
                list.Add(new FractionalRedistributions(this));
                // ProductStreamISO takes the slot that ProductStreamGPA holds in every other
                // class.
                list.Add(new ProductStreamISO(this));
                list.Add(new Analyses(this));
                list.Add(new TimedEvents(this));
                list.Add(new PeriodicSamples(this));
                list.Add(new Archives(this));
                list.Add(new ModbusSlave(this));
                list.Add(new Display(this));
                list.Add(new ModbusMasterRead(this));
                list.Add(new ModbusMasterWrite(this));
                list.Add(new CoreResultsV4(this));
                // In other revisions Sim2251 sits between CoreResultsV4 and DeviceControlV5. This
                // layout omits it, so every later entry moves up one position.
                list.Add(new DeviceControlV5(this));
                list.Add(new LogicDiagrams(this));
                list.Add(new PeriodicSampleResults(this));
                // ProductStreamISOResults replaces the ProductStreamGPA_AGA8Results21 section used
                // by the GPA layouts.
                list.Add(new ProductStreamISOResults(this));
                list.Add(new AnalysisResultsV5(this, 0));
                _setApp(dInfo, this, list.ToArray());
                _registerDictionary(new DictionaryTimedEvents(this, 97));
                _registerDictionary(new DictionaryStreamComponents(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 0));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
                _registerDictionary(new DictionaryMasterDataType(this));
                // DictionaryStreamCalcsGPA is still registered here, alongside
                // DictionaryStreamCalcsISO added at the end.
                _registerDictionary(new DictionaryStreamCalcsGPA(this));
                _registerDictionary(new DictionaryCalEntrySelect(this));
                _registerDictionary(new DictionaryADCSelect(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 1));
                _registerDictionary(new DictionaryFracMaps(this));
                _registerDictionary(new DictionaryPivotItems(this));
                // Registered by both Rev. 7.0.0 variants, in step with
                // ComponentPropertiesFlexList.
                _registerDictionary(new DictionaryFlexComponents(this));
                // Registered only by this class, after all the dictionaries the GPA layouts share.
                _registerDictionary(new DictionaryStreamCalcsISO(this));
            }
        }

        /// <summary>
        /// Differs from Rev. 6.0.0 only by ComponentPropertiesFlexList in the component properties
        /// slot and the added DictionaryFlexComponents, giving 30 sections and 12 dictionaries.
        /// </summary>
        [Discovery(DeviceClass.ClassE, "8B81FCEF-1058-4E64-B17F-630672697147", 0x70000, 0x70909, "Hybrid Controller", "Rev. 7.0.0-GPA")]
        private class AppGPA_7 : BaseApp
        {
            public AppGPA_7(Discovery dInfo)
            {
                List<IDeviceSection> list = new List<IDeviceSection>();
                list.Add(new ApplicationIOV4(this));
                list.Add(new ParametersV5(this));
                list.Add(new AnalogInsV4(this));
                list.Add(new AnalogOuts(this));
                list.Add(new DiscreteIns(this));
                list.Add(new DiscreteOuts(this));
                list.Add(new FrequencyOuts(this));
                list.Add(new Alarms(this));
                list.Add(new SerialPorts(this));
                list.Add(new EventMonitors(this));
                list.Add(new StateMonitors(this));
                // Same FlexList section as AppISO_7, while the stream and results sections stay on
                // the GPA types.
                list.Add(new ComponentPropertiesFlexList(this));
                list.Add(new ComponentCalibrations2(this));
                list.Add(new FractionalRedistributions(this));
                list.Add(new ProductStreamGPA(this));
                list.Add(new Analyses(this));
                list.Add(new TimedEvents(this));
                list.Add(new PeriodicSamples(this));
                list.Add(new Archives(this));
                list.Add(new ModbusSlave(this));
                list.Add(new Display(this));
                list.Add(new ModbusMasterRead(this));
                list.Add(new ModbusMasterWrite(this));
                list.Add(new CoreResultsV4(this));
                list.Add(new Sim2251(this));
                list.Add(new DeviceControlV5(this));
                list.Add(new LogicDiagrams(this));
                list.Add(new PeriodicSampleResults(this));
                list.Add(new ProductStreamGPA_AGA8Results21(this));
                list.Add(new AnalysisResultsV5(this, 0));
                _setApp(dInfo, this, list.ToArray());
                _registerDictionary(new DictionaryTimedEvents(this, 97));
                _registerDictionary(new DictionaryStreamComponents(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 0));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
                _registerDictionary(new DictionaryMasterDataType(this));
                _registerDictionary(new DictionaryStreamCalcsGPA(this));
                _registerDictionary(new DictionaryCalEntrySelect(this));
                _registerDictionary(new DictionaryADCSelect(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 1));
                _registerDictionary(new DictionaryFracMaps(this));
                _registerDictionary(new DictionaryPivotItems(this));
                // The only dictionary added relative to Rev. 6.0.0. DictionaryStreamCalcsISO is
                // not registered here.
                _registerDictionary(new DictionaryFlexComponents(this));
            }
        }

        private partial class ParametersV5 : DeviceSection, IParametersHybridGC, IParametersHybrid, IParametersPD, IDeviceSection, IDeviceObject
        {
            private const int Sz = 68;

            /// <summary>
            /// The three analysis-time values are stored as DTAnalysisTicks15 and reach callers
            /// only as text, through the *Time properties. The constructor sets them to 300, 300
            /// and 9000.
            /// </summary>
            [ObjectID(197)]
            private DTAnalysisTicks15 longTapeRunTicks;
            [ObjectID(198)]
            private DTAnalysisTicks15 absMinAnalysisTicks;
            [ObjectID(203)]
            private DTAnalysisTicks15 absMaxAnalysisTicks;
            /// <summary>
            /// One 16-bit word shared by RolloverHour, RolloverDOW and RolloverDOM. Bits 0–4 hold
            /// the hour, bits 5–7 the day of week and bits 8–12 the day of month minus one. Every
            /// setter leaves bits 13–15 as they were. Unlike most fields around it, it has no
            /// ObjectID attribute, and the constructor does not set it.
            /// </summary>
            private DTUInt16 secretCode;
            /// <summary>
            /// Exposed unchanged as StdTapeLength. The constructor default is 91440.
            /// </summary>
            [ObjectID(200)]
            private DTInt32 tapeLengthMM;
            /// <summary>
            /// Exposed as DeltaStart with a default of 100. The next field, exposed as
            /// MinMvForTape, defaults to 600.
            /// </summary>
            [ObjectID(201)]
            private DTSingle mVDeltaOnRra;
            [ObjectID(365)]
            private DTSingle minMvForTape;
            /// <summary>
            /// Exposed as InhibitStreamReset. It defaults to true, so the constructor turns the
            /// inhibit on.
            /// </summary>
            [ObjectID(494)]
            private DTBoolean inhibitStreamResetOnLongTapeRun;
            private DTBoolean useRRA2;
            /// <summary>
            /// Exposed unchanged through EOS_Method, typed by the enum from Calculations.HCDP.
            /// </summary>
            private DTEnum<Mibedor.Devices.Calculations.HCDP.edbMethod> eosMethod;
            /// <summary>
            /// Returned by AuxAnalysisSequenceEventID as the field itself. The constructor sets its
            /// EventIndex to 255.
            /// </summary>
            private DeviceEvents.TrapOnly auxStreamEventID;
            private DTVariableAttribute externVarTDC;
            private DTVariableAttribute externVarPD;
            [ObjectID(656)]
            private DTUInt32 paddingVariable;
            /// <summary>
            /// Ten-entry byte sequence, edited as text through StdAnalysisSequenceText. The
            /// constructor fills all ten entries with 255, and it treats auxAnalysisSequence below
            /// the same way.
            /// </summary>
            [FieldSize(1, 10, false)]
            private DTBytes stdAnalysisSequence;
            [FieldSize(1, 10, false)]
            private DTBytes auxAnalysisSequence;
            /// <summary>
            /// This field and the two network fields that follow are written through Translate in
            /// their setters, not by assigning Value directly.
            /// </summary>
            [ObjectID(744)]
            private DTUInt32 plugID;
            [ObjectID(747)]
            private DTUInt16 netPortAddress;
            [ObjectID(748)]
            private DTUInt16 netPortUsage;

            /// <summary>
            /// Reads bits 0–4 of the packed word, so the result is 0–31. For example, a word of
            /// 0x1227 reads as 7.
            /// </summary>
            public byte RolloverHour
            {
                get
                {
                    return (byte)(secretCode.Value & 0x1F);
                }
                set
                {
                    // Masking with 0xFFE0 clears only the hour bits, so the day-of-week and
                    // day-of-month fields and bits 13–15 survive. For example, 0x1234 becomes
                    // 0x1220, and setting 7 gives 0x1227.
                    ushort num = (ushort)(secretCode.Value & 0xFFE0);
                    // Out-of-range input wraps instead of being rejected. Setting 40 stores 8, and
                    // values 24–31 are stored as given.
                    value = (byte)(value & 0x1Fu);
                    num |= (ushort)value;
                    secretCode.Value = num;
                }
            }

            /// <summary>
            /// Bits 5–7 give 0–7. For example, 0x1227 reads as (0x20 &gt;&gt; 5) = 1.
            /// </summary>
            public byte RolloverDOW
            {
                get
                {
                    return (byte)((secretCode.Value & 0xE0) >> 5);
                }
                set
                {
                    // Masking with 0xFF1F clears only bits 5–7. For example, setting 5 on 0x1227
                    // gives 0x1207 | 0xA0 = 0x12A7. Values above 7 wrap, so 8 stores 0.
                    ushort num = (ushort)(secretCode.Value & 0xFF1F);
                    ushort num2 = (ushort)(value & 7);
                    num |= (ushort)(num2 << 5);
                    secretCode.Value = num;
                }
            }

            /// <summary>
            /// The day of month is stored minus one in bits 8–12 and read back plus one, so results
            /// run from 1 to 32. For example, 0x12A7 gives ((0x1200 &gt;&gt; 8) = 18) + 1 = 19.
            /// </summary>
            public byte RolloverDOM
            {
                get
                {
                    return (byte)(((secretCode.Value & 0x1F00) >> 8) + 1);
                }
                set
                {
                    // Zero is not decremented, which avoids wrapping the byte to 255. As a result,
                    // both 0 and 1 store 0 and read back as 1.
                    if (value > 0)
                    {
                        value--;
                    }
                    // Masking with 0xE0FF clears bits 8–12 and keeps the hour, day of week and
                    // bits 13–15. For example, setting 19 on 0x12A7 stores 18 as 0x1200, which
                    // leaves the word unchanged. Setting 33 stores 32 & 0x1F = 0, which reads back
                    // as 1.
                    ushort num = (ushort)(secretCode.Value & 0xE0FF);
                    ushort num2 = (ushort)(value & 0x1F);
                    num |= (ushort)(num2 << 8);
                    secretCode.Value = num;
                }
            }

            public Mibedor.Devices.Calculations.HCDP.edbMethod EOS_Method
            {
                get
                {
                    return eosMethod.Value;
                }
                set
                {
                    eosMethod.Value = value;
                }
            }

            /// <summary>
            /// Text view of the tick count. Reads return Text, and writes go through Translate, so
            /// how the string is parsed is decided by DTAnalysisTicks15. No check is made here.
            /// MinAnalysisTime and MaxAnalysisTime below work the same way.
            /// </summary>
            public string LongTapeRunTime
            {
                get
                {
                    return longTapeRunTicks.Text;
                }
                set
                {
                    longTapeRunTicks.Translate(value);
                }
            }

            public string MinAnalysisTime
            {
                get
                {
                    return absMinAnalysisTicks.Text;
                }
                set
                {
                    absMinAnalysisTicks.Translate(value);
                }
            }

            public string MaxAnalysisTime
            {
                get
                {
                    return absMaxAnalysisTicks.Text;
                }
                set
                {
                    absMaxAnalysisTicks.Translate(value);
                }
            }

            /// <summary>
            /// Raw integer, passed straight through with no range check in this class.
            /// </summary>
            public int StdTapeLength
            {
                get
                {
                    return tapeLengthMM.Value;
                }
                set
                {
                    tapeLengthMM.Value = value;
                }
            }

            /// <summary>
            /// Both float settings are plain pass-throughs. Their defaults are 100 for DeltaStart
            /// and 600 for MinMvForTape.
            /// </summary>
            public float DeltaStart
            {
                get
                {
                    return mVDeltaOnRra.Value;
                }
                set
                {
                    mVDeltaOnRra.Value = value;
                }
            }

            public float MinMvForTape
            {
                get
                {
                    return minMvForTape.Value;
                }
                set
                {
                    minMvForTape.Value = value;
                }
            }

            public bool InhibitStreamReset
            {
                get
                {
                    return inhibitStreamResetOnLongTapeRun.Value;
                }
                set
                {
                    inhibitStreamResetOnLongTapeRun.Value = value;
                }
            }

            public bool SyncCalTableGain
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }

            /// <summary>
            /// Unlike the Value-assigning setters above, PlugID, NetPortAddress and NetPortUsage
            /// write through Translate. Any conversion that method applies therefore affects these
            /// three properties only.
            /// </summary>
            public uint PlugID
            {
                get
                {
                    return plugID.Value;
                }
                set
                {
                    plugID.Translate(value);
                }
            }

            public ushort NetPortAddress
            {
                get
                {
                    return netPortAddress.Value;
                }
                set
                {
                    netPortAddress.Translate(value);
                }
            }

            public ushort NetPortUsage
            {
                get
                {
                    return netPortUsage.Value;
                }
                set
                {
                    netPortUsage.Translate(value);
                }
            }

            /// <summary>
            /// Both sequence properties convert through the same _getSequenceText and
            /// _parseSequenceText calls, so the std and aux sequences always share one text format.
            /// </summary>
            public string StdAnalysisSequenceText
            {
                get
                {
                    return _getSequenceText(stdAnalysisSequence);
                }
                set
                {
                    _parseSequenceText(stdAnalysisSequence, value);
                }
            }

            public string AuxAnalysisSequenceText
            {
                get
                {
                    return _getSequenceText(auxAnalysisSequence);
                }
                set
                {
                    _parseSequenceText(auxAnalysisSequence, value);
                }
            }

            /// <summary>
            /// The setter does not replace auxStreamEventID. It translates the given trap into the
            /// existing field, so the object set up by the constructor stays in place.
            /// </summary>
            public IEventTrap AuxAnalysisSequenceEventID
            {
                get
                {
                    return auxStreamEventID;
                }
                set
                {
                    auxStreamEventID.Translate(value);
                }
            }

            /// <summary>
            /// The base call fixes this section's arguments: 215, SectionCode.Setup_Application, 9u
            /// and 0u. The body then writes the defaults that the properties above report before
            /// any load.
            /// </summary>
            public ParametersV5(IDeviceApplication pIApp)
                : base(pIApp, 215, SectionCode.Setup_Application, 9u, 0u)
            {
                longTapeRunTicks.Value = 300;
                absMinAnalysisTicks.Value = 300;
                absMaxAnalysisTicks.Value = 9000;
                tapeLengthMM.Value = 91440;
                mVDeltaOnRra.Value = 100f;
                minMvForTape.Value = 600f;
                inhibitStreamResetOnLongTapeRun.Value = true;
                // The loop bound of 10 matches the 10 in both FieldSize attributes, so every entry
                // of each sequence starts at 255.
                for (int i = 0; i < 10; i++)
                {
                    stdAnalysisSequence[i] = byte.MaxValue;
                    auxAnalysisSequence[i] = byte.MaxValue;
                }
                // Uses the same 255 fill value as the two sequences.
                auxStreamEventID.EventIndex = byte.MaxValue;
            }

            /// <summary>
            /// Defers entirely to DeviceSection. No post-load adjustment of the packed rollover
            /// word or the sequences is made here.
            /// </summary>
            public override void OnLoadComplete()
            {
                base.OnLoadComplete();
            }
        }
    }
}
