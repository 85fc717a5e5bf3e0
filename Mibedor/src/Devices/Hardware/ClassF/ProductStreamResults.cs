/*
 * Builds the display tree for one product stream's result record. It chooses which component
 * values and calculated properties to show from flag words kept on the matching stream
 * configuration. The nested layouts cover raw data per component, a set of GPA calculation results
 * and ISO calculation results; the ISO layout is used once for primary and once for secondary
 * results. Record.GetActiveChildren reads the pivot table for component names and the stream at
 * the record's Ordinal for its flags, renames the affected fields and groups the selected ones.
 * The user's calculation suite preference decides whether GPA, ISO or both sets appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mibedor.Devices.Utilities;
using DTRealField = Mibedor.Devices.DTSingle;
using DTBitField = Mibedor.Devices.DTBits<uint>;

namespace Mibedor.Devices.Hardware.ClassF
{
	partial class HybridX
	{
		//------------------------------------------------------------------------------

		partial class ProductStreamResults : DeviceSection
		{
			public partial class Record : DeviceObject
			{
				/// <summary>
				/// Per-component layout of 0x10 bytes: four single-byte ids followed by three
				/// floats.
				/// </summary>
				class DTRawComponent : DeviceObject
				{
					internal const int Sz = 0x10;
					internal DTByte sensorClassAndID;
					internal DTByte splitMapID;
					internal DTByte calTableID;
					internal DTByte analysisID;
					internal DTRealField rawVAlue;

					[ObjectID(623)]
					internal DTRealField calValue;

					[ObjectID(386)]
					internal DTRealField molFrac;

					public DTRawComponent(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
					{
					}

					/// <summary>
					/// Named after the pivot table property at the same index as this component.
					/// </summary>
					public override string ObjectName
					{
						get
						{
							IPivotTable pivot = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
							return pivot.Properties[Ordinal].Name;
						}
					}
				}

				class DTGPAResults : DeviceObject
				{
					/// <summary>
					/// Twenty floats of four bytes, one for each calculation bit tested in
					/// GetActiveCalculations.
					/// </summary>
					internal const int Sz = 0x50;
					[ObjectID(488)]
					DTRealField molarMassGPA;
					[ObjectID(286)]
					DTRealField zFactor;
					[ObjectID(720)]
					DTRealField grossDryBTUAtPbTb;
					[ObjectID(721)]
					DTRealField grossSaturatedBTUAtPbTb;
					[ObjectID(722)]
					DTRealField grossActualBTUAtPbTb;
					[ObjectID(723)]
					DTRealField netDryBTUAtPbTb;
					[ObjectID(724)]
					DTRealField netSaturatedBTUAtPbTb;
					[ObjectID(725)]
					DTRealField netActualBTUAtPbTb;
					[ObjectID(732)]
					DTRealField realRelativeDensityGas;
					[ObjectID(291)]
					DTRealField wobbe;
					[ObjectID(734)]
					DTRealField gasDensity;
					[ObjectID(736)]
					DTRealField reidVaporPressure;
					[ObjectID(726)]
					DTRealField gpm;
					[ObjectID(727)]
					DTRealField galSCF_C2_Plus;
					[ObjectID(728)]
					DTRealField galSCF_C3_Plus;
					[ObjectID(729)]
					DTRealField galSCF_C4_Plus;
					[ObjectID(730)]
					DTRealField galSCF_C5_Plus;
					[ObjectID(731)]
					DTRealField galSCF_C6_Plus;
					[ObjectID(733)]
					DTRealField realRelativeDensityLiquid;
					[ObjectID(735)]
					DTRealField liqiudDensity;

					public DTGPAResults(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
					{
					}

					/// <summary>
					/// Walks bits 0 to 19 from the low end, shifting right after each pass, and bit
					/// i adds the field listed under case i. That case order is not the field
					/// declaration order: bit 8 is gpm and bit 14 is realRelativeDensityGas. For
					/// example, 0x5 returns molarMassGPA and grossDryBTUAtPbTb, and bits 20 and
					/// above are ignored here.
					/// </summary>
					public List<IDeviceObject> GetActiveCalculations(uint bitFields) {
						List<IDeviceObject> obs = new List<IDeviceObject>();
						for (int i = 0; i < 20; i++)
						{
							if((bitFields & 0x01) != 0) {
								switch (i)
								{
									case 0: obs.Add(molarMassGPA); break;
									case 1: obs.Add(zFactor); break;
									case 2: obs.Add(grossDryBTUAtPbTb); break;
									case 3: obs.Add(grossSaturatedBTUAtPbTb); break;
									case 4: obs.Add(grossActualBTUAtPbTb); break;
									case 5: obs.Add(netDryBTUAtPbTb); break;
									case 6: obs.Add(netSaturatedBTUAtPbTb); break;
									case 7: obs.Add(netActualBTUAtPbTb); break;
									case 8: obs.Add(gpm); break;
									case 9: obs.Add(galSCF_C2_Plus); break;
									case 10: obs.Add(galSCF_C3_Plus); break;
									case 11: obs.Add(galSCF_C4_Plus); break;
									case 12: obs.Add(galSCF_C5_Plus); break;
									case 13: obs.Add(galSCF_C6_Plus); break;
									case 14: obs.Add(realRelativeDensityGas); break;
									case 15: obs.Add(realRelativeDensityLiquid); break;
									case 16: obs.Add(wobbe); break;
									case 17: obs.Add(gasDensity);break;
									case 18: obs.Add(liqiudDensity); break;
									case 19: obs.Add(reidVaporPressure); break;
								}
							}
							bitFields = bitFields >> 1;
						}
						return obs;
					}
				};

				class DTISOResults : DeviceObject
				{
					/// <summary>
					/// Twenty-two floats of four bytes, matching the 22 bits scanned by
					/// GetActiveCalculations.
					/// </summary>
					public const int Sz = 0x58;
					[ObjectID(840)]
					DTRealField compressionFactorZ;
					[ObjectID(841)]
					DTRealField molar_GrossCalorificValue;
					[ObjectID(842)]
					DTRealField molar_NetCalorificValue;
					[ObjectID(843)]
					DTRealField mass_GrossCalorificValue;
					[ObjectID(844)]
					DTRealField mass_NetCalorificValue;
					[ObjectID(845)]
					DTRealField volume_GrossCalorificValue;
					[ObjectID(846)]
					DTRealField volume_NetCalorificValue;
					[ObjectID(847)]
					DTRealField realGas_GrossCalorificDryValue;
					[ObjectID(848)]
					DTRealField realGas_NetCalorificDryValue;
					[ObjectID(849)]
					DTRealField idealGas_RelativeDensity;
					[ObjectID(850)]
					DTRealField idealGas_Density;
					[ObjectID(851)]
					DTRealField idealGas_GrossWobbeIndex;
					[ObjectID(852)]
					DTRealField idealGas_NetWobbeIndex;
					[ObjectID(853)]
					DTRealField realGas_RelativeDensity;
					[ObjectID(854)]
					DTRealField realGas_Density;
					[ObjectID(855)]
					DTRealField realGas_GrossWobbeIndex;
					[ObjectID(856)]
					DTRealField realGas_NetWobbeIndex;
					[ObjectID(868)]
					DTRealField realGas_GrossCalorificSatValue;
					[ObjectID(869)]
					DTRealField realGas_NetCalorificSatValue;
					[ObjectID(857)]
					DTRealField molarVolume;
					[ObjectID(858)]
					DTRealField molarMass;
					[ObjectID(859)]
					DTRealField zAir;

					[ObjectID(840)]
					public float CompressionFactorZ { get { return compressionFactorZ.Value; } }
					[ObjectID(841)]
					public float Molar_GrossCalorificValue { get { return molar_GrossCalorificValue.Value; } }
					[ObjectID(842)]
					public float Molar_NetCalorificValue { get { return molar_NetCalorificValue.Value; } }
					[ObjectID(843)]
					public float Mass_GrossCalorificValue { get { return mass_GrossCalorificValue.Value; } }
					[ObjectID(844)]
					public float Mass_NetCalorificValue { get { return mass_NetCalorificValue.Value; } }
					[ObjectID(845)]
					public float Volume_GrossCalorificValue { get { return volume_GrossCalorificValue.Value; } }
					[ObjectID(846)]
					public float Volume_NetCalorificValue { get { return volume_NetCalorificValue.Value; } }
					[ObjectID(847)]
					public float RealGas_GrossCalorificDryValue { get { return realGas_GrossCalorificDryValue.Value; } }
					[ObjectID(848)]
					public float RealGas_NetCalorificDryValue { get { return realGas_NetCalorificDryValue.Value; } }
					[ObjectID(849)]
					public float IdealGas_RelativeDensity { get { return idealGas_RelativeDensity.Value; } }
					[ObjectID(850)]
					public float IdealGas_Density { get { return idealGas_Density.Value; } }
					[ObjectID(851)]
					public float IdealGas_GrossWobbeIndex { get { return idealGas_GrossWobbeIndex.Value; } }
					[ObjectID(852)]
					public float IdealGas_NetWobbeIndex { get { return idealGas_NetWobbeIndex.Value; } }
					[ObjectID(853)]
					public float RealGas_RelativeDensity { get { return realGas_RelativeDensity.Value; } }
					[ObjectID(854)]
					public float RealGas_Density { get { return realGas_Density.Value; } }
					[ObjectID(855)]
					public float RealGas_GrossWobbeIndex { get { return realGas_GrossWobbeIndex.Value; } }
					[ObjectID(856)]
					public float RealGas_NetWobbeIndex { get { return realGas_NetWobbeIndex.Value; } }
					[ObjectID(868)]
					public float RealGas_GrossCalorificSatValue { get { return realGas_GrossCalorificSatValue.Value; } }
					[ObjectID(869)]
					public float RealGas_NetCalorificSatValue { get { return realGas_NetCalorificSatValue.Value; } }
					[ObjectID(857)]
					public float MolarVolume { get { return molarVolume.Value; } }
					[ObjectID(858)]
					public float MolarMass { get { return molarMass.Value; } }
					[ObjectID(859)]
					public float ZAir { get { return zAir.Value; } }

					public DTISOResults(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
					{
					}

					/// <summary>
					/// Bit i selects children[i], which is renamed before it is returned. The name
					/// id is ObjectID - 40 for primary and ObjectID - 20 for secondary, so 841 maps
					/// to 801 or 821.
					/// </summary>
					public List<IDeviceObject> GetActiveCalculations(uint calcItems, bool isSecondary)
					{
						List<IDeviceObject> obs = new List<IDeviceObject>();
						for (int i = 0; i < 22; i++)
						{
							if ((calcItems & 0x01) != 0)
							{
								DTSingle ob = children[i] as DTSingle;
								int id = ob.ObjectID - (isSecondary ? 20 : 40);
								// 868 and 869 do not follow that shift: primary adds 2 and
								// secondary adds 4, so 868 becomes 870 or 872.
								if (ob.ObjectID == 868 || ob.ObjectID == 869)
									id = ob.ObjectID + (isSecondary ? 4 : 2);
								ob.SetName(Language.Name(id));
								obs.Add(ob);
							}
							// Shifting keeps the tested bit at position 0, and bits above 21 are
							// never examined.
							calcItems = calcItems >> 1;
						}
						return obs;
					}
				}

				public override IDeviceObject[] GetActiveChildren()
				{
					IPivotTable pivot = App[SectionCode.Setup_Pivot_Table] as IPivotTable;

					IProductStreams strms = App[SectionCode.Setup_Streams] as IProductStreams;
					// The stream configuration at this record's Ordinal supplies every flag word
					// used below.
					IHybridProductStreamX strm = strms.Array[Ordinal] as IHybridProductStreamX;

					List<IDeviceObject> displayObjs = new List<IDeviceObject>();
					List<IDeviceObject> partialDLV = new List<IDeviceObject>();
					List<IDeviceObject> partialDWT = new List<IDeviceObject>();

					ulong flags = strm.PivotTableFlags;
					// With no pivot flags set, no component groups are shown and the partial lists
					// stay empty, which also hides the dLVFrac and dWTFrac groups further down.
					if (flags != 0)
					{
						List<IDeviceObject> raws = new List<IDeviceObject>();
						List<IDeviceObject> mfracs = new List<IDeviceObject>();

						// Bit i of flags selects pivot property i, and a null property is skipped
						// even when its bit is set. Only selected entries are renamed and listed;
						// flags 0b101 handles components 0 and 2.
						for (int i = 0; i < MAX_DEF_MOLE_COMPONENTS; i++)
						{
							IPivotItem prop = pivot.Properties[i];
							if(prop != null && (flags & 0x1) != 0) {
								string ts = prop.Name;
								rawData[i].calValue.SetName(ts);
								rawData[i].molFrac.SetName(ts);
								components[i].SetName(ts);
								dLVFrac[i].SetName(ts);
								dWTFrac[i].SetName(ts);
								if ((flags & 0x01) != 0)
								{
									raws.Add(rawData[i]);
									mfracs.Add(components[i]);
									partialDLV.Add(dLVFrac[i]);
									partialDWT.Add(dWTFrac[i]);
								}
							}
							flags = flags >> 1;
						}
						// The raw and mole fraction groups wrap the full arrays but list only the
						// selected entries, with componentTotal placed between them.
						displayObjs.Add(new DTComponentGroup(this, rawData, -1, raws));
						displayObjs.Add(componentTotal);
						displayObjs.Add(new DTComponentGroup(this, components, -1, mfracs));
					}
					
					// A preference of 0 shows both suites, while GPA or ISO shows only that suite.
					if ((int)BaseUserPreferences.CalculationsToUse == 0 || BaseUserPreferences.CalculationsToUse == BaseUserPreferences.CalculationSuite.GPA)
					{
						// Bits 0 to 19 pick the GPA calculations; bits 20 and 21 gate the dLVFrac
						// and dWTFrac groups.
						uint bitFields = strm.CalculationFlagsGPA;
						List<IDeviceObject> l = gpaResults.GetActiveCalculations(bitFields);
						if (l != null && l.Count > 0)
							displayObjs.Add(new DTComponentGroup(this, gpaResults, -1, l));

						if (Miscellaneous.GetBitState(bitFields, 20) && partialDLV.Count > 0)
							displayObjs.Add(new DTComponentGroup(this, dLVFrac, -1, partialDLV));

						if (Miscellaneous.GetBitState(bitFields, 21) && partialDWT.Count > 0)
							displayObjs.Add(new DTComponentGroup(this, dWTFrac, -1, partialDWT));
					}

					if ((int)BaseUserPreferences.CalculationsToUse == 0 || BaseUserPreferences.CalculationsToUse == BaseUserPreferences.CalculationSuite.ISO)
					{
						ulong fields = strm.CalculationFlagsISO;
						// The ISO flags pack two 22-bit sets, bits 0 to 21 for primary and bits 22
						// to 43 for secondary; fields = 0x400001 sets bit 0 in both.
						uint bitFields = (uint)(fields & 0x3FFFFF);

						List<IDeviceObject> l = primary.GetActiveCalculations(bitFields, false);
						if (l != null && l.Count > 0)
							displayObjs.Add(new DTComponentGroup(this, primary, -1, l));

						bitFields = (uint)((fields >> 22) & 0x3FFFFF);
						l = secondary.GetActiveCalculations(bitFields, true);
						if (l != null && l.Count > 0)
							displayObjs.Add(new DTComponentGroup(this, secondary, -1, l));
					}

					// h2sRRA is appended last whatever the flags are.
					displayObjs.Add(h2sRRA);
					return displayObjs.ToArray();
				}
			};
			}
		};
}
