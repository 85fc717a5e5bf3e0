/*
 * Edits and shows a logic diagram of gates whose input leads are fed either by another gate's
 * output or by a device variable. The host calls OnContentLoad to bind the diagram, then
 * OnContentChanged to fill the event list, output list and gate images, and OnContentCommit to
 * write connections, name, event and output mask back. Mouse handlers drag gates, connect leads to
 * the gate whose output was selected, and open context menus; a drag-drop puts a device object on
 * a lead. The gates list is built from diagram.Array and is kept in step by AddGate and gate
 * deletion; rebuildPaths must follow any change to connections or positions. Diagnostics mode
 * blocks editing and runs ExecuteLogic over the gates so inputs can be changed and results viewed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Services;
using Mibedor.ICE.UserForms.Dialogs;
using Mibedor.ICE.Utilities;
using static Mibedor.ICE.Utilities.ProgramLogic;
namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
	/// <summary>
	/// Summary description for UserControlLogicDiagram.
	/// </summary>
	class UserControlLogicDiagram : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set by OnContentLoad; almost every other member dereferences it, so OnContentLoad must
		/// run before OnContentChanged, OnContentCommit or any edit.
		/// </summary>
		private ILogicDiagram diagram = null;
		/// <summary>
		/// Fetched again on each OnContentChanged; _getCurrentOutputs maps list view row i to
		/// DiscreteOutputs[i], so the rows must stay in that order.
		/// </summary>
		private IDiscreteOuts iSecDiscreteOuts = null;
		/// <summary>
		/// Last mouse position seen; OnMouseMove moves the dragged gate by the difference from this
		/// point and then stores the new one.
		/// </summary>
		private Point draggingPosition = new Point();
		private GateDrawingInfo gateCurrentlyDragging = null;
		/// <summary>
		/// Gate whose output was selected by double-click; a left click on another gate's lead
		/// connects that lead to this gate.
		/// </summary>
		private GateDrawingInfo gateSelectedForConnection = null;
		private LeadDrawingInfo leadSelectedForVaUpdate = null; // set up when the user right clicks on a lead
		/// <summary>
		/// Drawing wrappers built in diagram.Array order by OnContentChanged(null), which is why a
		/// lead's GateIndex can index into this list there.
		/// </summary>
		private List<GateDrawingInfo> gates = new List<GateDrawingInfo>();
		/// <summary>
		/// Outputs checked in the list view; OnPaint lists their names at the right of the diagram.
		/// </summary>
		private List<IDiscreteOut> enabledOutputs = new List<IDiscreteOut>();
	
		private bool inDiagnosticsMode = false; // set to true when the user toggles to diags
		/// <summary>
		/// True while controls are filled in code, so the ItemChecked and TextChanged handlers do
		/// not write that filling back into the diagram.
		/// </summary>
		private bool isLoading = false;
		private ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem setLeadCounttoolStripMenuItem;
		private System.Windows.Forms.ToolStripTextBox leadCounttoolStripTextBox;
		private System.Windows.Forms.ToolStripMenuItem modifyTypeToolStripMenuItem;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonDiags;
		private System.Windows.Forms.ToolStripMenuItem deleteGateToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.TextBox textBoxEditValueInDiagnostics;
		/// <summary>
		/// OnMouseMove records the screen cursor here; a change hides the tooltip, sets didMove and
		/// resets the mouse event state so OnMouseHover fires again and shows the tooltip once per
		/// move.
		/// </summary>
		private Point lastCursosPos = new Point(0,0);
		private bool didMove = false;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ListView listViewOutputs;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox textBoxDiagramName;
		private System.Windows.Forms.ComboBox comboBoxEvents;
		private System.ComponentModel.IContainer components = null;
		public UserControlLogicDiagram()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			isLoading = true;
			textBoxDiagramName.Text = string.Empty;
			textBoxEditValueInDiagnostics.Visible = false;
			this.DoubleBuffered = true;
			// One menu item per logic type that has symbol text; the item's Tag holds the enum
			// value, read back by gateTypeChangeTo_Click and prepContextMenuForGate.
			modifyTypeToolStripMenuItem.DropDownItems.Clear();
			Array vals = Enum.GetValues(typeof(edbLogicType));
			for (int i=0; i<vals.Length; ++i)
			{
				edbLogicType type = (edbLogicType)vals.GetValue(i);
				string text = ProgramLogic.GateSymbolText(type);
				if (!string.IsNullOrEmpty(text))
				{
					ToolStripMenuItem item = new ToolStripMenuItem(text);
					item.Tag = type;
					item.Click += new EventHandler(gateTypeChangeTo_Click);
					modifyTypeToolStripMenuItem.DropDownItems.Add(item);
				}
			}
			deleteGateToolStripMenuItem.Click += new EventHandler(deleteGateToolStripMenuItem_Click);
			leadCounttoolStripTextBox.KeyDown += new KeyEventHandler(leadCounttoolStripTextBox_KeyDown);
			isLoading = false;
		}
		// interface
		public void OnContentLoad(Types.Interfaces.ILogicDiagram pDiagram)
		{
			diagram = pDiagram;
		}
		/// <summary>
		/// A null pIObj means rebuild everything; otherwise only the part tied to the changed
		/// object's section is refreshed, and in both cases leads not fed by a gate re-read their
		/// values.
		/// </summary>
		public void OnContentChanged(Types.IDeviceObject pIObj)
		{
			isLoading = true;
			iSecDiscreteOuts = diagram.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
			// if nothing was specified then assume we need to redo everything
			if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Events_System)
			{
				comboBoxEvents.BeginUpdate();
				comboBoxEvents.Items.Clear();
				IMonitoredEvents dtc = diagram.App[SectionCode.Setup_Events_System] as IMonitoredEvents;
				// Events are listed by name; the stored EventIndex is selected when in range, else
				// the first event, so a stored 0xff falls back to index 0.
				for (int i=0; i < dtc.MonitoredEvents.Count; ++i)
					comboBoxEvents.Items.Add(dtc.MonitoredEvents[i].ObjectName);

				// select the current event
				if (diagram.WaitFor.EventIndex < comboBoxEvents.Items.Count)
					comboBoxEvents.SelectedIndex = diagram.WaitFor.EventIndex;
				else if (comboBoxEvents.Items.Count > 0) comboBoxEvents.SelectedIndex = 0;
				comboBoxEvents.EndUpdate();
			}

			if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Discrete_Output)
			{
				enabledOutputs.Clear();
				listViewOutputs.BeginUpdate();
				listViewOutputs.Items.Clear();
				for (int i=0; i < iSecDiscreteOuts.DiscreteOutputs.Count; ++i)
				{
					IDiscreteOut dot = iSecDiscreteOuts.DiscreteOutputs[i];
					ListViewItem item = new ListViewItem(dot.Name);
					// The item's check state is the bit at dot.Ordinal in diagram.Controls.
					item.Checked = Misc.GetBitState(diagram.Controls, dot.Ordinal);
					listViewOutputs.Items.Add(item);
					if (item.Checked) enabledOutputs.Add(dot);
				}
				listViewOutputs.EndUpdate();
			}
			if (pIObj == null)
			{
				inDiagnosticsMode = false;
				textBoxDiagramName.Text = diagram.Name;
				// select the current event
				if (diagram.WaitFor.EventIndex < comboBoxEvents.Items.Count)
					comboBoxEvents.SelectedIndex = diagram.WaitFor.EventIndex;
				else if (comboBoxEvents.Items.Count > 0) comboBoxEvents.SelectedIndex = 0;
				gates.Clear();
				// build each gate
				for (int i=0; i < diagram.Array.Count; ++i)
					gates.Add(ProgramLogic.CreateLogicImage(diagram.Array[i]));
				// connect them
				foreach (GateDrawingInfo gInfo in gates)
				{
					foreach (LeadDrawingInfo lInfo in gInfo.InputLeads)
					{
						lInfo.GateFeedingThisInput = null;
						// OnContentCommit and OnDragDrop store 0xff for an unfed lead; with fewer
						// than 256 gates that index is out of range, so the lead stays unfed.
						if (lInfo.Lead.GateIndex < gates.Count)
							lInfo.GateFeedingThisInput = gates[lInfo.Lead.GateIndex];
						if (lInfo.GateFeedingThisInput == null)
						{
							// not fed by a gate, set a new value
							IDeviceObject refObj = lInfo.Lead.Variable.ReferenceObject;
							if (refObj != null)
							{
								float val = 0;
								// The value changes only when the referenced object's text parses
								// as a float; otherwise the lead keeps its previous value.
								if (float.TryParse(refObj.Text, out val))
									lInfo.Value = val;
							}
						}
					}
				}
				// Runs after every lead has its feeding gate set, since a path needs both ends.
				rebuildPaths();
			}
			else
			{
				// Partial refresh keeps the existing connections and only reloads unfed lead
				// values, then reruns the logic in diagnostics mode so shown results follow the
				// new inputs.
				foreach (GateDrawingInfo gInfo in gates)
				{
					foreach (LeadDrawingInfo lInfo in gInfo.InputLeads)
						if (lInfo.GateFeedingThisInput == null)
						{
							// not fed by a gate, set a new value
							IDeviceObject refObj = lInfo.Lead.Variable.ReferenceObject;
							if (refObj != null)
							{
								float val = 0;
								if (float.TryParse(refObj.Text, out val))
									lInfo.Value = val;
							}
						}
				}
				if (inDiagnosticsMode)
					ProgramLogic.ExecuteLogic(gates);
			}
			isLoading = false;
			this.Invalidate();
		}
		public void OnContentCommit()
		{
			// Gates are sorted first, and each lead's GateIndex is then the feeding gate's
			// position in the sorted diagram.Array, so stored indexes match the saved order; unfed
			// leads get 0xff.
			diagram.SortGates();
			for (int i=0; i < gates.Count; ++i)
			{
				GateDrawingInfo gInfo = gates[i];
				for (int leadInd=0; leadInd<gInfo.InputLeads.Length; ++leadInd)
				{
					LeadDrawingInfo lInfo = gInfo.InputLeads[leadInd];
					if (lInfo.GateFeedingThisInput != null)
						lInfo.Lead.GateIndex = (byte)diagram.Array.IndexOf(lInfo.GateFeedingThisInput.Gate);
					else
						lInfo.Lead.GateIndex = 0xff;
				}
			}
			diagram.Name = textBoxDiagramName.Text;
			// With no events in the combo box the stored index becomes 0xff.
			if (comboBoxEvents.Items.Count > 0)
				diagram.WaitFor.EventIndex = (byte)comboBoxEvents.SelectedIndex;
			else diagram.WaitFor.EventIndex = 0xff;
			// Also refreshes enabledOutputs from the list view.
			diagram.Controls = _getCurrentOutputs();
		}
		public void OnSettingsChanged()
		{
			// Images are rebuilt first because lead end points may move, and the paths are built
			// from those end points.
			foreach (GateDrawingInfo gInfo in gates)
				gInfo.RebuildImage();
			rebuildPaths();
			this.Invalidate();
		}
		// building a logic diagram
		public void AddGate(Point location, GateDrawingInfo gInfo)
		{
			// Adding gates is blocked while in diagnostics mode.
			if (inDiagnosticsMode) return;
			// The gate is placed before paths are rebuilt so its leads have their final positions.
			gInfo.MoveTo(location.X, location.Y);
			diagram.App.BeginUpdate();
			diagram.Add(gInfo.Gate);
			gates.Add(gInfo);
			diagram.App.CancelUpdates();
			rebuildPaths();
			this.Invalidate();
		}
		public int Ordinal{ get {return diagram.Ordinal;} }

		#region events
		/// <summary>
		/// Every press hides the value edit box and drops the lead chosen for a fixed value; the
		/// gate under the pointer is tested in list order.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			draggingPosition = e.Location;
			GateDrawingInfo gInfo = _findGate(e.X, e.Y);
			contextMenuStrip1.Tag = null;
			bool invalidatesWindow = false;
			textBoxEditValueInDiagnostics.Hide();
			textBoxEditValueInDiagnostics.Tag = null;
			leadSelectedForVaUpdate = null;
			if (gInfo != null && !inDiagnosticsMode)
			{
				// if we hit a lead clear it's reference to the former branch
				LeadDrawingInfo lInfo = gInfo[e.Location];
				int lInd = gInfo.GetLeadIndex(e.Location);
				if (e.Button == MouseButtons.Left)
				{
					// toggle the connection
					if (lInfo != null && lInfo.Gate != gateSelectedForConnection)
					{
						// if it has a line connected to it clear it out, else
						if (lInfo.ConnectionPath != null)
							lInfo.GateFeedingThisInput = null;
						else lInfo.GateFeedingThisInput = gateSelectedForConnection;
						// regardless if we hit a lead or not, rebuild the paths
						if (lInfo.GateFeedingThisInput != null)
						{
							lInfo.Lead.Variable.Invalidate();
							rebuildPaths();
						}
						else lInfo.ConnectionPath = null;
						invalidatesWindow = true;
					}
				}
				else if (e.Button == MouseButtons.Right)
				{
					// right click, determine if we hit the gate or a lead
					if (gInfo.GateDrawingArea.Contains(e.X - gInfo.X, e.Y - gInfo.Y))
						prepContextMenuForGate(gInfo, this.PointToScreen(e.Location));
					else if (lInfo != null)
					{
						// Kept so the fixed-value dialog callback knows which lead to update.
						leadSelectedForVaUpdate = lInfo;
						ToolStripMenuItem item = new ToolStripMenuItem(Language.Name(514, diagram.App)); // Set Fixed Value...
						item.Click += new EventHandler(contextMenuSetFixedValue_Click);
						ContextMenuStrip stripMenu = new ContextMenuStrip();
						stripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { item} );
						stripMenu.Show(this.PointToScreen(e.Location));
					}
				}
			}
			// Capture is released here so OnMouseMove takes it only when a gate is actually
			// dragged.
			this.Capture = false;
			if (invalidatesWindow) this.Invalidate();
		}
		
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (e.Button == MouseButtons.Left)
			{
				textBoxEditValueInDiagnostics.Hide();
				textBoxEditValueInDiagnostics.Tag = null;
				bool invalidatesWindow = false;
				GateDrawingInfo gInfo = _findGate(e.X, e.Y);
				if (gInfo != null)
				{
					LeadDrawingInfo lInfo = gInfo[e.Location];
					// The gate decides what the double-click means, given the mode.
					switch (gInfo.OnMouseDoubleClick(e, inDiagnosticsMode))
					{
						case GateDrawingInfo.MouseClickAction.InputBooleanToggle:
							// A toggled boolean input changes results, so the logic is rerun
							// before repainting.
							ProgramLogic.ExecuteLogic(gates);
							invalidatesWindow = true;
							break;
						case GateDrawingInfo.MouseClickAction.InputInvertToggle:
							invalidatesWindow = true;
							break;
						case GateDrawingInfo.MouseClickAction.SelectedOutputToggle:
							// turn off other selections
							if (gInfo.IsOutputSelected)
							{
								for (int i=0; i < gates.Count; ++i)
									if (gInfo != gates[i])
										gates[i].IsOutputSelected = false;
								gateSelectedForConnection = gInfo;
							}
							else gateSelectedForConnection = null;
							invalidatesWindow = true;
							break;
						case GateDrawingInfo.MouseClickAction.InputAnalogEdit: // the user clicked on an input that is float. popup an edit box
							// position it where they clicked
							PointF p = lInfo.EndPoint;
							textBoxEditValueInDiagnostics.Location = new Point((int)p.X, (int)p.Y);
							textBoxEditValueInDiagnostics.Tag = lInfo;
							textBoxEditValueInDiagnostics.Show();
							break;
					}	// action
					if (invalidatesWindow) this.Invalidate();
				}	// gInfo != null
			}	// left click
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!inDiagnosticsMode)
			{
				// see if we are dragging an image
				if (e.Button == MouseButtons.Left)
				{
					// Moving from (50,50) to (53,48) moves the gate by (3,-2); draggingPosition is
					// then updated so the next step starts from (53,48).
					int xmove = e.X - draggingPosition.X;
					int ymove = e.Y - draggingPosition.Y;
					if (Math.Abs(xmove) > 0 || Math.Abs(ymove) > 0)
					{
						if (gateCurrentlyDragging == null)
							gateCurrentlyDragging = _findGate(e.X,e.Y);
						if (gateCurrentlyDragging != null)
						{
							// Capture keeps mouse events coming outside the control and tells
							// OnMouseUp that a drag really moved a gate.
							if (!this.Capture) this.Capture = true;
							gateCurrentlyDragging.MoveBy(xmove, ymove);
							this.Invalidate();
						}
						draggingPosition = e.Location;
					}	// not same spot
				}	// left button down
				if (lastCursosPos != Cursor.Position)
				{
					lastCursosPos = Cursor.Position;
					UserOptions.HideToolTip(this);
					didMove = true;
					this.ResetMouseEventArgs();
				}
			}	// not in diagnostics node
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (gateCurrentlyDragging != null)
			{
				gateCurrentlyDragging = null;
				// refresh the logic tree and rebuild connections
				if (this.Capture)
				{
					diagram.SortGates();
					rebuildPaths();
				}
				this.Invalidate();	// need to darken and sort the gates
			}
			this.Capture = false;
		}
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			if (didMove)
			{
				didMove = false;
				Point ptClient = this.PointToClient(Cursor.Position);
				LeadDrawingInfo lInfo = _findLead(ptClient);
				if (lInfo != null)
				{
					IVariableAttribute va = lInfo.Lead.Variable;
					// The tooltip is offset up and left of the cursor by (10, 44) pixels.
					UserOptions.ShowToolTip(va, this, ptClient.X - 10, ptClient.Y - 44);
				}
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (gates.Count > 0)
			{
				e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
				// Tracks the rightmost output end point (lead index -1) over all gates, where the
				// enabled output names are listed.
				PointF endPointMostRight = gates[0].GetLeadEndPoint(-1);
				// draw each gate to generate the end points used later for the lines
				for (int i=0; i < gates.Count; ++i)
				{
					gates[i].Draw(e.Graphics);
					gates[i].DrawData(e.Graphics, inDiagnosticsMode);
					for (int leadInd=0; leadInd<gates[i].InputLeads.Length; ++leadInd)
						if (gates[i].InputLeads[leadInd].ConnectionPath != null)
							e.Graphics.DrawLines(Pens.WhiteSmoke, gates[i].InputLeads[leadInd].ConnectionPath);
					PointF pt = gates[i].GetLeadEndPoint(-1);
					if (pt.X > endPointMostRight.X)
					{
						endPointMostRight.X = pt.X;
						endPointMostRight.Y = pt.Y;
					}
				}	// drawing all the images
				if (gateCurrentlyDragging != null)
					gateCurrentlyDragging.DrawBorder(e.Graphics, Pens.Gray);
				// adjust building off of the last gate position
				if (gates.Count > 0 && enabledOutputs.Count > 0)
				{
					SizeF size = e.Graphics.MeasureString("M", ProgramLogic.ItlFont);
					// The names are centred on that point: three outputs with a line height of 15
					// start 22.5 pixels above it.
					endPointMostRight.Y -= (size.Height * enabledOutputs.Count)/2;
					for (int i=0; i < enabledOutputs.Count; ++i)
					{
						e.Graphics.DrawString(enabledOutputs[i].Name, ProgramLogic.ItlFont, Brushes.Gray, endPointMostRight.X, endPointMostRight.Y);
						endPointMostRight.Y += size.Height;
					}
				}
			}	// gate count > 0
		}

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			base.OnDragOver(drgevent);
			// A drop is offered only for a leaf device object over a lead.
			IDeviceObject obj = _extractObject(drgevent);
			if (obj != null)
			{
				// is the leads within a range of the lead
				LeadDrawingInfo lInfo = _findLead(drgevent);
				if (lInfo != null)
					drgevent.Effect = DragDropEffects.Copy | DragDropEffects.Move;
				else drgevent.Effect = DragDropEffects.None;
			}
			else drgevent.Effect = DragDropEffects.None;
		}
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);
			IDeviceObject obj = _extractObject(drgevent);
			if (obj != null)
			{
				// is the leads within a range of the lead
				LeadDrawingInfo lInfo = _findLead(drgevent);
				if (lInfo != null)
				{
					// update the variable with the new device
					lInfo.Lead.Variable = diagram.App.CreateVariableAttribute(diagram.Section, obj);
					lInfo.Lead.GateIndex = 0xff;
					lInfo.GateFeedingThisInput = null;
					lInfo.ConnectionPath = null;
					float val = 0;
					if (float.TryParse(obj.Text, out val))
						lInfo.Value = val;
					this.Invalidate();
				}
			}
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The control's height is stored in the diagram as a ushort.
			if (diagram != null)
				diagram.ScreenHeight = (ushort)this.Height;
		}
		#endregion
		
		#region Buttons
		private void buttonDiags_Click(object sender, EventArgs e)
		{
			// Entering diagnostics runs the logic once so results show at once; the button image
			// shows which mode is active.
			inDiagnosticsMode = !inDiagnosticsMode;
			if (inDiagnosticsMode) ProgramLogic.ExecuteLogic(gates);
			textBoxEditValueInDiagnostics.Hide();
			textBoxEditValueInDiagnostics.Tag = null;
			buttonDiags.BackgroundImage = inDiagnosticsMode ? Mibedor.ICE.Properties.Resources.button_cancel : Mibedor.ICE.Properties.Resources.find;
			this.Invalidate();
		}
		#endregion
		
		#region context menu strip		
		private void contextMenuSetFixedValue_Click(object sender, EventArgs e)
		{
			if (leadSelectedForVaUpdate != null)
			{
				PointF p = leadSelectedForVaUpdate.EndPoint;
				Point pt = new Point((int)p.X, (int)p.Y);
				// The dialog opens at the lead's end point in screen coordinates; the callback
				// assigns its variable to the lead chosen on right click.
				DialogVaFixedEntry dlg = new DialogVaFixedEntry(this, leadSelectedForVaUpdate.Lead.Variable);
				dlg.Location = this.PointToScreen(pt);
				dlg.CallbackIfFixedValueSet = new DialogVaFixedEntry.OnSetFixedValue(callbackOnSetFixedVa);
				dlg.ShowDialog();
			}
		}
		private void callbackOnSetFixedVa(IVariableAttribute va)
		{
			if (leadSelectedForVaUpdate != null)
			{
				leadSelectedForVaUpdate.Lead.Variable = va;
				this.Invalidate();
			}
		}
		#endregion

		#region helpers
		private IDeviceObject _extractObject(DragEventArgs drgevent)
		{
			try
			{
				// Only a TreeNode whose Tag is a device object with no children qualifies;
				// exceptions are reported through PostException and give null.
				TreeNode node = drgevent.Data.GetData(typeof(TreeNode)) as TreeNode;
				if (node != null && node.Tag is IDeviceObject)
					if (((IDeviceObject)node.Tag).Children == null ||
						((IDeviceObject)node.Tag).Children.Length == 0)
						return node.Tag as IDeviceObject;
			}
			catch(Exception ex)
			{
				Program.PostException(ex, true);
			}
			return null;
		}
		// returns the lInfo that is at the point or null
		private LeadDrawingInfo _findLead(DragEventArgs drgevent)
		{
			// Drag coordinates are in screen space, so they are converted to client space before
			// hit testing.
			return _findLead (this.PointToClient(new Point(drgevent.X, drgevent.Y)));
		}
		private LeadDrawingInfo _findLead(Point pt)
		{
			// The first gate in list order with a lead at the point wins.
			for (int i=0; i < gates.Count; ++i)
			{
				LeadDrawingInfo lInfo = gates[i][pt];
				if (lInfo != null) return lInfo;
			}	// testing all the gates
			return null;
		}
		// returns the gate that is at the point or null
		private GateDrawingInfo _findGate(int x, int y)
		{
			for (int i=0; i < gates.Count; ++i)
				if (gates[i].Contains(x,y)) return gates[i];
			return null;
		}
		// rebuilds the line connections on each gate
		private void rebuildPaths()
		{
			// this method has to be sure it rebuilds and input lead in a gate before referenceing one above it
			foreach (GateDrawingInfo gInfo in gates)
				foreach (LeadDrawingInfo lInfo in gInfo.InputLeads)
					lInfo.ConnectionPath = null;
			foreach (GateDrawingInfo gInfo in gates)
				foreach (LeadDrawingInfo lInfo in gInfo.InputLeads)
					lInfo.ConnectionPath = ProgramLogic.BuildConnectionPath(gates, lInfo.GateFeedingThisInput, lInfo);
		}
		#endregion

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			Rectangle rect = buttonDelete.ClientRectangle;
			// Acts only when the cursor is inside the button at click time; it removes this
			// control and the splitter kept in its Tag from the parent, then deletes the diagram
			// from its section.
			if (rect.Contains(buttonDelete.PointToClient(Cursor.Position)))
			{
				Types.Interfaces.ILogicDiagrams dtc = diagram.Section as Types.Interfaces.ILogicDiagrams;
				if (this.Parent != null)
				{
					if (this.Tag is Splitter)
						this.Parent.Controls.Remove(this.Tag as Splitter);
					this.Parent.Controls.Remove(this);
				}
				dtc.DeletDiagram(diagram);
			}
		}
		// remove a gate
		private void deleteGateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GateDrawingInfo gInfo = contextMenuStrip1.Tag as GateDrawingInfo;
			if( gInfo != null )
			{
				// Leads fed by the deleted gate are disconnected first so none still refers to the
				// removed wrapper; the drag and selection fields are cleared for the same reason.
				foreach (GateDrawingInfo g in gates)
					foreach (LeadDrawingInfo lInfo in g.InputLeads)
						if (lInfo.GateFeedingThisInput == gInfo)
							lInfo.GateFeedingThisInput = null;
				diagram.Remove(gInfo.Gate);
				gates.Remove(gInfo);
				if (gateCurrentlyDragging == gInfo) gateCurrentlyDragging = null;
				if (gateSelectedForConnection == gInfo) gateSelectedForConnection = null;
				rebuildPaths();
				this.Invalidate();
			}
		}
		private void leadCounttoolStripTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Only Return applies the count; text that does not parse as an integer is ignored,
			// and SuppressKeyPress keeps the key from reaching the text box.
			if (e.KeyCode == Keys.Return)
			{
				contextMenuStrip1.Hide();
				GateDrawingInfo gInfo = contextMenuStrip1.Tag as GateDrawingInfo;
				if (gInfo != null)
				{
					int leads = 0;
					if (int.TryParse(leadCounttoolStripTextBox.Text, out leads))
					{
						gInfo.SetLeadCount(leads);
						this.Invalidate();
					}
				}	// gInfo != null
				e.SuppressKeyPress = true;
			}
		}
		private void gateTypeChangeTo_Click(object sender, EventArgs e)
		{
			GateDrawingInfo gInfo = contextMenuStrip1.Tag as GateDrawingInfo;
			if (gInfo != null)
			{
				ToolStripMenuItem item = sender as ToolStripMenuItem;
				// The Tag holds the logic type stored by the constructor.
				gInfo.SetLogicType((edbLogicType)item.Tag);
				this.Invalidate();
			}
		}
		private void prepContextMenuForGate(GateDrawingInfo gInfo, Point pt)
		{
			edbLogicType logicType = gInfo.Gate.LogicType;
			contextMenuStrip1.Tag = gInfo;
			for (int i=0; i < modifyTypeToolStripMenuItem.DropDownItems.Count; ++i)
			{
				edbLogicType type = (edbLogicType)modifyTypeToolStripMenuItem.DropDownItems[i].Tag;
				// The gate's own type is hidden, leaving only the types it can change to.
				modifyTypeToolStripMenuItem.DropDownItems[i].Visible = type != logicType;	// AND/OR/XOR/NOR/NAND
			}
			leadCounttoolStripTextBox.Text = gInfo.InputLeads.Length.ToString();
			// allow them to set the leads count
			setLeadCounttoolStripMenuItem.Visible = ProgramLogic.GateMaxiumLeads(logicType) < 0;
			contextMenuStrip1.Show(pt);
		}
		private void textBoxEditValueInDiagnostics_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				textBoxEditValueInDiagnostics.Hide();
				LeadDrawingInfo lInfo = textBoxEditValueInDiagnostics.Tag as LeadDrawingInfo;
				if (lInfo != null)
				{
					float val = 0;
					if (float.TryParse(textBoxEditValueInDiagnostics.Text, out val))
					{
						// In diagnostics only the shown value changes and the logic reruns; in
						// edit mode the lead's variable becomes a fixed float whose bits go into
						// Locator. Text that does not parse leaves everything unchanged.
						if (inDiagnosticsMode)
						{
							lInfo.Value = val;
							ProgramLogic.ExecuteLogic(gates);
						}
						else
						{
							lInfo.Lead.Variable.Attribute = lInfo.Lead.App.GetAttributes(edbDataTypeCode.FixedFloat);
							lInfo.Lead.Variable.Locator = ICE.Utilities.Serialization.ConvertToUInt(val);
						}
						this.Invalidate();
					}
				}	// lInfo != null
				e.SuppressKeyPress = true;
			}
		}	// key down

		private ulong _getCurrentOutputs()
		{
			ulong controls = 0;
			enabledOutputs.Clear();
			for (int i=0; i < listViewOutputs.Items.Count; ++i)
				if (listViewOutputs.Items[i] != null && listViewOutputs.Items[i].Checked)
				{
					// List row i is output i; each checked output sets the bit at its ordinal in
					// the mask.
					IDiscreteOut dot = iSecDiscreteOuts.DiscreteOutputs[i];
					enabledOutputs.Add(dot);
					// A uint shift uses only the low five bits of the count: ordinal 5 gives 0x20,
					// while ordinal 33 gives 1u<<1 = 2, and the extra shift by 32 then lands it on
					// bit 33.
					ulong val = (ulong)(1u << dot.Ordinal);
					if (dot.Ordinal > 31) val <<= 32;
					controls |= val;
				}
			return controls;
		}
		private void listViewOutputs_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Check changes are written to the diagram right away, but not while the list is being
			// filled.
			if (!isLoading)
			{
				diagram.App.BeginUpdate();
				diagram.Controls = _getCurrentOutputs();
				diagram.App.CancelUpdates();
				this.Invalidate();
			}
		}
		private void textBoxDiagramName_TextChanged(object sender, EventArgs e)
		{
			// The name is written on every keystroke, except during loading or before a diagram is
			// bound.
			if (!isLoading && diagram != null)
				diagram.Name = textBoxDiagramName.Text;
		}
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout; its sample list items are cleared when OnContentChanged reloads the
		/// outputs, and the sample name text is emptied by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Valve #1");
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Valve #2");
			System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Valve #3");
			System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Valve #4");
			System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Relay #1");
			System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Relay #2");
			System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Relay #3");
			System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("Relay #4");
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.setLeadCounttoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.leadCounttoolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
			this.modifyTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.deleteGateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonDiags = new System.Windows.Forms.Button();
			this.textBoxEditValueInDiagnostics = new System.Windows.Forms.TextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.listViewOutputs = new System.Windows.Forms.ListView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.comboBoxEvents = new System.Windows.Forms.ComboBox();
			this.textBoxDiagramName = new System.Windows.Forms.TextBox();
			this.contextMenuStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.setLeadCounttoolStripMenuItem,
									this.modifyTypeToolStripMenuItem,
									this.toolStripSeparator1,
									this.deleteGateToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(141, 76);
			// 
			// setLeadCounttoolStripMenuItem
			// 
			this.setLeadCounttoolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.leadCounttoolStripTextBox});
			this.setLeadCounttoolStripMenuItem.Name = "setLeadCounttoolStripMenuItem";
			this.setLeadCounttoolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.setLeadCounttoolStripMenuItem.Text = "Leads";
			this.setLeadCounttoolStripMenuItem.ToolTipText = "Set # of leads for the gate";
			// 
			// leadCounttoolStripTextBox
			// 
			this.leadCounttoolStripTextBox.Name = "leadCounttoolStripTextBox";
			this.leadCounttoolStripTextBox.Size = new System.Drawing.Size(100, 23);
			// 
			// modifyTypeToolStripMenuItem
			// 
			this.modifyTypeToolStripMenuItem.Image = Mibedor.ICE.Properties.Resources.edit;
			this.modifyTypeToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
			this.modifyTypeToolStripMenuItem.Name = "modifyTypeToolStripMenuItem";
			this.modifyTypeToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.modifyTypeToolStripMenuItem.Text = "Modify Type";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(137, 6);
			// 
			// deleteGateToolStripMenuItem
			// 
			this.deleteGateToolStripMenuItem.Image = Mibedor.ICE.Properties.Resources.button_cancel;
			this.deleteGateToolStripMenuItem.Name = "deleteGateToolStripMenuItem";
			this.deleteGateToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.deleteGateToolStripMenuItem.Text = "Delete Gate";
			// 
			// buttonDelete
			// 
			this.buttonDelete.BackColor = System.Drawing.Color.Black;
			this.buttonDelete.BackgroundImage = Mibedor.ICE.Properties.Resources.fileclose;
			this.buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.buttonDelete.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonDelete.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonDelete.Location = new System.Drawing.Point(844, 0);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(24, 23);
			this.buttonDelete.TabIndex = 1;
			this.buttonDelete.UseVisualStyleBackColor = false;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonDiags
			// 
			this.buttonDiags.BackColor = System.Drawing.Color.Black;
			this.buttonDiags.BackgroundImage = Mibedor.ICE.Properties.Resources.find;
			this.buttonDiags.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.buttonDiags.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonDiags.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonDiags.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.buttonDiags.Location = new System.Drawing.Point(401, 0);
			this.buttonDiags.Name = "buttonDiags";
			this.buttonDiags.Size = new System.Drawing.Size(24, 23);
			this.buttonDiags.TabIndex = 2;
			this.buttonDiags.UseVisualStyleBackColor = false;
			this.buttonDiags.Click += new System.EventHandler(this.buttonDiags_Click);
			// 
			// textBoxEditValueInDiagnostics
			// 
			this.textBoxEditValueInDiagnostics.Location = new System.Drawing.Point(34, 114);
			this.textBoxEditValueInDiagnostics.Name = "textBoxEditValueInDiagnostics";
			this.textBoxEditValueInDiagnostics.Size = new System.Drawing.Size(100, 21);
			this.textBoxEditValueInDiagnostics.TabIndex = 3;
			this.textBoxEditValueInDiagnostics.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEditValueInDiagnostics_KeyDown);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(739, 27);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 234);
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			// 
			// listViewOutputs
			// 
			this.listViewOutputs.BackColor = System.Drawing.Color.Black;
			this.listViewOutputs.CheckBoxes = true;
			this.listViewOutputs.Dock = System.Windows.Forms.DockStyle.Right;
			this.listViewOutputs.ForeColor = System.Drawing.Color.White;
			listViewItem1.StateImageIndex = 0;
			listViewItem2.StateImageIndex = 0;
			listViewItem3.StateImageIndex = 0;
			listViewItem4.StateImageIndex = 0;
			listViewItem5.StateImageIndex = 0;
			listViewItem6.StateImageIndex = 0;
			listViewItem7.StateImageIndex = 0;
			listViewItem8.StateImageIndex = 0;
			this.listViewOutputs.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
									listViewItem1,
									listViewItem2,
									listViewItem3,
									listViewItem4,
									listViewItem5,
									listViewItem6,
									listViewItem7,
									listViewItem8});
			this.listViewOutputs.Location = new System.Drawing.Point(742, 27);
			this.listViewOutputs.MultiSelect = false;
			this.listViewOutputs.Name = "listViewOutputs";
			this.listViewOutputs.ShowGroups = false;
			this.listViewOutputs.Size = new System.Drawing.Size(130, 234);
			this.listViewOutputs.TabIndex = 6;
			this.listViewOutputs.UseCompatibleStateImageBehavior = false;
			this.listViewOutputs.View = System.Windows.Forms.View.SmallIcon;
			this.listViewOutputs.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewOutputs_ItemChecked);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.buttonDiags);
			this.panel1.Controls.Add(this.comboBoxEvents);
			this.panel1.Controls.Add(this.textBoxDiagramName);
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(872, 27);
			this.panel1.TabIndex = 7;
			// 
			// comboBoxEvents
			// 
			this.comboBoxEvents.Dock = System.Windows.Forms.DockStyle.Left;
			this.comboBoxEvents.FormattingEnabled = true;
			this.comboBoxEvents.Location = new System.Drawing.Point(221, 0);
			this.comboBoxEvents.Name = "comboBoxEvents";
			this.comboBoxEvents.Size = new System.Drawing.Size(180, 23);
			this.comboBoxEvents.TabIndex = 4;
			// 
			// textBoxDiagramName
			// 
			this.textBoxDiagramName.Dock = System.Windows.Forms.DockStyle.Left;
			this.textBoxDiagramName.Location = new System.Drawing.Point(0, 0);
			this.textBoxDiagramName.Name = "textBoxDiagramName";
			this.textBoxDiagramName.Size = new System.Drawing.Size(221, 21);
			this.textBoxDiagramName.TabIndex = 3;
			this.textBoxDiagramName.Text = "MMMMMMMMMMMMMMMMMMM";
			this.textBoxDiagramName.TextChanged += new System.EventHandler(this.textBoxDiagramName_TextChanged);
			// 
			// UserControlLogicDiagram
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Black;
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.textBoxEditValueInDiagnostics);
			this.Controls.Add(this.listViewOutputs);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "UserControlLogicDiagram";
			this.Size = new System.Drawing.Size(872, 261);
			this.contextMenuStrip1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
