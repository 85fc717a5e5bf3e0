/*
 * Computes base-condition constants and per-pivot tables for a hybrid product stream record, and
 * chooses which of those constants appear as active children. GetActiveChildren lists the two
 * temperatures and the base pressure, then adds scalars according to CalculationFlags bits.
 * CalculateStatics hands the record to _calcStatics. That method writes the scalars first, because
 * the later loops read sIdealGasMolarVolumeAtPbTb and sDeltaHforLiquidWater. It then fills sZBase,
 * sGPM, sHVG and sHVN for each pivot index below MAX_CMP_PIVOTS.
 */
using System;
using System.Collections.Generic;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Containers;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Interfaces.UI;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	internal partial class Hybrid
	{
		/*******************************************************************************
		*	SetupStreams
		*******************************************************************************/
		private partial class ProductStreams : DeviceSection, IProductStreams
		{
			/*******************************************************************************
			*	Record
			*******************************************************************************/
			public new partial class Record : DeviceObject, IHybridProductStream
			{
				public override IDeviceObject[] GetActiveChildren()
				{
					List<IDeviceObject> list = new List<IDeviceObject>();
					list.Add(tempStandardDegC);
					list.Add(tempBaseDegC);
					list.Add(presBaseKPa);
					IMoleComponentsHybrid moleComponents = App[SectionCode.Setup_Pivot_Table] as IMoleComponentsHybrid;
					uint calcFlags = CalculationFlags;
					// Bits 0 to 3 of CalculationFlags each enable one scalar, tested by shifting a
					// copy right once per pass; e.g. flags 0x5 add sZAirAtPbTb and
					// sDeltaHforLiquidWater.
					for (int i = 0; i < 4; ++i)
					{
						if ((calcFlags & 0x0001) != 0)
						{
							//==============================================
							// Z, Vm, HeatFormation, HeatEvap
							//==============================================
							switch (i)
							{
								case 0:
									list.Add(sZAirAtPbTb);
									break;
								case 1:
									list.Add(sIdealGasMolarVolumeAtPbTb);
									break;
								case 2:
									list.Add(sDeltaHforLiquidWater);
									break;
								case 3:
									list.Add(sHeatOfVaporizationOfWater);
									break;
							}
						}
						calcFlags >>= 1;
					}
					// Bit 20 is tested on the unshifted property, not on the shifted copy.
					if ((CalculationFlags & (1<<20)) != 0)
						list.Add(presHCDPKPa);
					return list.ToArray();
				}

				public void CalculateStatics(MolecularPivots pivots)
				{
					_calcStatics(this, pivots);
				}
				private static void _calcStatics(Record rec, MolecularPivots pivots)
				{
					// Indexed by pivot number in the first per-pivot loop, so it needs an entry
					// for every index below MAX_CMP_PIVOTS.
					float[] gasDensities = {
																		 59.138f,
																		 91.128f,
																		 58.746f,
																		 37.488f,
																		 36.391f,
																		 175.62f,
																		 74.16f, 
																		 111.300f,
																		 89.684f,
																		 112.95f, 
																		 30.637f,
																		 31.801f,
																		 27.414f, 
																		 27.658f,
																		 24.38f, 
																		 21.73f, 
																		 19.57f,
																		 17.816f,
																		 16.334f,
																		 98.693f,
																		 112.5f,
																		 26.105f,
																		 24.153f, 
																		 24.567f,
																		 24.012f,
																		 24.451f,
																		 64.081f,
																		 39.293f,
																		 78.592f, 
																		 68.901f};

					float[,] _limitHCDPParameters = {	{4f, 137.78f }, {0f, 26.994f}, {0f,   181.233f },
																						{3f,  29.948f }, {2.6667f, -18.193f},  {0f,0f },
																						{4.0708f,0f}, {0f,0f }, {0f,0f },
																						{0f,0f}, {2.5f, -167.062f}, {2.5f, -167.062f},
																						{2.4f,0f}, {2.4f,0f}, {2.3333f,0f}, {2.2857f,0f}, {2.25f,0f},
																						{2.2222f,0f}, {2.2f,0f},
																						{0f,0f}, {0f,0f},
																						{2.4f,0f}, {2.3333f,0f}, {2.3333f,0f}, {2.3333f,0f}, {2.3333f,0f},
																						{2f,0f}, {2f,0f }, {4f,0f }, {0f,0f} };



					int i;
					float tF, tB, thalpyCO2, thalpyCO, thalpyH2, thalpyH2S, presBaseAtm;
					float[] StoichAgaSum = new float[MAX_CMP_PIVOTS];
					float hGasT,hGasT2,hGasT3,hIdealT2,hIdealT2AllT3,hIdealT3,hLiquid,virial,SZeroAllT3,HG1,SZeroAllT3All4,SZeroInertT3,SZeroInertT3All4;
					float enthalpyPivot2, enthalpyPivot5, hvgmin, hvgmax;
					float[,] HvPressure = new float[MAX_CMP_PIVOTS, 4];
					Boolean bool1;

					float TempStandardF = rec.tempStandardDegC.Value;
					float TempBasePressureF = rec.tempBaseDegC.Value;
					presBaseAtm = rec.presBaseKPa.Value;
					// Both temperature fields are shifted by 273.15. presBaseAtm holds the raw
					// presBaseKPa value, while the local presBaseKPa holds that value divided by
					// 101.325.
					tF = TempStandardF + 273.15f;
					tB = TempBasePressureF + 273.15f;
					float presBaseKPa = rec.presBaseKPa.Value / 101.325f;

					// hGasT and hGasT2 hold tB squared and cubed for the virial polynomial. Both
					// names are reused later for other quantities.
					hGasT = tB * tB;
					hGasT2 = tB * tB * tB;
					enthalpyPivot2 = pivots.Properties[2].Enthalpy;
					enthalpyPivot5 = pivots.Properties[5].Enthalpy;
					hLiquid = -0.1257f + 0.000591f * tB - .000000662f * (tB * tB);
					// These scalars must be set before the heating loops, which read
					// sDeltaHforLiquidWater and the molar volume back from the record.
					rec.sZAirAtPbTb.Value = 1f + hLiquid * presBaseAtm / (8.314472f * tB);
					rec.sIdealGasMolarVolumeAtPbTb.Value = 8.314472f * (tB / presBaseAtm);
					rec.sDeltaHforLiquidWater.Value = -75.29f * (tF - tB);
					// Two linear pieces meet at 288.15. tB = 273.15 gives 45.074, and the lower
					// piece at 288.15 gives 45.074 - 15 × 0.0427333 = 44.433, which equals the
					// upper piece's start, so there is no jump.
					if (tB < 288.15f)
						rec.sHeatOfVaporizationOfWater.Value = 45.074f + (tB - 273.15f) * -0.0427333f;
					else
                        rec.sHeatOfVaporizationOfWater.Value = 44.433f + (tB - 288.15f) * -0.0417f;

					for (i = 0; i < MAX_CMP_PIVOTS; i++)
					{
						 IMoleComponentAGA5 MolePivotsHCDP = pivots.Properties[i];
						 // A cubic in tB built from the four virial coefficients. sZBase takes the
						 // square root of the absolute scaled value, so a negative sum does not
						 // produce NaN.
						 virial = MolePivotsHCDP._2ndVirialCoefficients[0] + MolePivotsHCDP._2ndVirialCoefficients[1] * tB + MolePivotsHCDP._2ndVirialCoefficients[2] * hGasT + MolePivotsHCDP._2ndVirialCoefficients[3] * hGasT2;
						 rec.sZBase[i] = (float)Math.Pow(Math.Abs(virial * presBaseAtm / (8.314472f * tB)), 0.5);
						 // A zero entry leaves the reciprocal at zero, so sGPM becomes 0 instead
						 // of infinity.
						 virial = gasDensities[i];
						 if (virial != 0)
								virial = 1f / virial;
						 rec.sGPM[i] = virial * 1000f * presBaseKPa;
					}


            //===============================================
            // heating values
            //===============================================
            float tTop = tB - tF;
						// tTop uses the shifted values, but tT2 and tT3 use the raw inputs: half
						// the difference of their squares and a third of the difference of their
						// cubes.
						float tT2 = (TempBasePressureF * TempBasePressureF - TempStandardF * TempStandardF)/2f;
						float tT3 = (TempBasePressureF * TempBasePressureF * TempBasePressureF - TempStandardF * TempStandardF * TempStandardF)/3f;
						for (i = 0; i < MAX_CMP_PIVOTS; i++)
						{
							 IMoleComponentAGA5 MolePivotsHCDP = pivots.Properties[i];
							 hIdealT2 = MolePivotsHCDP.HeatGas[0] * 8.314472f * tTop;
							 hIdealT2AllT3 = MolePivotsHCDP.HeatGas[1] * .01f * 8.314472f * tT2;
							 hIdealT3 = MolePivotsHCDP.HeatGas[2] * .00001f * 8.314472f * tT3;
							 // Each pivot's three HeatGas terms are scaled by 1, 0.01 and 0.00001,
							 // with the temperature spans above, and summed.
							 StoichAgaSum[i] = hIdealT2 + hIdealT2AllT3 + hIdealT3;
						}

						// Four pivots' sums, chosen by fixed index, feed the stoichiometric
						// corrections of every pivot below.
						thalpyCO2 = StoichAgaSum[9];
						thalpyH2 = StoichAgaSum[5];
						thalpyCO = StoichAgaSum[2];
						thalpyH2S = StoichAgaSum[29];

						for (i = 0; i < MAX_CMP_PIVOTS; i++)
						{
							 IMoleComponentAGA5 MolePivotsHCDP = pivots.Properties[i];
							 // HG1, hGasT and hGasT2 are reused here for this pivot's HeatGas
							 // coefficients.
							 HG1 = MolePivotsHCDP.HeatGas[0];
							 hGasT = MolePivotsHCDP.HeatGas[1];
							 hGasT2 = MolePivotsHCDP.HeatGas[2];
							 hGasT3 = MolePivotsHCDP.Stoichiometrics[0] * thalpyCO2;
							 SZeroAllT3 = MolePivotsHCDP.Stoichiometrics[1] * rec.sDeltaHforLiquidWater.Value;
							 SZeroAllT3All4 = MolePivotsHCDP.Stoichiometrics[1] * thalpyH2;
							 SZeroInertT3 = MolePivotsHCDP.Stoichiometrics[2] * thalpyCO;
							 SZeroInertT3All4 = MolePivotsHCDP.Stoichiometrics[3] * thalpyH2S;
							 // Columns 3 and 2 differ only in the Stoichiometrics[1] term: column
							 // 3 uses thalpyH2, column 2 the liquid water value. Columns 1 and 0
							 // evaluate the HeatGas polynomial at the raw base temperature and at
							 // 25, with 625 being 25 squared.
							 HvPressure[i, 3] = -StoichAgaSum[i] + hGasT3 + SZeroAllT3All4 + SZeroInertT3 + SZeroInertT3All4;
							 HvPressure[i, 2] = -StoichAgaSum[i] + hGasT3 + SZeroAllT3 + SZeroInertT3 + SZeroInertT3All4;
							 HvPressure[i, 1] = 8.314472f * (HG1 + TempBasePressureF * hGasT * .01f + hGasT2 * .00001f * TempBasePressureF);
							 HvPressure[i, 0] = 8.314472f * (HG1 + 25f * hGasT * .01f + hGasT2 * .00001f * 625);
						}

						for (i = 0; i < MAX_CMP_PIVOTS; i++)
						{
							IMoleComponentAGA5 MolePivotsHCDP = pivots.Properties[i];
							// Pivots 1, 2, 19 and 20 get zero heating values.
							switch (i)
							{
								case 1:
								case 2:
								case 19:
								case 20:
									bool1 = true;
									break;
								default:
									bool1 = false;
									break;
							}

							// Stoichiometrics[2] weights pivot 2's enthalpy and Stoichiometrics[1]
							// weights pivot 5's. The minimum form also takes 44.016 off pivot 5's
							// term, and both sums are made absolute after subtracting the pivot's
							// own enthalpy.
							float stoich = MolePivotsHCDP.Stoichiometrics[2];
                            float stoichMax = MolePivotsHCDP.Stoichiometrics[1];
                            float thalpy = MolePivotsHCDP.Enthalpy;

							//==============================================
							// Calculate Heating Values
							//==============================================
							hvgmin = Math.Abs(stoich * enthalpyPivot2 + stoichMax * (enthalpyPivot5 - 44.016f) - thalpy);
							hvgmax = Math.Abs(stoich * enthalpyPivot2 + stoichMax * enthalpyPivot5 - thalpy);
							// Pivot 6 adds the absolute product of its Stoichiometrics[3] and
							// pivot 29's enthalpy to both values.
							if (i == 6)
							{
								float multH2 = pivots.Properties[6].Stoichiometrics[3];
								float hvnH2S = pivots.Properties[29].Enthalpy;
								float deltaHvn = Math.Abs(multH2 * hvnH2S);
								hvgmin += deltaHvn;
								hvgmax += deltaHvn;
							}

							if (!bool1)
							{
								// The minimum is corrected by column 2 and the maximum by column
								// 3, each scaled by 0.001.
								hGasT = hvgmin - 0.001f * HvPressure[i, 2];
								hGasT2 = hvgmax - 0.001f * HvPressure[i, 3];
							}
							else
							{
								hGasT = 0;
								hGasT2 = 0;
							}
							// Both values are divided by the molar volume; e.g. 800 over 20 gives
							// 40. This is float arithmetic, so a zero base pressure makes the
							// volume infinite and the results 0 rather than throwing.
							rec.sHVG[i] = hGasT / rec.sIdealGasMolarVolumeAtPbTb.Value;
							rec.sHVN[i] = hGasT2 / rec.sIdealGasMolarVolumeAtPbTb.Value;
						}
					} // _calcStatics()


					public override string ToString() { return ObjectName; }
				} // class Record
		} // class ProductStreams
	} // class Hybrid
} // namespace Mibedor.ICE.Devices.ClassE.Hybrid
