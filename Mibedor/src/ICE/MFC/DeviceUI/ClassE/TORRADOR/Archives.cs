/*
 * Groups periodic-sampling entries that point into the product stream results area by the stream
 * they fall in and by the schedule that clears them, then orders the groups by stream index.
 * GetList walks every sample, finds the stream whose byte range holds the sample's offset, and
 * merges samples with the same stream and schedule into one group. Finalize copies the rollover
 * hour and day-of-month from application setup into ReportFormatting. The two _findVariable
 * overloads search a section's children, one by object ID (extended-field children included) and
 * one by data type.
 */
using System;
using System.Collections.Generic;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    internal sealed class Archives
    {
		/// <summary>
		/// One group of periodic samples that share a stream index and a clear schedule; the
		/// constructor seeds Entries with the group's first sample.
		/// </summary>
		private class sAverages
		{
			public int StreamIndex;
			public DeviceEvents.edbSchedule sceduleType = DeviceEvents.edbSchedule.Invalid;
			public List<IPeriodSample> Entries = new List<IPeriodSample>();

			public sAverages(int streamIndex, DeviceEvents.edbSchedule sch, IPeriodSample ps)
			{
				StreamIndex = streamIndex;
				sceduleType = sch;
				Entries.Add(ps);
			}

			public static List<sAverages> GetList(IDeviceApplication iApp)
			{
				// Precondition: iApp must return an IProductStreamResults and an IPeriodSamples
				// for these two codes, because the cast results are used without a null check.
				var iStreams = iApp[SectionCode.Results_Stream] as IProductStreamResults;
				var ips = iApp[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
				var samples = ips.Array.ToArray();
				var alist = new List<sAverages>();

				foreach (var ps in samples)
				{
					// Samples whose variable lives in any other area are skipped and never appear
					// in a group.
					if (ps.Variable.AreaCode == iStreams.Section.NativeCode)
					{
						uint offset = ps.Variable.AreaOffset;
						// If no stream range holds the offset, pindex stays -1 and schType stays
						// Invalid, so such samples are grouped under stream index -1.
						int pindex = -1;
						DeviceEvents.edbSchedule schType = DeviceEvents.edbSchedule.Invalid;

                        // locate stream index.
                        for (int i = 0; i < iStreams.Array.Count; ++i)
                        {
                            var str = iStreams.Array.GetAbsObject(i) as IDeviceObject;
                            uint eLow = str.ByteOffset;
                            // Each stream covers the bytes from ByteOffset up to but not including
                            // ByteOffset + BitSize/8; for example, ByteOffset 40 and BitSize 256
                            // give 40 to 71, and a sample at offset 72 falls in the next stream.
                            uint eHigh = (uint)(str.BitSize >> 3) + eLow;

                            if (offset >= eLow && offset < eHigh)
                            {
                                pindex = i;
                                // locate schedule type
                                schType = getSceduleType(ps);
                                break;
                            }
                        }

						// look for pindex and schtype.
						bool valid = false;
						// A linear search for a group with the same stream and schedule, so
						// repeated pairs add to one group instead of creating a new one.
						for (int i = 0; i < alist.Count; ++i)
						{
							if (alist[i].StreamIndex == pindex)
							{
								if (alist[i].sceduleType == schType)
								{
									alist[i].Entries.Add(ps);
									valid = true;
									break;
								}
							}
						}

						if (!valid)
							alist.Add(new sAverages(pindex, schType, ps));
					}
				}

				// The sorter compares only StreamIndex, so groups of one stream with different
				// schedules compare equal and List.Sort does not fix their relative order; groups
				// with index -1 sort first.
				alist.Sort(new sorter());

				return alist;
			}

			/// <summary>
			/// Maps the clear-on generator's IndexOf to Hourly, Daily, Weekly or Monthly when it
			/// equals that enum member's byte value; any other value gives Invalid.
			/// </summary>
			private static DeviceEvents.edbSchedule getSceduleType(IPeriodSample ps)
			{
				if (ps.ClearOn.EventFlagGenerator.IndexOf == (byte)DeviceEvents.edbSchedule.Hourly)
				{
					return DeviceEvents.edbSchedule.Hourly;
				}
				else if (ps.ClearOn.EventFlagGenerator.IndexOf == (byte)DeviceEvents.edbSchedule.Daily)
				{
					return DeviceEvents.edbSchedule.Daily;
				}
				else if (ps.ClearOn.EventFlagGenerator.IndexOf == (byte)DeviceEvents.edbSchedule.Weekly)
				{
					return DeviceEvents.edbSchedule.Weekly;
				}
				else if (ps.ClearOn.EventFlagGenerator.IndexOf == (byte)DeviceEvents.edbSchedule.Monthly)
				{
					return DeviceEvents.edbSchedule.Monthly;
				}

				return DeviceEvents.edbSchedule.Invalid;
			}

			private class sorter : IComparer<sAverages>
			{
				#region IComparer<sAverages> Members
				public int Compare(sAverages x, sAverages y)
				{
					if (x.StreamIndex < y.StreamIndex)
						return -1;
					else if (x.StreamIndex > y.StreamIndex)
						return 1;
					return 0;
				}
				#endregion
			}
		}

		public static void Finalize(IDeviceApplication iApp)
		{
			// Requires the setup application section to be an IParametersHybrid.
			var parameters = iApp[SectionCode.Setup_Application] as IParametersHybrid;
			ReportFormatting.DailyRollover = parameters.RolloverHour;
			ReportFormatting.MonthlyRollover = parameters.RolloverDOM;
		}

		/// <summary>
		/// Direct children are searched first by ObjectID; only if none matches, children carrying
		/// ExtendedFieldAttribute are checked, and on an ID match in Objs the grandchild with that
		/// ObjectID is returned. Null when nothing matches.
		/// </summary>
		private static IDeviceObject _findVariable(IDeviceObject iSec, int dbID)
		{
			for (int i = 0; i < iSec.Children.Length; ++i)
				if (iSec.Children[i] != null
					&& iSec.Children[i].ObjectID == dbID)
					return iSec.Children[i];

			for (int i = 0; i < iSec.Children.Length; ++i)
			{
				if (iSec.Children[i] != null
					&& iSec.Children[i].HasAttribute(typeof(ExtendedFieldAttribute)))
				{
					var efa = iSec.Children[i].GetAttribute(typeof(ExtendedFieldAttribute)) as ExtendedFieldAttribute;
					// Stepping by 2 compares only the even-indexed entries of Objs with dbID.
					for (int j = 0; j < efa.Objs.Length; j += 2)
					{
						if (Convert.ToInt32(efa.Objs[j]) == dbID)
						{
							if (iSec.Children[i].Children.Length != 0)
							{
								for (int k = 0; k < iSec.Children[i].Children.Length; k++)
								{
									if (iSec.Children[i].Children[k].ObjectID == dbID)
									{
										return iSec.Children[i].Children[k];
									}
								}
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first non-null direct child of the given data type, or null.
		/// </summary>
		private static IDeviceObject _findVariable(IDeviceObject iSec, edbDataTypeCode tc)
		{
			for (int i = 0; i < iSec.Children.Length; ++i)
				if (iSec.Children[i] != null
					&& iSec.Children[i].DataType == tc)
					return iSec.Children[i];

			return null;
		}
    }
}
