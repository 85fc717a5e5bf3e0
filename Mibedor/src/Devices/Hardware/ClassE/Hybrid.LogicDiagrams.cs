using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassE
{
   partial class Hybrid
   {
//   874:145:2404:26:4::0
      private class LogicDiagrams : DeviceSection, ILogicDiagrams
      {
         /// <summary>
         /// The section is laid out as three fixed blocks: 20 diagrams of 52 bytes (1040), then
         /// MAX_LOGIC_GATES gates of 8 bytes, then 100 leads of 8 bytes (800).
         /// </summary>
         private const int SzDiagrams = 1040;
         private const int SzGates   = 8*MAX_LOGIC_GATES;
         private const int SzLeads  =  800;

         private const uint ofsBaseDiagrams =  0;
         private const uint ofsBaseGates    =  1040;
         private const uint ofsBaseLeads    =  1040 + SzGates;

         /// <summary>
         /// AccessSize always returns this total, so it must fit in a ushort. The leading 4 bytes
         /// hold the diagram count.
         /// </summary>
         internal const int Sz = 4 + SzDiagrams + SzGates + SzLeads;

         [ObjectID(526),
         DeviceArray(typeof(Diagram), MAX_LOGIC_DIAGRAMS, false, true, false)]
         private DTArray<ILogicDiagram> diagrams;

         [DeviceArray(typeof(Gate), MAX_LOGIC_GATES, false, true, true)]
         private DTArray<ILogicGate> gates;

         [DeviceArray(typeof(Lead), MAX_LOGIC_LEADS, false, true, true)]
         private DTArray<ILogicLead> leads;

         /// <summary>
         /// Leads sit after the diagram and gate blocks, so lead 3 is at 1040 + SzGates + 24.
         /// </summary>
         private static uint _getLeadOffset(int index) {
            return SzDiagrams + SzGates + (uint)(8 * index); }

         private static uint _getGateOffset(int index) {
            return SzDiagrams + (uint)(8 * index); }

         private static uint _getDiagramOffset(int index) {
            return (uint)(52 * index); }

         private static int _leadRunLength(Gate gate) {
            if (gate.FirstItemIndex >= MAX_LOGIC_LEADS || gate.FirstItemIndex > gate.LastItemIndex) return 0;
            return gate.LastItemIndex - gate.FirstItemIndex + 1;
         }

         public LogicDiagrams(IDeviceApplication pIApp)
            : base(pIApp, 526, SectionCode.Setup_Logic_Diagrams, 26, 4) { }

         private List<ILogicDiagram> uiElements = new List<ILogicDiagram>();

         public List<ILogicDiagram> UIElementDiagrams {
            get { return uiElements; }
         }

         public override IDeviceObject[] GetActiveChildren() {
            List<IDeviceObject> list = new List<IDeviceObject>();
            for (int i0 = 0; i0 < uiElements.Count; i0++) {
               list.Add(uiElements[i0]);
            }
            return list.ToArray();
         }

         /// <summary>
         /// The stream holds a diagram count and then all 20 diagram slots, all gate slots and all
         /// 100 lead slots, used or not. Unused slots are skipped so that each following block
         /// stays aligned.
         /// </summary>
         public override void Read(Stream stream) {
            int diagramCount = Serialization.ReadInt32(stream);
            int gateCount = 0, leadCount = 0;

            uiElements.Clear();
            for (int i0 = 0; i0 < MAX_LOGIC_DIAGRAMS; i0++) {
               if (i0 < diagramCount) {
                  Diagram dgm = new Diagram(diagrams, -1, 0, uiElements.Count, null);
                  dgm.Read(stream);
                  // Each diagram owns a contiguous run of gates, first to last inclusive. The
                  // total tells how many leading gate slots hold live gates.
                  // A diagram with no gates is stored as 255/255 and adds none.
                  if (dgm.FirstItemIndex != 255) gateCount += (dgm.LastItemIndex - dgm.FirstItemIndex + 1);
                  uiElements.Add(dgm);
               } else {
                  stream.Seek(52, SeekOrigin.Current);
               }
            }

            List<Gate> gateList = new List<Gate>();
            for (int i0 = 0; i0 < MAX_LOGIC_GATES; i0++) {
               if (i0 < gateCount) {
                  Gate g = new Gate(gates, _getGateOffset(i0), i0, stream);
                  gateList.Add(g);
                  // Each gate likewise owns an inclusive run of leads, so the summed counts give
                  // the number of live lead slots.
                  leadCount += _leadRunLength(g);
               } else {
                  stream.Seek(8, SeekOrigin.Current);
               }
            }

            List<Lead> leadList = new List<Lead>();
            for (int i0 = 0; i0 < MAX_LOGIC_LEADS; i0++) {
               if (i0 < leadCount) {
                  leadList.Add(new Lead(this, _getLeadOffset(i0), i0, stream));
               } else {
                  stream.Seek(8, SeekOrigin.Current);
               }
            }

            // Leads are handed out in order, so gate N takes the next run of leads after gate
            // N-1's. This only holds if the gate runs were stored back to back from slot 0.
            for (int i0 = 0; i0 < gateList.Count; i0++) {
               Gate gate = gateList[i0];
               int gateCnt = _leadRunLength(gate);
               gate.AddLeads(leadList, 0, gateCnt);
               // This runs after AddLeads so that a stored count outside the type's limits is
               // trimmed or padded.
               gate.ValidateLeadCount();
               leadList.RemoveRange(0, gateCnt);
            }

            // The counter is reused here as the running start index into gateList for each
            // diagram.
            gateCount = 0;
            for (int i0 = 0; i0 < uiElements.Count; i0++) {
               Diagram dgm = (Diagram)uiElements[i0];
               int gateCnt = (dgm.FirstItemIndex == 255) ? 0 : (dgm.LastItemIndex - dgm.FirstItemIndex + 1);
               dgm.ConsumeGatesFromSection(gateList, gateCount, gateCnt);
               gateCount += gateCnt;
            }

            // This is followed by PreprocessOnCommit, so the fixed arrays are rebuilt from the UI
            // lists straight after loading.
            Validate();

            //  ensure the lists now populated with live instances are flushed to their belly
            PreprocessOnCommit();
         }

         public override void Write(Stream stream) {
            //  ensure the lists now populated with live instances are flushed to their belly
            if (diagrams.Count < MAX_LOGIC_DIAGRAMS || gates.Count < MAX_LOGIC_GATES || leads.Count < MAX_LOGIC_LEADS) {
               PreprocessOnCommit();
            }

            // The header counts only the diagrams that PreprocessOnCommit stores in a slot, so
            // empty diagrams are left out here.
            int stored = 0;
            foreach (ILogicDiagram d in uiElements) if (d.Array.Count > 0) stored++;
            Serialization.Write(stored, stream);

            for (int i0 = 0; i0 < MAX_LOGIC_DIAGRAMS; i0++)
               diagrams[i0].Write(stream);

            for (int i0 = 0; i0 < MAX_LOGIC_GATES; i0++)
               gates[i0].Write(stream);

            for (int i0 = 0; i0 < MAX_LOGIC_LEADS; i0++)
               leads[i0].Write(stream);
         }

         public override ushort AccessSize(int recordCount) {
            return Sz;
         }

         public DTArray<ILogicDiagram> Array {
            get { return diagrams; }
         }

         public DTArray<ILogicGate> Gates {
            get { return gates; }
         }

         public ILogicDiagram CreateDiagram() {
            if (uiElements.Count < MAX_LOGIC_DIAGRAMS) {
               // This returns null once all 20 diagram slots are used.
               Diagram dgm = new Diagram(diagrams, -1, 0, uiElements.Count);
               uiElements.Add(dgm);
               App.Update(this);
               return dgm;
            }
            return null;
         }

         public void DeletDiagram(ILogicDiagram diagram) {
            uiElements.Remove(diagram);
            App.Update(this);
         }

         public ILogicGate CreateGate(edbLogicType lType) {
            // The new gate has no binary position or ordinal until PreprocessOnCommit places it.
            Gate g = new Gate(gates, -1, 0, -1);
            g.LogicType = lType;
            return g;
         }

         public ILogicGate FindGate(edbLogicType lType, out ILogicDiagram dgm) {
            dgm = null;
            for (int i0 = 0; i0 < diagrams.Count; i0++) {
               ILogicDiagram dgm0 = diagrams[i0];
               for (int i1 = 0; i1 < dgm0.Array.Count; i1++) {
                  ILogicGate gate = dgm0.Array[i1];
                  if (gate.LogicType == lType) {
                     dgm = dgm0;
                     return gate;
                  }
               }
            }
            return null;
         }

         /// <summary>
         /// prepares the binary only diagram data for commit
         /// - flushes all gate and lead data from the UI tier contained in the
         ///   diagrams into the gate and lead "injectors"
         /// - assures that all input leads that have variable attributes will be
         ///   related rather than duplicate memory operations
         /// - compensates for tiles that are never created by the user but are
         ///   assumed defaults from the diagrams backing store
         /// </summary>
         public void PreprocessOnCommit() {
            // CancelUpdates closes the bracket below instead of ending the update.
            App.BeginUpdate();

            // The fixed arrays are rebuilt from scratch out of the UI lists. Slot order becomes
            // diagram order, then gate order, then lead order.
            diagrams.Wipe();
            gates.Wipe();
            leads.Wipe();

            byte pidIndex = 0;
            foreach (Diagram dgm in uiElements) {
               // Diagrams with no gates get no slot, so the slot indexes can differ from the UI
               // list indexes.
               if (dgm.Array.Count > 0) {
                  dgm.FirstItemIndex = gates.Count;
                  // The byte cast wraps if the gate count reaches 256.
                  byte gateIndex = (byte)gates.Count;

                  foreach (Gate g in dgm.Array) {
                     g.FirstItemIndex = leads.Count;

                     // PID gates are numbered in order of appearance. Every PID gate after the
                     // tenth shares index 9.
                     if (g.LogicType == edbLogicType.PID) {
                        g.SetPIDIndex(pidIndex);
                        if (pidIndex < 9) pidIndex++;
                     }

                     // Lead gate indexes are stored relative to their diagram. The diagram's first
                     // gate slot is added here to make them absolute, and ConsumeGatesFromSection
                     // subtracts it again on read. The value 255 means no gate and is left alone.
                     // A base added by an earlier pass is taken off first, so a second pass
                     // without a new relative index keeps the same absolute index.
                     foreach (Lead l in g.InputLeads) {
                        if (l.GateIndex < 255) {
                           l.GateIndex = (byte)(l.GateIndex - l.gateBase + gateIndex);
                           l.gateBase = gateIndex;
                        }

                        leads.AddItem(l);
                     }

                     gates.AddItem(g);
                  }

                  diagrams.AddItem(dgm);
               }
            }

            // A lead whose variable matches an earlier lead points forward to that first lead
            // instead of holding a duplicate reference. 127 means there is no earlier match.
            for (int i0 = 0; i0 < leads.Count; i0++) {
               ILogicLead l0 = leads[i0];

               l0.ForwardLeadIndex = 127;
               if (l0.Variable.IsValid) {
                  for (int i1 = 0; i1 < i0; i1++)
                  if (l0.Variable.Equals(leads[i1].Variable)) {
                     l0.ForwardLeadIndex = (byte)i1;
                     break;
                  }
               }
            }

            while (diagrams.Count < diagrams.Length) diagrams.AddItem(new Diagram(diagrams, -1, 0, 0));
            while (gates.Count < gates.Length) gates.AddItem(new Gate(gates, -1, 0, 0));
            while (leads.Count < leads.Length) leads.AddItem(new Lead(leads, -1, 0, 0));

            App.CancelUpdates();
         }

         /// <summary>
         /// Room for a gate with no fixed lead limit is its own leads plus whatever remains of the
         /// 100 lead slots. For example, a gate with 4 leads and 90 leads used in total gives 4 +
         /// 10 = 14.
         /// </summary>
         private int GetCapacity(Gate gate) {
            int i1 = 0;
            for (int i0 = 0; i0 < uiElements.Count; i0++) {
               for (int i2 = 0; i2 < uiElements[i0].Array.Count; i2++)
                  i1 += uiElements[i0].Array[i2].InputLeads.Count;
            }
            return gate.InputLeads.Count + (MAX_LOGIC_LEADS - i1);
         }

         /// <summary>
         /// Room for a diagram is its own gates plus the gate slots that are still unused.
         /// </summary>
         private int GetCapacity(Diagram diagram) {
            int i1 = 0;
            for (int i0 = 0; i0 < diagrams.Count; i0++) i1 += diagrams[i0].Array.Count;
            return diagram.Array.Count + (MAX_LOGIC_GATES - i1);
         }

         /// <summary>
         /// the standard specification for array position indexes is an indicator
         /// to the start of the sequential list and the length of the sub list
         /// this provides some means to indicate an invalid position using a pair
         /// of byte values, but provides the eventual calculation of the end of
         /// a valid block as the last index for subsequent iteration
         /// </summary>
         private static byte _calculateLastIndex(int firstIndex, int count) {
            // A count of zero gives last equal to first. A run of 3 starting at 5 gives a last
            // index of 7.
            if (count < 1)
               return (byte)firstIndex;
            return (byte)(firstIndex + (count - 1));
         }

         private class Lead : DeviceObject, ILogicLead
         {
            internal const int Sz = 8;

            private DTVariableAttribute va;
            private DTByte indexGate, indexLead;
            // The diagram base PreprocessOnCommit last added to the gate index; any other set
            // of GateIndex is relative and clears it.
            internal byte gateBase;

            public Lead(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi = null) : base(pIObj, objId, ofs, idx, fi) {
                // A new lead starts with no source gate (255) and no forward lead (127), with the
                // inverted bit clear.
                indexGate.Value = 255;
                indexLead.Value = 127;
            }

            public Lead(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, -1, ofs, idx) {
               Read(stream);
            }

            public Lead(IDeviceSection pISec, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi = null) : base(pISec, objId, ofs, idx, fi) {
                indexGate.Value = 255;
                indexLead.Value = 127;
            }

            public Lead(IDeviceSection pISec, uint ofs, int idx, Stream stream) : base(pISec, -1, ofs, idx) {
               Read(stream);
            }

            public IVariableAttribute Variable {
               get { return va; }
               set { va.Translate(value); }
            }

            public byte GateIndex {
               get { return indexGate.Value; }
               set { indexGate.Value = value; gateBase = 0; }
            }

            /// <summary>
            /// The low 7 bits hold the forward lead index. The top bit is the IsInverted flag and
            /// is kept on every set.
            /// </summary>
            public byte ForwardLeadIndex {
               get { return (byte)(indexLead.Value & 127); }
               set
               {
                  value &= 127;
                  byte msb = indexLead.Value;
                  if ((msb & 128) != 0) value |= 128;
                  indexLead.Value = value;
               }
            }

            public bool IsInverted {
               get { return (indexLead.Value & 128) != 0; }
               set
               {
                  byte b0 = indexLead.Value;
                  if (value)
                     b0 |= 128; else
                     b0 &= 127;
                  indexLead.Value = b0;
               }
            }
         } // Lead

         private class Gate : DeviceObject, ILogicGate
         {
            internal const int Sz = 8;

            private Point pt;

            private DTByte indexFirstLead, indexLastLead;
            private DTEnum<edbLogicType> logicType;
            private DTByte indexPID;
            private DTUInt16 x, y;

            public Gate(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi = null) : base(pIObj, objId, ofs, idx, fi) {
               logicType.Value = edbLogicType.Invalid;
            }

            public Gate(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, -1, ofs, idx) {
               Read(stream);
            }

            public string SymbolText {
               get { return ProgrammingLogic.GateSymbolText(logicType.Value); }
            }

            public bool IsBoolInput {
               get { return ProgrammingLogic.GetInputType(logicType.Value); }
            }

            public int FirstItemIndex {
               get { return indexFirstLead.Value; }
               set
               {
                  indexFirstLead.Value = (byte)value;
                  // The last index is derived from the current lead count, so leads must be
                  // attached before this is set.
                  indexLastLead.Value = _calculateLastIndex(value, items.Count);
               }
            }

            public int LastItemIndex {
               get { return indexLastLead.Value; }
            }
            public edbLogicType LogicType {
               get { return logicType.Value; }
               set
               {
                  if (value == logicType.Value)
                     return;

                  logicType.Value = value;
                  // Changing the type clamps the lead count to the new type's limits.
                  ValidateLeadCount();
               }
            }

            public Point ScreenPosition {
               get { return pt; }
               set { pt = value; }
            }

            private List<ILogicLead> items = new List<ILogicLead>();

            public List<ILogicLead> InputLeads {
               get { return items; }
            }

            public int SetLeadCount(int count) {
               int lim0 = ProgrammingLogic.GateMinimumLeads(logicType.Value),
                   lim1 = _maxleads(this);
               // A count outside the allowed range is ignored, and the current count is returned.
               if (count >= lim0 && count <= lim1) {
                  while (items.Count > count) items.RemoveAt(items.Count - 1);
                  while (items.Count < count) items.Add(new Lead(this, 0, 0, items.Count));
               }
               return items.Count;
            }

            private static int _maxleads(Gate gate) {
               int lim1 = ProgrammingLogic.GateMaxiumLeads(gate.logicType.Value);
               // A negative maximum means no fixed limit. The limit then comes from the free lead
               // slots in the section.
               if (lim1 < 0) {
                  LogicDiagrams logic = (LogicDiagrams)gate.App[SectionCode.Setup_Logic_Diagrams];
                  lim1 = logic.GetCapacity(gate);
               }
               return lim1;
            }

            public int MaxLeads {
               get { return _maxleads(this); }
            }

            public int MinLeads {
               get { return ProgrammingLogic.GateMinimumLeads(logicType.Value); }
            }

            public bool IsFunctionBlock {
               get {
                  switch (logicType.Value) {
                     case edbLogicType.AND:
                     case edbLogicType.OR:
                     case edbLogicType.XOR: return true;
                  }
                  return false;
               }
            }

            public override void Validate() {
               // A first index past the 100 lead slots, or after the last index, marks the gate as
               // having no leads; the range becomes 255/255, as Write stores it.
               if (indexFirstLead.Value >= MAX_LOGIC_LEADS || indexFirstLead.Value > indexLastLead.Value) {
                  indexFirstLead.Value = indexLastLead.Value = 255;
                  items.Clear();
               }
            }

            public override void Read(Stream stream) {
               base.Read(stream);
               pt.X = (int)x.Value;
               pt.Y = (int)y.Value;
            }

            public override void Write(Stream stream) {
               x.Value = (ushort)pt.X;
               y.Value = (ushort)pt.Y;
               // A gate with no leads writes 255/255 as its lead range, whatever the stored
               // indexes are.
               if (items.Count == 0) {
                  Serialization.Write((byte)255, stream);
                  Serialization.Write((byte)255, stream);
               } else {
                  indexFirstLead.Write(stream);
                  indexLastLead.Write(stream);
               }
               logicType.Write(stream);
               indexPID.Write(stream);
               x.Write(stream);
               y.Write(stream);
            }

            public void ValidateLeadCount() {
               int lim0 = ProgrammingLogic.GateMinimumLeads(logicType.Value),
                   lim1 = ProgrammingLogic.GateMaxiumLeads(logicType.Value);
               if (items.Count < lim0)
                  SetLeadCount(lim0); else
               if (lim1 > 0 && items.Count > lim1)
                  SetLeadCount(lim1);
            }

            public void AddLeads(List<Lead> list, int start, int count) {
               for (int i0 = 0; i0 < count; i0++) items.Add(list[start++]);
            }

            public List<ILogicLead> GetSortedList() {
               return items;
            }

            public void SetPIDIndex(byte pidIndex) {
               indexPID.Value = pidIndex;
            }
         } // Gate

         private class Diagram : DeviceObject, ILogicDiagram
         {
            internal const int Sz = 52;

            [FieldSize(2, 19)]
            private DTANSIString name;
            private DeviceEvents.TrapAndInterval trigger;
            private DTByte indexFirstGate, indexLastGate;
            private DTUInt16 screenHeight;
            private DTUInt64 ctrl;

            public Diagram(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi = null) : base(pIObj, objId, ofs, idx, fi) {}
            public Diagram(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, -1, ofs, idx) {
               Read(stream);
            }

            public string Name {
               get { return name.Value; }
               set { name.Value = value; }
            }

            public DeviceEvents.TrapAndInterval WaitFor {
               get { return trigger; }
               set { trigger.Translate(value); }
            }

            public int FirstItemIndex {
               get { return indexFirstGate.Value; }
               set
               {
                  indexFirstGate.Value = (byte)value;
                  indexLastGate.Value = _calculateLastIndex(value, items.Count);
               }
            }

            public int LastItemIndex {
               get { return indexLastGate.Value; }
            }

            public ushort ScreenHeight {
               get { return screenHeight.Value; }
               set { screenHeight.Value = value; }
            }

            public ulong Controls {
               get { return ctrl.Value; }
               set { ctrl.Value = value; }
            }

            public override void Validate() {
               // An out-of-range gate run is treated as empty; the range becomes 255/255, as
               // Write stores it.
               if (indexFirstGate.Value >= MAX_LOGIC_GATES || indexFirstGate.Value > indexLastGate.Value) {
                  indexFirstGate.Value = indexLastGate.Value = 255;
                  items.Clear();
               }
            }

            public override void Write(Stream stream) {
               name.Write(stream);
               trigger.Write(stream);
               // A diagram with no gates writes 255/255 as its gate range.
               if (items.Count == 0) {
                  Serialization.Write((byte)255, stream);
                  Serialization.Write((byte)255, stream);
               } else {
                  indexFirstGate.Write(stream);
                  indexLastGate.Write(stream);
               }
               screenHeight.Write(stream);
               ctrl.Write(stream);
            }

            public override string ObjectName {
               get
               {
                  string sz = name.Value;
                  if (!string.IsNullOrEmpty(sz)) return sz;
                  else return string.Format("Diagram #{0}", Ordinal);
               }
            }

            private List<ILogicGate> items = new List<ILogicGate>();

            public List<ILogicGate> Array {
               get { return items; }
            }

            public void Add(ILogicGate obj) {
               if (obj is Gate) items.Add(obj);
            }

            public void Remove(ILogicGate obj) {
               if (obj is Gate) items.Remove(obj);
            }

            public void SortGates() {
               //  sorts the tiles by whether they are close enough by X position they should be cascaded Y... else sort by X
               items.Sort(new comparer());

               //  moving to specific positions will reset their Binary ordinal position
               for (int i0 = 0; i0 < items.Count; i0++) items[i0].MoveTo(i0, 0);
            }

            //  this is to sort the entries in the logic graph by X/Y location in the designer
            //  there is some elasticity on the X position as even though a layout looks like
            //  it is in order, the X position isn't exact and needs to allow for compensation
            //  otherwise the sorting will move the gates out of order numerically depending on
            //  how much of the X changes with similar Y positions
            private class comparer : Comparer<ILogicGate>
            {
               const int MAX_VARIANCE = 5; ///5 pixels jitter for placing gates vertically

               public override int Compare(ILogicGate iGate1, ILogicGate iGate2)
               {
                  // Gates within 5 pixels horizontally are treated as one column and ordered top
                  // to bottom. Otherwise they are ordered left to right. This comparison is not
                  // transitive across chains of near columns.
                  if (Math.Abs(iGate1.ScreenPosition.X - iGate2.ScreenPosition.X) < MAX_VARIANCE)
                     return iGate1.ScreenPosition.Y - iGate2.ScreenPosition.Y; else
                     return iGate1.ScreenPosition.X - iGate2.ScreenPosition.X;
               }
            }

            public byte FirstGateIndex => indexFirstGate.Value;

            public void ConsumeGatesFromSection(List<Gate> list, int start, int count) {
               items.Clear();
               for (int i0 = 0; i0 < count; i0++)
                  items.Add(list[start + i0]);

               // Absolute gate indexes on leads are turned back into indexes relative to this
               // diagram. Values at or above MAX_LOGIC_GATES, such as 255, are kept.
               for (int i0 = 0; i0 < items.Count; i0++) {
                  for (int i1 = 0; i1 < items[i0].InputLeads.Count; i1++)
                  if (items[i0].InputLeads[i1].GateIndex < MAX_LOGIC_GATES)
                     items[i0].InputLeads[i1].GateIndex -= (byte)start;
               }

               // The last index is rederived from the stored first index and the number of gates
               // actually taken.
               indexLastGate.Value = _calculateLastIndex(indexFirstGate.Value, items.Count);
            }
         } // Diagram
      } // LogicDiagrams
   } // Hybrid
}
