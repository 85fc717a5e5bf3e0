/*
 * Serializes a device's logic-diagram setup section and its calibration results section. Diagrams
 * are edited as a tree: each diagram owns its gates, each gate owns its input leads, and lead gate
 * references are relative to their diagram. PreprocessOnCommit flattens that tree into fixed block
 * arrays of 20 diagrams, 70 gates and 100 leads, linked by first and last index pairs, and Write
 * calls it when any block array is short. Read walks the same layout back, counting gates from the
 * diagram ranges and leads from the gate ranges, then reattaches leads to gates and gates to
 * diagrams in slot order. The calibration part holds fixed-size records and can merge several into
 * one record of per-pivot averages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

using Mibedor.ICE.Assets;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Classes.DeviceEvents;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	partial class Hybrid
	{
		//----------------------------------------------------- INNER SECTION CLASS

		//	Logic Diagrams Section

		class LogicDiagrams: DeviceSection, ILogicDiagrams
		{
			#region ILogicDiagrams Members

			/// <summary>
			/// Flattened block array that Write serializes; PreprocessOnCommit fills it, while the
			/// editable tree lives in UIElementDiagrams.
			/// </summary>
			public DTArray<ILogicDiagram>	Array		{ get { return diagrams; } }

			public List<ILogicDiagram>		UIElementDiagrams	{ get { return uiElements; } }

			/// <summary>
			/// Adds an empty diagram while fewer than 20 exist and returns null at the limit; the
			/// new diagram's ordinal is its position in the list.
			/// </summary>
			public ILogicDiagram	CreateDiagram()
			{
				if (uiElements.Count < 20)
				{
					ILogicDiagram	id = new Diagram(diagrams, -1, 0, uiElements.Count, null);

					uiElements.Add(id);

					App.Update(this);

					return id;
				}

				return null;
			}

			public void	DeletDiagram(ILogicDiagram diagram)
			{
				uiElements.Remove(diagram);

				App.Update(this);
			}

			/// <summary>
			/// The gate starts as Invalid, so assigning lType goes through the LogicType setter,
			/// which pads it to its minimum lead count; the gate is not added to any diagram here.
			/// </summary>
			public ILogicGate CreateGate(edbLogicType lType)
			{
				Gate g = new Gate(gates, -1, 0, -1, null);

				g.LogicType = lType;

				return g;
			}

			/// <summary>
			/// Rebuilds the block arrays from the editable tree: only diagrams that own gates are
			/// stored, each diagram's gates take consecutive slots, and leads are copied with gate
			/// references shifted from diagram-relative to absolute. Example: a diagram whose gates
			/// start at slot 3 turns a lead pointing at its gate 1 into 4.
			/// </summary>
			public void	PreprocessOnCommit()
			{
				App.BeginUpdate();

				//	Clear all,
				diagrams.Wipe();
				gates.Wipe();
				leads.Wipe();

				// PID gates are numbered 0 to 9 in commit order; the tenth PID gets 9 and every
				// later PID gate also gets 9.
				byte		pidCounter = 0;

				//	Copy the existing configuration to the block arrays,
				foreach (Diagram diag in uiElements)
				{
					if (diag.Array.Count > 0)
					{
						// Set before the gates are appended so the last index comes from the
						// diagram's own gate count; e.g. 3 gates with 5 already stored gives slots
						// 5 to 7.
						diag.FirstItemIndex = gates.Count;

						//	To convert gate indices checked at the next loop.
						byte	g_ofs = (byte) gates.Count;

						// Each gate object is handed to the block array as is, and only its leads
						// are copied; its FirstItemIndex is set before that, from its own lead
						// count.
						foreach	(Gate gate in diag.Array)
						{
							//	Copy the seed of this gate (first lead)..
							gate.FirstItemIndex = leads.Count;

							//	Every time we find a PID type gate we stamp the index,
							//	so when CopyTo array, set the current PID seed on each.
							if (gate.LogicType == edbLogicType.PID)
							{
								gate.SetPIDIndex(pidCounter);

								//	Inc if up to the limit so the previously configured
								//	ones get wiped..
								if (pidCounter < 9)
									pidCounter++;
							}

							//	Now Write all inputs for this gate..
							foreach (Lead lead in gate.InputLeads)
							{
								//	Because the indices from UI are saved for this diagram, we
								//	need to shift them up.
								Lead	copy = new Lead(leads, -1, 0, 0, null);

								// The copy gets the shifted reference while the editable lead
								// keeps its relative GateIndex, so the tree stays
								// diagram-relative.
								copy.Variable	= lead.Variable;
								copy.IsInverted	= lead.IsInverted;
								copy.GateIndex	= lead.GateIndex;

								// 255 marks a lead with no source gate and must not be shifted.
								if (copy.GateIndex < 255)
									copy.GateIndex += g_ofs;

								leads.AddItem(copy);
							}

							gates.AddItem(gate);
						}

						//	Add the diagram to to block list, clear and refresh source,
						diagrams.AddItem(diag);
					}
				}

				//	Refresh forward leading indices,
				for (int i = 0; i < leads.Count; i++)
				{
					// ForwardLeadIndex becomes the index of the earliest earlier lead that reads
					// the same valid variable, or 127 when there is none; e.g. if leads 0 and 3
					// read the same variable, lead 3 gets 0 and lead 0 keeps 127.
					ILogicLead	lead = leads[i];

					//	Init..
					lead.ForwardLeadIndex = (byte)127;

					//	Search among previous ones..
					if (lead.Variable.IsValid)
					{
						for (int j = 0; j < i; j++)
						{
							if (lead.Variable.Equals(leads[j].Variable))
							{
								lead.ForwardLeadIndex = (byte) j;
								break;
							}
						}
					}
				}

				//	If not, complete the arrays...
				while (diagrams.Count < diagrams.Length)
					diagrams.AddItem(new Diagram(diagrams, -1, 0, 0, null));

				// Like the diagram slots, gates and leads are padded with blank objects up to
				// their declared length so Write can emit every slot; blank gates are Invalid and
				// blank leads carry 255 and 127.
				while (gates.Count < gates.Length)
					gates.AddItem(new Gate(gates, -1, 0, 0, null));
				
				while (leads.Count < leads.Length)
					leads.AddItem(new Lead(leads, -1, 0, 0, null));

				App.CancelUpdates();
			}

			#endregion

			#region Private Members

			/// <summary>
			/// Lead room for one gate: its own leads plus what is left of the 100 lead slots after
			/// counting every lead in every editable diagram. Example: 90 used, 4 of them on this
			/// gate, gives 4 + 10 = 14.
			/// </summary>
			private int	GetCapacity(Gate gate)
			{
				int		mine, used = 0;

				for (int i = 0; i < uiElements.Count; i++)
				{
					for (int j = 0; j < uiElements[i].Array.Count; j++)
						used += uiElements[i].Array[j].InputLeads.Count;
				}

				mine = gate.InputLeads.Count;
				return mine + (100 - used);
			}

			/// <summary>
			/// Same idea for gates, but counted over the committed block array rather than the
			/// editable list, against MAX_LOGIC_GATES.
			/// </summary>
			private int	GetCapacity(Diagram diagram)
			{
				int		mine, used = 0;

				for (int i = 0; i < diagrams.Count; i++)
					used += diagrams[i].Array.Count;

				mine = diagram.Array.Count;
				return mine + (MAX_LOGIC_GATES - used);
			}

			/// <summary>
			/// Last index of a range of count items starting at firstIndex; e.g. (5, 3) gives 7. A
			/// zero count returns firstIndex, the same as a count of one, which is why the Write
			/// methods store 255 twice for empty lists. The byte cast wraps results above 255.
			/// </summary>
			private static byte	_calculateLastIndex(int firstIndex, int count)
			{
				if (count < 1)
					return (byte) firstIndex;

				return (byte) (firstIndex + count - 1);
			}

			#endregion

			#region Section Base Members

			/// <summary>
			/// Byte sizes of the slot blocks: 20 diagrams of 52 bytes, 70 gates and 100 leads of 8
			/// bytes each.
			/// </summary>
			private const int		SzDiagrams		= (20*52);
			private const int		SzGates			= (70*8);
			private const int		SzLeads			= (100*8);

			/// <summary>
			/// Diagrams start at 0, gates at 1040 and leads at 1600; Sz adds 4 bytes for the
			/// leading count, which these offsets leave out.
			/// </summary>
			private const uint		ofsBaseDiagrams	= 0;
			private const uint		ofsBaseGates	= ofsBaseDiagrams + SzDiagrams;
			private const uint		ofsBaseLeads	= ofsBaseGates + SzGates;

			/// <summary>
			/// 4 + 1040 + 560 + 800 = 2404 bytes, which AccessSize returns whatever the record
			/// count.
			/// </summary>
			internal const int		Sz				= 4 + SzDiagrams + SzGates + SzLeads;

			/// <summary>
			/// These three arrays hold the committed, flattened form; their lengths fix how many
			/// slots PreprocessOnCommit pads to.
			/// </summary>
			[ObjectID(526)]
			[DeviceArray(typeof(Diagram), 20, false, true, false)]
			private DTArray<ILogicDiagram>	diagrams;
			
			[DeviceArray(typeof(Gate), 70, false, true, true)]
			private DTArray<ILogicGate>		gates;
			
			[DeviceArray(typeof(Lead), 100, false, true, true)]
			private DTArray<ILogicLead>		leads;

			/// <summary>
			/// Example: lead 3 sits at 1600 + 3*8 = 1624.
			/// </summary>
			private static uint	_getLeadOffset(int index)
			{
				return ofsBaseLeads + ((uint)index * 8);
			}
			private static uint _getGateOffset(int index)
			{
				return ofsBaseGates + ((uint)index * 8);
			}
			/// <summary>
			/// Equals ofsBaseDiagrams + index*52 because the diagram base is 0.
			/// </summary>
			private static uint	_getDiagramOffset(int index)
			{
				return (uint) (index * 52);
			}

			public LogicDiagrams(IDeviceApplication pIApp):
				base(pIApp, 526, SectionCode.Setup_Logic_Diagrams, 26, 0x04)
			{
			}

			/// <summary>
			/// Editable diagrams in display order; each owns its gates and their leads, and
			/// GetActiveChildren exposes this list.
			/// </summary>
			private readonly List<ILogicDiagram>	uiElements	= new List<ILogicDiagram>();

			public override IDeviceObject[]	GetActiveChildren()
			{
				List<IDeviceObject>	result = new List<IDeviceObject>();

				for (int i = 0; i < uiElements.Count; i++)
					result.Add(uiElements[i]);

				return result.ToArray();
			}

			/// <summary>
			/// Reads the diagram count, then every slot of the three blocks in order, seeking past
			/// unused slots so the stream ends after the last lead slot.
			/// </summary>
			public override void Read(Stream stream)
			{
				//	Number expected..
				int		nItems = Serialization.ReadInt32(stream);

				//	The diagram's are not dependant by index, but the rest are, so we are
				//	going to check item by item the actual used set and copy the gates and
				//	symbols first, then we are going to check out the leads used and copy
				//	them at this point..

				//	Record the current leads stored, so each item can register how many
				//	leads are added, we need to resolve the linkage first.

				int		cgates = 0;
				int		cleads = 0;

				uiElements.Clear();
				
				//	Diagrams...
				for (int i = 0; i < 20; i++)
				{
					if (i < nItems)
					{
						Diagram	d = new Diagram(diagrams, -1, 0, uiElements.Count, null);
						
						d.Read(stream);

						// A first index of 255 marks a diagram with no gates; otherwise its range
						// length adds to the gate slots in use, which relies on the ranges
						// following each other from slot 0 as PreprocessOnCommit lays them out.
						if (d.FirstItemIndex != 255)
							cgates += d.LastItemIndex - d.FirstItemIndex + 1;

						uiElements.Add(d);
					}
					else
					{
						stream.Seek(52, SeekOrigin.Current);
					}
				}

				//	Gates...
				List<Gate>	ga = new List<Gate>();

				for (int i = 0; i < MAX_LOGIC_GATES; i++)
				{
					if (i < cgates)
					{
						// Each gate read adds its lead range length to the number of lead slots
						// loaded below.
						Gate	gate = new Gate(gates, _getGateOffset(i), i, stream);

						cleads += gate.LastItemIndex - gate.FirstItemIndex + 1;

						ga.Add(gate);
					}
					else
					{
						stream.Seek(8, SeekOrigin.Current);
					}
				}

				//	Leads...
				List<Lead>	le = new List<Lead>();

				for (int i = 0; i < 100; i++)
				{
					// These leads are parented to the section itself, not to a block array.
					if (i < cleads)
						le.Add(new Lead((IDeviceSection) this, _getLeadOffset(i), i, stream));
					else
						stream.Seek(8, SeekOrigin.Current);
				}

				//	Gate-Leads linkage..
				for (int i = 0; i < ga.Count; i++)
				{
					Gate	gate = ga[i];

					// Leads are handed out in stream order, so each gate takes the next cl leads;
					// ValidateLeadCount may then pad or trim to the gate type's limits.
					int		cl = gate.LastItemIndex - gate.FirstItemIndex + 1;

					//	Concat the list, they are in order..
					gate.AddLeads(le, 0, cl);
					gate.ValidateLeadCount();

					// Removing the consumed leads keeps the next gate's leads at position 0.
					le.RemoveRange(0, cl);
				}

				//	Diagram-Gates linkage but first, reset ..
				cgates = 0;

				// cgates now counts gates already assigned, giving each diagram its start position
				// in ga.
				for (int i = 0; i < uiElements.Count; i++)
				{
					Diagram d = (Diagram) uiElements[i];
					
					int		cg = (d.FirstItemIndex == 255) ? 0 : d.LastItemIndex - d.FirstItemIndex + 1;

					// This also turns its leads' absolute gate references back into
					// diagram-relative ones.
					d.ConsumeGatesFromSection(ga, cgates, cg);

					cgates += cg;
				}

				Validate();
			}
			/// <summary>
			/// If any block array is shorter than its slot count, PreprocessOnCommit rebuilds and
			/// pads them first; otherwise the last committed arrays are written as they stand, even
			/// if the editable tree changed since.
			/// </summary>
			public override void Write(Stream stream)
			{
				if (diagrams.Count < 20 || gates.Count < MAX_LOGIC_GATES || leads.Count < 100)
					PreprocessOnCommit();

				// The leading Int32 holds the count of diagrams stored in a slot; diagrams with no
				// gates are left out. Read takes that same count as nItems.
				int		stored = 0;
				foreach (ILogicDiagram d in uiElements) if (d.Array.Count > 0) stored++;
				Serialization.Write(stored, stream);

				// All slots follow in the order Read walks them: diagrams, then gates, then leads.
				for (int i = 0; i < 20; i++)
					diagrams[i].Write(stream);

				for (int i = 0; i < MAX_LOGIC_GATES; i++)
					gates[i].Write(stream);

				for (int i = 0; i < 100; i++)
					leads[i].Write(stream);
			}
			public override ushort AccessSize(int recordCount)
			{
				return Sz;
			}

			#endregion

			#region Inner Class: Lead

			/// <summary>
			/// An 8-byte slot holding an input's variable, its source gate index (255 for none) and
			/// a packed byte whose bit 7 is the inversion flag and bits 0 to 6 the forward lead
			/// index (127 for none).
			/// </summary>
			class Lead: DeviceObject, ILogicLead
			{
				#region ILogicLead Members

				public IVariableAttribute	Variable	{ get { return va; } set { va.Translate(value); } }

				public byte	GateIndex			{ get { return indexGate.Value;		} set { indexGate.Value = value; } }
				/// <summary>
				/// The setter masks the value to 7 bits and keeps the inversion bit; e.g. setting 5
				/// on an inverted lead stores 0x85.
				/// </summary>
				public byte	ForwardLeadIndex	{ get { return (byte) (indexLead.Value & 0x7F);	}
													set
													{
														value &= 127;

														byte	v = indexLead.Value;

														//	Preserve the not bit
														if ((v & 0x80) != 0)
															value |= 0x80;

														indexLead.Value = value;
													}
				}
				/// <summary>
				/// Only bit 7 changes, leaving the forward lead index intact.
				/// </summary>
				public bool	IsInverted
				{
					get {
						return (indexLead.Value & 0x80) != 0;
					}

					set {
						byte	v = indexLead.Value;
						
						if (value)	v |= 0x80;
						else		v &= 0x7F;

						indexLead.Value = v;
					}
				}

				#endregion

				#region Section Base Members

				public			Lead(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi): 
					base(pIObj, objId, ofs, idx, fi)
				{
					//	Init		...
					indexGate.Value = 255;
					indexLead.Value = 127;
				}
				/// <summary>
				/// The stream constructors load the slot at once, so their field values come from
				/// the data, not the defaults.
				/// </summary>
				public			Lead(IDeviceObject pIObj, uint ofs, int idx, Stream stream):
					base(pIObj, -1, ofs, idx, null)
				{
					Read(stream);
				}

				public			Lead(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi): 
					base(pISec, objId, ofs, idx, fi)
				{
					//	Init		...
					indexGate.Value = 255;
					indexLead.Value = 127;
				}
				public			Lead(IDeviceSection pISec, uint ofs, int idx, Stream stream):
					base((IDeviceObject) pISec, -1, ofs, idx, null)
				{
					Read(stream);
				}

				/// <summary>
				/// Matches the 8-byte lead slot used by SzLeads and _getLeadOffset.
				/// </summary>
				internal const int		Sz = (4+4);

				DTVariableAttribute	va;
				DTByte				indexGate;
				DTByte				indexLead;

				#endregion
			}

			#endregion

			#region Inner Class: Gate

			/// <summary>
			/// An 8-byte slot with its first and last lead indices, logic type, PID number and
			/// screen position; the section's Read rebuilds its lead list from those indices.
			/// </summary>
			class Gate: DeviceObject, ILogicGate
			{
				public string	SymbolText		{ get { return ProgramLogic.GateSymbolText(logicType.Value); } }

				public bool		IsBoolInput
				{
					get
					{
						return ProgramLogic.GetInputType(logicType.Value);
					}
				}

				/// <summary>
				/// Setting the first lead index recomputes the last one from the current lead
				/// count, so the leads must be in place before it is assigned.
				/// </summary>
				public int		FirstItemIndex	{ get { return (int)indexFirstLead.Value; }
													set {
														indexFirstLead.Value = (byte) value;

														//	Set last index by counter..
														indexLastLead.Value = _calculateLastIndex(value, items.Count);
													}
				}
				public int		LastItemIndex	{ get { return (int)indexLastLead.Value; } }
				
				/// <summary>
				/// Changing the type re-applies the type's minimum and maximum lead counts; setting
				/// the same type does nothing.
				/// </summary>
				public edbLogicType	LogicType	{ get { return logicType.Value; }
													set { 
														if (value != logicType.Value)
														{
															logicType.Value = value;

															ValidateLeadCount();
														}
													}
				}
				public Point	ScreenPosition	{ get { return pt; } set { pt = value; } }

				public List<ILogicLead>	InputLeads		{ get { return items; } }

				/// <summary>
				/// Applies count only if it lies between the type's minimum and the current
				/// maximum, removing leads from the end or appending blank ones; otherwise nothing
				/// changes. Callers compare the returned count with what they asked for.
				/// </summary>
				public int		SetLeadCount(int count)
				{
					//	our limit is the same of the whole leads to be shared by all gates.
					int		min = ProgramLogic.GateMinimumLeads(logicType.Value);
					int		max = _maxleads(this);

					//	Try to fit ( The UI may control the upper limit )
					if ((count >= min && count <= max))
					{
						//	first try to clear some if fit,
						while (items.Count > count)
							items.RemoveAt(items.Count-1);

						//	next: pad with empty ones..
						while (items.Count < count)
						{
							Lead	l = new Lead(this, 0, 0, items.Count, null);

							items.Add(l);
						}
					}

					return items.Count;
				}
				public int		MaxLeads		{ get { return _maxleads(this); } }
				public int		MinLeads		{ get { return ProgramLogic.GateMinimumLeads(logicType.Value); } }

				/// <summary>
				/// PID, Timer and Counter gates count as function blocks.
				/// </summary>
				public bool		IsFunctionBlock
				{
					get
					{
						switch(logicType.Value)
						{
						case edbLogicType.PID:
						case edbLogicType.Timer:
						case edbLogicType.Counter:
							return true;
						}

						return false;
					}
				}

				#region Private Members

				private List<ILogicLead>	items = new List<ILogicLead>();

				#endregion

				#region Section Base Members

				public			Gate(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi): 
					base(pIObj, objId, ofs, idx, fi)
				{
					logicType.Value	= edbLogicType.Invalid;
				}
				public			Gate(IDeviceObject pIObj, uint ofs, int idx, Stream stream):
					base(pIObj, -1, ofs, idx, null)
				{
					Read(stream);
				}

				/// <summary>
				/// A first lead index past the 100 lead slots or above the last one resets the
				/// range to 0 and drops the lead list.
				/// </summary>
				public override void Validate()
				{
					if (indexFirstLead.Value >= 100 || indexFirstLead.Value > indexLastLead.Value)
					{
						indexLastLead.Value = indexFirstLead.Value = 0;

						items.Clear();
					}
				}
				/// <summary>
				/// Only the screen position is restored here; the section's Read fills the lead
				/// list once all leads are loaded.
				/// </summary>
				public override void Read(Stream stream)
				{
					base.Read(stream);

					pt.X = (int) x.Value;
					pt.Y = (int) y.Value;

					//	We cannot restore the list now, as the references are not
					//	loaded yet..
				}
				/// <summary>
				/// Writes 8 bytes: first lead, last lead, type, PID index, x, y; an empty lead list
				/// is written as 255, 255 instead of the stored indices.
				/// </summary>
				public override void Write(Stream stream)
				{
					//	Update..
					x.Value = (ushort) pt.X;
					// The ushort casts make negative or oversized positions wrap.
					y.Value = (ushort) pt.Y;
					
					//	First,
					if (items.Count == 0)
					{
						Serialization.Write((byte)255, stream);
						Serialization.Write((byte)255, stream);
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

				#endregion

				#region Private Member

				private	Point		pt;

				private DTByte			indexFirstLead;
				private DTByte			indexLastLead;
				
				private DTEnum<edbLogicType>	logicType;
				private DTByte			indexPID;

				private DTUInt16		x, y;

				internal const int		Sz = (1+1+1+1 + 2+2);

				#endregion

				/// <summary>
				/// Pads up to the type's minimum, which SetLeadCount allows only within the current
				/// maximum; otherwise, when the type has a positive maximum, trims down to it.
				/// </summary>
				public void ValidateLeadCount()
				{
					int		min = ProgramLogic.GateMinimumLeads(logicType.Value);
					int		max = ProgramLogic.GateMaxiumLeads(logicType.Value);

					if (items.Count < min)
						SetLeadCount(min);
					else
					//	if there is a constraint (hardware)
					if (max > 0)
						if (items.Count > max)
							SetLeadCount(max);
				}

				/// <summary>
				/// The list must hold at least start + count entries.
				/// </summary>
				public void AddLeads(List<Lead> list, int start, int count)
				{
					for (int i = 0; i < count; i++)
						items.Add(list[start++]);
				}
				public List<ILogicLead>	GetSortedList()
				{
					return items;
				}

				public void SetPIDIndex(byte pidIndex)
				{
					indexPID.Value = pidIndex;
				}

				/// <summary>
				/// The maximum is fixed by the gate type, or, when that is negative, is the free
				/// lead capacity of the section registered under Setup_Logic_Diagrams.
				/// </summary>
				private static int	_maxleads(Gate gate)
				{
					//	If is special, limited constraint ...
					int		r = ProgramLogic.GateMaxiumLeads(gate.logicType.Value);

					//	If not, we have to set the max to: the limit value - summed leads
					if (r < 0)
					{
						LogicDiagrams	ld = (LogicDiagrams) gate.App[SectionCode.Setup_Logic_Diagrams];

						r = ld.GetCapacity(gate);
					}

					return r;
				}
			}

			#endregion

			#region Inner Class: Diagram

			/// <summary>
			/// A 52-byte slot with name, trigger, first and last gate indices, screen height and a
			/// 64-bit control word; its gates live in an editable list linked to the block array by
			/// index.
			/// </summary>
			class Diagram: DeviceObject, ILogicDiagram
			{
				#region ILogicDiagram Members

				public string		Name		{ get { return name.Value; }
													  set { name.Value = value; } }

				public TrapAndInterval	WaitFor		{ get { return trigger; }
														  set { trigger.Translate(value); } }
				/// <summary>
				/// Like Gate.FirstItemIndex, assigning this recomputes the last gate index from the
				/// current gate count.
				/// </summary>
				public int			FirstItemIndex	{ get { return (int)indexFirstGate.Value; }
														  set {
																indexFirstGate.Value = (byte) value;

																	//	Set from here Count..
																indexLastGate.Value = _calculateLastIndex(value, items.Count);
															}}
				public int			LastItemIndex	{ get { return (int)indexLastGate.Value; } }

				public ushort	ScreenHeight		{ get { return screenHeight.Value; }
														   set { screenHeight.Value = value;} }

				public ulong	Controls			{ get { return ctrl.Value; }
														    set { ctrl.Value = value; } }

				public List<ILogicGate>	Array		{ get { return items; } }

				/// <summary>
				/// Objects that are not this section's Gate class are ignored without notice.
				/// </summary>
				public void		Add(ILogicGate obj)
				{
					if (obj is Gate)
						items.Add(obj);
				}
				public void		Remove(ILogicGate obj)
				{
					if (obj is Gate)
						items.Remove(obj);
				}

				/// <summary>
				/// Sorts left to right, treating gates whose X differs by under 5 as one column
				/// ordered top to bottom, then renumbers each gate to its new position.
				/// </summary>
				public void		SortGates()
				{
					items.Sort(new comparer());

					//	Is very important that Gate's index matches, because 'save' operations create
					//	a new index for PID gates and enter all the leads to the LogicDiagram list.
					for (int i = 0; i < items.Count; i++)
						items[i].MoveTo(i, 0);
				}

				#endregion

				#region Section Base Members

				public			Diagram(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi): 
					base(pIObj, objId, ofs, idx, fi)
				{
				}
				public			Diagram(IDeviceObject pIObj, uint ofs, int idx, Stream stream):
					base(pIObj, -1, ofs, idx, null)
				{
					Read(stream);
				}

				internal const int		Sz = 52;

				[FieldSize(2, 19)]
				private	DTANSIString	name;

				private TrapAndInterval	trigger;

				private DTByte			indexFirstGate;
				private DTByte			indexLastGate;

				private DTUInt16		screenHeight;
				private DTUInt64		ctrl;

				#region Private Members

				private List<ILogicGate>	items = new List<ILogicGate>();

				#endregion

				/// <summary>
				/// A first gate index out of range or above the last one marks the diagram as
				/// empty, with 255 in both, and drops its gates.
				/// </summary>
				public override void Validate()
				{
					if (indexFirstGate.Value >= MAX_LOGIC_GATES || indexFirstGate.Value > indexLastGate.Value)
					{
						indexLastGate.Value = indexFirstGate.Value = 255;

						items.Clear();
					}
				}
				public override void Write(Stream stream)
				{
					name.Write(stream);
					trigger.Write(stream);

					// 255, 255 marks an empty diagram; Read checks the first index for 255 to
					// count no gates for it.
					if (items.Count == 0)
					{
						Serialization.Write((byte)255, stream);
						Serialization.Write((byte)255, stream);
					}
					else
					{
						indexFirstGate.Write(stream);
						indexLastGate.Write(stream);
					}

					screenHeight.Write(stream);
					ctrl.Write(stream);
				}

				/// <summary>
				/// Falls back to "Diagram #n" using the ordinal when no name is set.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						string	name = this.name.Value;

						if (!string.IsNullOrEmpty(name))
							return name;

						return string.Format("Diagram #{0}", Ordinal);
					}
				}

				#endregion

				/// <summary>
				/// Takes count gates starting at start and subtracts start from each lead reference
				/// below MAX_LOGIC_GATES; e.g. with gates in slots 5 to 7, a reference to 6 becomes
				/// 1 while 255 stays. The leads are changed in place.
				/// </summary>
				public void ConsumeGatesFromSection(List<Gate> list, int start, int count)
				{
					//	First, point to those on the diagram,
					items.Clear();

					for (int i = 0; i < count; i++)
						items.Add(list[start+i]);

					//	Second, convert to relative source index for every item's inputs..
					for (int i = 0; i < items.Count; i++)
					{
						for (int j = 0; j < items[i].InputLeads.Count; j++)
						{
							if (items[i].InputLeads[j].GateIndex < MAX_LOGIC_GATES)
								items[i].InputLeads[j].GateIndex -= (byte)start;
						}
					}

					// The last index is recomputed from the stored first index and the number of
					// gates actually taken.
					indexLastGate.Value = _calculateLastIndex(indexFirstGate.Value, items.Count);
				}

				private class comparer: Comparer<ILogicGate>
				{
					/// <summary>
					/// Example: (100,50) against (103,20) differ by 3 in X, so Y decides and the
					/// second comes first; against (110,20) X decides and (100,50) comes first.
					/// </summary>
					public override int Compare(ILogicGate x, ILogicGate y)
					{
						if (Math.Abs(x.ScreenPosition.X - y.ScreenPosition.X) < 5)
							return x.ScreenPosition.Y - y.ScreenPosition.Y;

						return x.ScreenPosition.X - y.ScreenPosition.X;
					}
				}
			}

			#endregion
		}

		partial class CalibrationResults: DeviceSection, IAnalysisResults
		{
			#region IAnalysisResults Members

			/// <summary>
			/// Calibration records; the constructor sets their count from numCapture.
			/// </summary>
			public	TDeviceArray<IAnalysisResult>	Array		{ get { return items; } }
			public	ReportDocumentType						ReportType	{ get { return ReportDocumentType.Calibration; } }

			public IAnalysisResult	GenerateCompatible(IDeviceObject iObj)
			{
				return new Record(iObj, 242, 0, -1, null);
			}

			/// <summary>
			/// Merges several results into one: per pivot ID, the value and tick sums over the
			/// valid items of all records are divided by the number of records, even for a pivot
			/// that appears in fewer of them. The merged record passes only if every input passes.
			/// Returns null for a null or empty list.
			/// </summary>
			public static ICalibrationResult CreateFinalReport(List<ICalibrationResult> list, uint startTs, uint endTs)
			{
				if (list != null && list.Count > 0)
				{
					double[]		vsum = new double[MAX_CMP_PIVOTS];
					ulong[]			qsum = new ulong[MAX_CMP_PIVOTS];
					bool			pass = true;

					foreach	(ICalibrationResult icr in list)
					{
						if (!icr.Pass)
							pass = false;

						//	Sum all results for every item,
						for (int j = 0; j < icr.Array.Length; j++)
						{
							// Items are read by absolute position; each valid item's PivotID must
							// be below MAX_CMP_PIVOTS to index the sum arrays.
							Record.RItem	ri = (Record.RItem) icr.Array.GetAbsItem(j);

							if (ri.IsValid)
							{
								vsum[ri.PivotID] += (double) ri.NewValue;
								qsum[ri.PivotID] += ri.NewTicks.Value;
							}
						}
					}

					// Values are averaged in double; ticks use integer division and truncate.
					// Example: two records at 1.0 and 3.0 with ticks 5 and 6 give 2.0 and 5.
					double		fNum = 1.0f / (double) list.Count;
					ushort		sNum = (ushort) list.Count;

					//	Average results,
					for (int i = 0; i < MAX_CMP_PIVOTS; i++)
					{
						vsum[i] *= fNum;
						qsum[i] /= sNum;
					}
				
					//	Create new result class based on previous one
					Record	icr_,icr = (Record) list[0];

					//	Create the list of new records..
					//	As the report works by: selecting the items that changed, is not
					//	fault to copy all of prev to new indices..
					List<Record.RItem>	rtl = new List<Record.RItem>();

					// The merged item list follows the layout of the first record: each valid item
					// gets its pivot's averages, and invalid ones get 0 and 0.
					for (int i = 0; i < icr.Array.Length; i++)
					{
						Record.RItem	prev = (Record.RItem) icr.Array.GetAbsItem(i);
						float			vNew = 0.0f;
						ushort			sNew = 0;

						if (prev.IsValid)
						{
							vNew = (float) vsum[prev.PivotID];
							// Tick averages are narrowed to ushort.
							sNew = (ushort) qsum[prev.PivotID];
						}

						Record.RItem	ri = new Record.RItem(prev, vNew, sNew);

						rtl.Add(ri);
					}

					// The merged record is built from the first record plus the given start and
					// end timestamps, the pass flag and the new items.
					icr_ = new Record(icr, startTs, endTs, pass, rtl);

					return icr_;
				}

				return null;
			}

			#endregion

			#region Section Members

			internal const int		Sz = (4);

			[ObjectID(242)]
			[DeviceArray(typeof(Record), 0, true, true, false)]
			private DTArray<IAnalysisResult>	items;

			public	CalibrationResults(IDeviceApplication pIApp, int numCapture):
					base(pIApp, 242, SectionCode.Results_Calibration, 70, 0x00)
			{
				items.Count = numCapture;
			}

			/// <summary>
			/// Example: 3 records take 3 * 412 = 1236 bytes.
			/// </summary>
			public override ushort	AccessSize(int recordCount)
			{
				return (ushort)(recordCount * Record.Sz);
			}

			#endregion

			#region Inner Class: Record

			partial class Record: DeviceObject, ICalibrationResult
			{
				#region ICalibrationResult Members

				/// <summary>
				/// Bit 2 of the flag byte marks a final report and bit 0 a pass.
				/// </summary>
				public bool	IsFinal			{ get { return calFlags[2]; } }
				public bool	Pass			{ get { return calFlags[0]; } }

				public uint		EventCode	{ get { return eventCode.Value; } }

				public uint		Timestamp	{ get { return timestamp.RawValue; } }
				public byte		TSFrac		{ get { return 0; } }

				public DateTime	StartedAt	{ get { return timestamp.Value; } }
				/// <summary>
				/// The end time is the start timestamp advanced by totalTicks converted to seconds.
				/// </summary>
				public DateTime	EndedAt		{ get { return timestamp.DeltaTime(DTAnalysisTicks.TicksToSeconds(totalTicks)); } }

				public byte		CalibrationTableID	{ get { return 0; } }

				public byte		StreamID	{ get { return streamID.Value; } }

				public byte		TotalRuns	{ get { return runMaximum.Value; } }
				public byte		RunIndex	{ get { return runIndex.Value; } }

				public byte		RunEvent	{ get { return eventCode.Value; } }

				/// <summary>
				/// Each call returns a new ticks object holding totalTicks truncated to 16 bits.
				/// </summary>
				public DTAnalysisTicks	TotalTicks	{ get {
															DTAnalysisTicks	d = new DTAnalysisTicks(this, -1);

															d.Value = (ushort) totalTicks;

															return d;
														}}

				#endregion

				#region IAnalysisResult Members

				public			bool					IsValid		{ get { return timestamp.IsValid; } }
				public			TDeviceArray<IAnalysisResultItem>	Array		{ get { return items; } }

				/// <summary>
				/// Returns null; calibration records publish no events.
				/// </summary>
				public List<ITimedEvent>	PublishEvents(bool filtered)
				{
					return null;
				}

				#endregion

				#region Section Members

				public			Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi):
							base(pIObj, objId, ofs, idx, fi)
				{
				}

				internal const int		SzHeader	= 12;
				/// <summary>
				/// A 12-byte header plus 400 bytes for the 20-item array.
				/// </summary>
				internal const int		Sz			= (SzHeader + 400);

				private DTTimestamp		timestamp;
				private DTByte			eventCode;

				private DTEnum<edbCalibrationType>	calType;
				private DTBits<byte>	calFlags;

				private DTByte			failCount;

				private DTByte			runIndex;	//	Index of this packet
				private DTByte			runMaximum;

				private DTByte			analysisID; //	This calibration data belongs to some analysis ?
				private DTByte			streamID;

				[ObjectID(245)]
				[DeviceArray(typeof(RItem), 20, false, true, false)]
				private DTArray<IAnalysisResultItem>	items;

				#region Private Members

				private uint		totalTicks = 0;

				#endregion

				#endregion
			}

			#endregion
		}
	}
}
