/*
 * Edits and serializes the logic program: a user-facing list of diagrams, each holding its own
 * gates, each holding its input leads. PreprocessOnCommit flattens that tree into three fixed-size
 * arrays in diagram order. It turns each lead's gate reference from diagram-relative to absolute,
 * links leads that share a variable to the earliest such lead, and pads unused slots with blank
 * objects. Write runs that flattening, then emits a stored-diagram count followed by every slot of
 * all three arrays. Diagrams and gates record the first and last index of their children in the
 * next array, and ConsumeGatesFromSection undoes the gate-index shift when a diagram is rebuilt
 * from a flat gate list.
 */
using Mibedor.Devices.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace Mibedor.Devices.Hardware.ClassF
{
	partial class HybridX
	{
		private partial class LogicDiagrams : DeviceSection, ILogicDiagrams
		{
			public override void Write(Stream stream)
			{
				// The flattening is skipped only when all three arrays already hold their maximum
				// counts; since PreprocessOnCommit restores Count to the used entries, it runs
				// whenever any array has free slots.
				if (diagrams.Count < MAX_DEF_LOGIC_DIAGRAMS || gates.Count < MAX_DEF_LOGIC_GATES || leads.Count < MAX_DEF_LOGIC_LEADS)
					PreprocessOnCommit();
				// The leading count is the number of diagrams that PreprocessOnCommit stores in a
				// slot, so empty diagrams are left out.
				int stored = 0;
				foreach (ILogicDiagram d in uiElements) if (d.Array.Count > 0) stored++;
				Serialization.Write(stored, stream);
				// GetAbsItem reaches slots past Count, so the blank padding from
				// PreprocessOnCommit is written too and the output has the same length however
				// many entries are in use.
				for (int forI = 0; forI < MAX_DEF_LOGIC_DIAGRAMS; forI++)
					diagrams.GetAbsItem(forI).Write(stream);
				for (int forI = 0; forI < MAX_DEF_LOGIC_GATES; forI++)
					gates.GetAbsItem(forI).Write(stream);
				for (int forI = 0; forI < MAX_DEF_LOGIC_LEADS; forI++)
					leads.GetAbsItem(forI).Write(stream);
			}

			/// <summary>
			/// The section always has the fixed size Sz, whatever recordCount is passed.
			/// </summary>
			public override ushort AccessSize(int recordCount)
			{
				return Sz;
			}

			public DTArray<ILogicDiagram> Array { get => diagrams; }

			public DTArray<ILogicGate> Gates { get => gates; }

			public List<ILogicDiagram> UIElementDiagrams { get => uiElements; }

			/// <summary>
			/// The new diagram goes only into the user list, numbered by its position there; it
			/// reaches the flat diagrams array at the next PreprocessOnCommit. Returns null once
			/// the list holds MAX_DEF_LOGIC_DIAGRAMS entries.
			/// </summary>
			public ILogicDiagram CreateDiagram()
			{
				if (uiElements.Count < MAX_DEF_LOGIC_DIAGRAMS)
				{
					var l = new Diagram(diagrams, -1, 0, uiElements.Count, null);
					uiElements.Add(l);
					App.Update(this);
					return l;
				}
				return null;
			}

			/// <summary>
			/// Removing from the user list leaves the flat arrays as they are until the next
			/// PreprocessOnCommit rebuilds them.
			/// </summary>
			public void DeletDiagram(ILogicDiagram diagram)
			{
				uiElements.Remove(diagram);
				App.Update(this);
			}

			/// <summary>
			/// Create a new gate, but the task of creating a new diagram for it is left for the UI.
			/// </summary>
			/// <param name="lType"></param>
			/// <returns></returns>
			public ILogicGate CreateGate(edbLogicType lType)
			{
				// Changing LogicType away from the constructor's Invalid runs ValidateLeadCount,
				// so the gate starts with the type's minimum leads. The gate is not put in any
				// diagram or in the gates array; the caller adds it to a diagram.
				Gate gra = new Gate(gates, -1, 0, -1, null);
				gra.LogicType = lType;
				return gra;
			}

			/// <summary>
			/// Searches the flat diagrams array, so only committed diagrams count. Returns the
			/// first gate of the type in diagram and gate order together with its diagram, or null
			/// with dgm set to null.
			/// </summary>
			public ILogicGate FindGate(edbLogicType lType, out ILogicDiagram dgm)
			{
				dgm = null;
				for (int x = 0; x < diagrams.Count; x++)
				{
					var ld = diagrams[x];
					for (int z = 0; z < ld.Array.Count; z++)
					{
						var g = ld.Array[z];
						if(g.LogicType == lType)
						{
							dgm = ld;
							return g;
						}
					}
				}
				return null;
			}
			/// <summary>
			/// Preprocess regsets.xml:LogicDiagrams
			/// <remarks>The preprocess step prepares the logic diagrams for serialization. Logic
			/// diagrams have a complicated structure and indexing method to work with the loader.</remarks>
			/// </summary>
			public void PreprocessOnCommit()
			{
				// Paired with CancelUpdates at the end, bracketing the rebuild of all three
				// arrays.
				App.BeginUpdate();
				//Wipe the slate clean
				diagrams.Wipe();
				gates.Wipe();
				leads.Wipe();

				//Begin serialzing the diagram structures
				byte pidIndex = 0;
				foreach(Diagram d in uiElements)
				{
					if(d.Array.Count > 0)// Do not write disabled/unused diagrams
					{
						// Set before the gates are added, because the setter takes the last index
						// from the diagram's gate count: with 10 gates already stored and 4 here,
						// the range is 10 to 13.
						d.FirstItemIndex = gates.Count;
						byte gateBaseIndex = (byte)gates.Count;
						foreach (Gate g in d.Array)
						{
							g.SetDiagram(d);
							// The same for leads: with 20 leads stored and 3 inputs, the range is
							// 20 to 22. Leads are appended in gate order just below, which keeps
							// each gate's leads contiguous.
							g.FirstItemIndex = leads.Count;
							if(g.LogicType == edbLogicType.PID)
							{
								// PID numbers run in commit order across all diagrams; every PID
								// gate after the tenth gets index 9.
								g.SetPIDIndex(pidIndex);
								if (pidIndex < 9) pidIndex++;//HybridX only allows 10 PID's #0-#9
							}


							// Lead GateIndex 255 means no gate; any other value is shifted. A
							// diagram based at gate 10 turns a relative 2 into 12. A base added by
							// an earlier pass is taken off first, so running this again keeps 12.
							foreach (Lead l in g.InputLeads)
							{
								// If we refer to another gate, adjust the index for absolute addressing
								if (l.GateIndex < 255)
								{
									l.GateIndex = (byte)(l.GateIndex - l.gateBase + gateBaseIndex);
									// Must come after the GateIndex assignment, because that
									// setter clears gateBase.
									l.gateBase = gateBaseIndex;
								}
								leads.AddItem(l);
							}
							gates.AddItem(g);
						}
						// Each diagram is stored after its gates, so diagram i in the flat array
						// is the i-th non-empty user diagram.
						diagrams.AddItem(d);
					}
				}
				/* Process forward references for all inputs. Since the gate processor works
				 * logically down the execution list, an input gate later in the chain must refer
				 * to a "Previous Cycle trap" so it can be evaluated next cycle.
				 */
				for(int x = 0; x < leads.Count; x++)
				{
					ILogicLead l = leads[x];
					// 127 means no earlier link. Example: if lead 7 has the same variable as leads
					// 3 and 5, it gets 3, the first match; the setter keeps each lead's invert
					// bit.
					l.ForwardLeadIndex = 127;
					if (l.Variable.IsValid)
					{
						for (int y = 0; y < x; y++)
							if (l.Variable.Equals(leads[y].Variable))
							{
								l.ForwardLeadIndex = (byte)y;
								break;
							}
					}
				}
				//Stuff the rest of the structures out with zeros
				int previousCount = diagrams.Count;
				while (diagrams.Count < diagrams.Length)
					diagrams.AddItem(new Diagram(diagrams, -1, 0, 0, null));
				diagrams.Count = previousCount;//The AddItems() above incremended the count. We need to revert it.

				previousCount = gates.Count;
				while (gates.Count < gates.Length)
					gates.AddItem(new Gate(gates, -1, 0, 0, null));
				gates.Count = previousCount;

				previousCount = leads.Count;
				while (leads.Count < leads.Length)
					leads.AddItem(new Lead(leads, -1, 0, 0, null));
				leads.Count = previousCount;
				App.CancelUpdates();	//Block any potential recursion.
			}

			/// <summary>
			/// Lead capacity is 200 minus the leads used by all gates of the user's diagrams, plus
			/// the leads this gate already holds.
			/// </summary>
			private int GetCapacity(Gate gate)
			{
				// Counts leads in the user diagrams rather than the flat array, so uncommitted
				// edits are included. Example: with a maximum of 200 and 150 in use, 5 of them on
				// this gate, the gate may hold 55.
				int used = 0;
				for (int x = 0; x < uiElements.Count; x++)
				{
					for (int y = 0; y < uiElements[x].Array.Count; y++)
						used += uiElements[x].Array[y].InputLeads.Count;
				}
				int free = MAX_DEF_LOGIC_LEADS - used;
				return gate.InputLeads.Count + free;
			}
			private int GetCapacity(Diagram diagram)
			{
				int used = 0;
				for (int x = 0; x < diagrams.Count; x++)
				{
					used += diagrams[x].Array.Count;
				}
				int free = MAX_DEF_LOGIC_GATES - used;
				return diagram.Array.Count + free;
			}
			/// <summary>
			/// The last index is first + count - 1 cut to a byte: first 10 and count 4 give 13, and
			/// a count of 0 gives the first index.
			/// </summary>
			private static byte _calculateLastIndex(int firstIndex, int count)
			{
				if (count < 1)
				{
					return (byte)firstIndex;
				}
				return (byte)(firstIndex + (count - 1));
			}
			/// <summary>
			/// Lead, gate and diagram records sit at a base plus a stride equal to each class's Sz,
			/// so lead 2 is at 1184 + 16 = 1200.
			/// </summary>
			private static uint _getLeadOffset(int index)
			{
				return (uint)(1184L + (8 * index));
			}
			private static uint _getGateOffset(int index)
			{
				return (uint)(624L + (8 * index));
			}
			private static uint _getDiagramOffset(int index)
			{
				return (uint)(52L * index);
			}
			/// <summary>
			/// Class representing a Logic Lead
			/// </summary>
			private class Lead : DeviceObject, ILogicLead
			{
				internal const int Sz = 8 ;
				/// <summary>
				/// indexGate holds the absolute source gate, with 255 meaning none; indexLead packs
				/// the forward lead index in bits 0 to 6 and the invert flag in bit 7.
				/// </summary>
				private DTVariableAttribute va;
				private DTByte indexGate;
				private DTByte indexLead;
				// The diagram base PreprocessOnCommit last added to the gate index; any other set
				// of GateIndex is relative and clears it.
				internal byte gateBase;

				public IVariableAttribute Variable
				{
					get => va;
					set => va.Translate(value);
				}
				public byte GateIndex
				{
					get => indexGate.Value;
					set
					{
						indexGate.Value = value;
						gateBase = 0;
					}
				}
				/// <summary>
				/// Only the low 7 bits are taken from the value, and bit 7 survives: with the
				/// stored byte at 133 (inverted, link 5), setting 3 stores 131. On a non-inverted
				/// lead, setting 200 stores 72.
				/// </summary>
				public byte ForwardLeadIndex
				{
					get => (byte)(indexLead.Value & 127);
					set
					{
						value &= 127;
						byte prevState = indexLead.Value;
						if ((prevState & 128) != 0)
							value |= 128;//Save the invert flag
						indexLead.Value = value;
					}
				}
				public bool IsInverted
				{
					get => (indexLead.Value & 128) != 0;
					set
					{
						// Only bit 7 changes; the forward link in the low bits stays.
						byte prevState = indexLead.Value;
						if(value)
							prevState |= 128;
						else
							prevState &= 127;
						indexLead.Value = prevState;
					}
				}

				public Lead(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
				{
					// New leads start with no source gate (255) and with no forward link or
					// inversion (127); the stream constructors take these values from the data
					// instead.
					indexGate.Value = 255;
					indexLead.Value = 127;
				}
				public Lead(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, -1, ofs, idx)
				{
					Read(stream);
				}
				public Lead(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi) : base(pISec, objId, ofs, idx, fi)
				{
					indexGate.Value = 255;
					indexLead.Value = 127;
				}
				public Lead(IDeviceSection pISec, uint ofs, int idx, Stream stream) : base(pISec, -1, ofs, idx)
				{
					Read(stream);
				}
			}// Leads

			private class Gate : DeviceObject, ILogicGate
			{
				internal const int Sz = 8;
				private List<ILogicLead> items = new List<ILogicLead>();
				private ILogicDiagram diagram = null;
				/// <summary>
				/// pt is the in-memory screen position; Write copies it into x and y, and Read
				/// copies them back.
				/// </summary>
				private Point pt;
				//
				private DTByte indexFirstLead;
				private DTByte indexLastLead;
				private DTEnum<edbLogicType> logicType;
				private DTByte indexPID;
				private DTUInt16 x;
				private DTUInt16 y;

				public string SymbolText => ProgrammingLogic.GateSymbolText(logicType.Value);

				public bool IsBoolInput => ProgrammingLogic.GetInputType(logicType.Value);

				public int FirstItemIndex
				{
					get => indexFirstLead.Value;
					// The last index comes from the current lead count, so the lead list must be
					// final before this is set, as PreprocessOnCommit does.
					set
					{
						indexFirstLead.Value = (byte)value;
						indexLastLead.Value = _calculateLastIndex(value, items.Count);
					}
				}
				public int LastItemIndex
				{ get => indexLastLead.Value; }
				public edbLogicType LogicType
				{
					get => logicType.Value;
					set
					{
						if (value != logicType.Value)
						{
							logicType.Value = value;
							ValidateLeadCount();
						}
					}
				}
				public Point ScreenPosition
				{
					get => pt;
					set => pt = value;
				}
				public List<ILogicLead> InputLeads => items;

				public int SetLeadCount(int count)
				{
					// A count outside min..max is ignored and the current count is returned: with
					// min 2 and max 4, asking for 5 leaves 3 leads at 3. Leads are removed from
					// the end, and each new lead takes its list position as index.
					int min = ProgrammingLogic.GateMinimumLeads(logicType.Value);
					int max = _maxleads(this);
					if(count >= min && count <= max)
					{
						while(items.Count > count)
							items.RemoveAt(items.Count - 1);
						while (items.Count < count)
						{
							Lead l = new Lead(this, 0, 0, items.Count, null);
							items.Add(l);
						}
					}
					return items.Count;
				}

				public int MaxLeads => _maxleads(this);

				public int MinLeads => ProgrammingLogic.GateMinimumLeads(logicType.Value);

				public bool IsFunctionBlock
				{
					get
					{
						switch (logicType.Value)
						{ case edbLogicType.LowPassFilter:
						  case edbLogicType.Type2_2:
						  case edbLogicType.Edge:
								return true;
						}
						return false;
					}
				}

				public void SetDiagram(ILogicDiagram pDiagram)
				{
					diagram = pDiagram;
				}

				public Gate(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
				{
					logicType.Value = edbLogicType.Invalid;
				}

				public Gate(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, -1, ofs, idx)
				{
					Read(stream);
				}
				public override void Validate()
				{
					// An impossible range, such as first 30 with last 20, or a first index at or
					// beyond the lead maximum, marks the gate as having no leads.
					if(indexFirstLead.Value >= MAX_DEF_LOGIC_LEADS || indexFirstLead.Value > indexLastLead.Value)
					{
						indexFirstLead.Value = indexLastLead.Value = 255;
						items.Clear();
					}
				}
				public override void Invalidate()
				{
					logicType.Value = edbLogicType.Invalid;
				}

				public override string ObjectName
				{
					get
					{
						if (diagram != null)
						{
							string name = diagram.Name;
							if (!string.IsNullOrEmpty(name))
								return string.Format("{0}:{1}", name, Language.EnumGetValue(typeof(edbLogicType), logicType.Value, App));
						}
						return null;
					}
				}
				public override void Read(Stream stream)
				{
					base.Read(stream);
					pt.X = x.Value;
					pt.Y = y.Value;
				}
				public override void Write(Stream stream)
				{
					// Coordinates are cast to ushort, so they are written as unsigned 16-bit
					// values.
					x.Value = (ushort)pt.X;
					y.Value = (ushort)pt.Y;
					// A gate without leads writes 255 for both indices while the stored index
					// fields stay as they were; the remaining fields follow in a fixed order:
					// type, PID index, x, y.
					if (items.Count == 0)
					{
						Serialization.Write((byte)255, stream);//FirstItem
						Serialization.Write((byte)255, stream);//LastItem
					}
					else
					{
						indexFirstLead.Write(stream);
						indexLastLead.Write(stream);
					}
					logicType.Write(stream);
					indexPID.Write(stream);
					x.Write(stream);
					y.Write(stream);
				}
				public void ValidateLeadCount()
				{
					// Raises the lead count to the type's minimum or cuts it to a fixed maximum; a
					// maximum of 0 or less applies no upper cut here.
					int min = ProgrammingLogic.GateMinimumLeads(logicType.Value);
					int max = ProgrammingLogic.GateMaxiumLeads(logicType.Value);
					if (items.Count < min)
						SetLeadCount(min);
					else if (max > 0 && items.Count > max)
						SetLeadCount(max);
				}

				public void AddLeads(List<Lead> list, int start, int count)
				{
					// Appends list[start] through list[start + count - 1] in order, after any
					// leads already present.
					for (int k = 0; k < count; k++)
						items.Add(list[start++]);
				}
				public List<ILogicLead> GetSortedList()
				{
					// Returns the gate's own list in its current order, so changes to it change
					// the gate.
					return items;
				}
				public void SetPIDIndex(byte pidIndex)
				{
					indexPID.Value = pidIndex;
				}
				private static int _maxleads(Gate gate)
				{
					// A negative maximum from ProgrammingLogic means the lead count is limited
					// only by free lead slots, taken from the LogicDiagrams section through App.
					int het = ProgrammingLogic.GateMaxiumLeads(gate.logicType.Value);
					if (het < 0)
					{
						LogicDiagrams l = gate.App[SectionCode.Setup_Logic_Diagrams] as LogicDiagrams;
						het = l.GetCapacity(gate);
					}
					return het;
				}
			}// Gates
			/// <summary>
			/// Class LogicDiagram. The logic concept here should be straightforward.
			/// </summary>
			private class Diagram : DeviceObject, ILogicDiagram
			{
				internal const int Sz = 52;
				[FieldSize(2, 19)]
				private DTANSIString name;
				private DeviceEvents.TrapAndInterval trigger;
				private DTByte indexFirstGate;
				private DTByte indexLastGate;
				private DTUInt16 screenHeight;
				private DTUInt64 ctrl;
				public string Name
				{
					get => name.Value;
					set => name.Value = value;
				}
				public DeviceEvents.TrapAndInterval WaitFor
				{
					get => trigger;
					set => trigger.Translate(value);
				}

				public int FirstItemIndex
				{
					get => indexFirstGate.Value;
					// As with Gate, the last gate index is derived from the current gate count, so
					// the gate list must be final first.
					set
					{
						indexFirstGate.Value = (byte)value;
						indexLastGate.Value = _calculateLastIndex(value, items.Count);
					}
				}
				public int LastItemIndex
				{ get => indexLastGate.Value; }
				public ushort ScreenHeight
				{
					get => screenHeight.Value;
					set => screenHeight.Value = value;
				}
				public ulong Controls
				{
					get => ctrl.Value;
					set => ctrl.Value = value;
				}
				public List<ILogicGate> Array => items;

				public void Add(ILogicGate obj)
				{
					// Only Gate instances are added or removed; any other ILogicGate is ignored.
					if (obj is Gate)
						items.Add(obj);
				}
				public void Remove(ILogicGate obj)
				{
					if (obj is Gate)
						items.Remove(obj);
				}
				public void SortGates()
				{
					// Gates are ordered by column, left to right, with X values within 5 of each
					// other counting as one column ordered by Y: (100,50), (103,10), (200,0) sort
					// as (103,10), (100,50), (200,0). Each gate then gets MoveTo with its new
					// position.
					items.Sort(new comparer());
					for (int y = 0; y < items.Count; y++)
						items[y].MoveTo(y, 0);
				}

				public byte FirstGateIndex => indexFirstGate.Value;

				private List<ILogicGate> items = new List<ILogicGate>();

				public Diagram(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
				{
				}

				public Diagram(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, -1, ofs, idx)
				{
					Read(stream);
				}

				public override void Validate()
				{
					if(indexFirstGate.Value >= MAX_DEF_LOGIC_GATES || indexFirstGate.Value > indexLastGate.Value)
					{
						indexFirstGate.Value = indexLastGate.Value = 255;
						items.Clear();
					}
				}

				public override void Write(Stream stream)
				{
					name.Write(stream);
					trigger.Write(stream);
					// Same rule as Gate.Write: without gates, 255 is written for both indices.
					if (items.Count == 0)
					{
						Serialization.Write((byte)255, stream);//FirstItem
						Serialization.Write((byte)255, stream);//LastItem
					}
					else
					{
						indexFirstGate.Write(stream);
						indexLastGate.Write(stream);
					}
					screenHeight.Write(stream);
					ctrl.Write(stream);
				}
				public override string ObjectName
				{
					get
					{
						string str = name.Value;
						// Unnamed diagrams fall back to a zero-based number, such as "Diagram #0".
						if (!string.IsNullOrEmpty(str))return str;
						else return string.Format("Diagram #{0}", Ordinal); ;
					}
				}
				/// <summary>
				/// Rebuilds the gate list from count gates of the flat list, beginning at start,
				/// and turns each lead's absolute gate index back into a diagram-relative one: with
				/// start 10, 12 becomes 2. Indices at or above MAX_DEF_LOGIC_GATES, such as 255 for
				/// no gate, are left alone. The GateIndex setter also clears gateBase, so a later
				/// commit adds the new base without taking an old one off. The last gate index is
				/// then recomputed from the first index already stored.
				/// </summary>
				public void ConsumeGatesFromSection(List<Gate> list, int start, int count)
				{
					items.Clear();
					for (int k = 0; k < count; k++)
						items.Add(list[start + k]);
					for (int j = 0; j < items.Count; j++)
					{
						for (int i = 0; i < items[j].InputLeads.Count; i++)
						{
							if (items[j].InputLeads[i].GateIndex < MAX_DEF_LOGIC_GATES)
								items[j].InputLeads[i].GateIndex -= (byte)start;
						}
					}
					indexLastGate.Value = _calculateLastIndex(indexFirstGate.Value, items.Count);
				}
				private class comparer : Comparer<ILogicGate>
				{
					public override int Compare(ILogicGate x, ILogicGate y)
					{
						if (Math.Abs(x.ScreenPosition.X - y.ScreenPosition.X) < 5)
							return x.ScreenPosition.Y - y.ScreenPosition.Y;
						else
							return x.ScreenPosition.X - y.ScreenPosition.X;
					}

				}
			}// Diagram
		}
	}
	
}
