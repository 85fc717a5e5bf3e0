/*
 * Edits and displays one logic diagram as a WinForms control. The control keeps a GateDrawingInfo
 * image for each gate in the diagram, and each input lead knows which gate image feeds it.
 * OnContentLoad must supply the diagram first. OnContentChanged(null) then builds the images,
 * event list and output list from it, and later calls only refresh the changed section. While
 * editing, mouse handlers move gates, wire an output chosen by double-click to a lead clicked
 * next, and open context menus; rebuildPaths redraws the wiring after structural changes.
 * OnContentCommit turns the object links back into gate indexes in the diagram. Diagnostics mode
 * blocks editing and runs ProgramLogic.ExecuteLogic over the images instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Mibedor.Devices;
using Utilities = Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Services;
using GateDrawingInfo = Mibedor.ICE.MFC.Services.ProgramLogic.GateDrawingInfo;
using LeadDrawingInfo = Mibedor.ICE.MFC.Services.ProgramLogic.LeadDrawingInfo;
using Mibedor.ICE.MFC.UserForms.Dialogs;		
using Mibedor.ICE.MFC.UserForms.Decorations;		

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
	internal partial class UserControlLogicDiagram : UserControl
	{
		/// <summary>
		/// Stays null until OnContentLoad; every method except OnResize dereferences it without a
		/// check.
		/// </summary>
		private ILogicDiagram			diagram					= null;
		/// <summary>
		/// Fetched in OnContentChanged; _getCurrentOutputs reads it by list view position, so its
		/// DiscreteOutputs order must match the list view items.
		/// </summary>
		private IDiscreteOuts			iSecDiscreteOuts		= null;

		/// <summary>
		/// Outputs whose names OnPaint lists to the right of the gates; rebuilt from the checked
		/// list view items.
		/// </summary>
		private List<IDiscreteOut>		enabledOutputs	= new List<IDiscreteOut>();
		/// <summary>
		/// One image per diagram gate, built in diagram.Array order on a full load, which lets a
		/// lead's GateIndex be used directly as an index here.
		/// </summary>
		private List<GateDrawingInfo>	gates			= new List<GateDrawingInfo>();
		/// <summary>
		/// Last mouse point seen during a drag; OnMouseMove moves the gate by the difference and
		/// then advances this point.
		/// </summary>
		private Point					draggingPosition;
		private GateDrawingInfo			gateCurrentlyDragging	= null;
		/// <summary>
		/// Gate whose output was selected by double-click; the next left-click on another gate's
		/// lead connects that lead to it.
		/// </summary>
		private GateDrawingInfo			gateSelectedForConnection = null;
		/// <summary>
		/// Lead right-clicked for a fixed value; read by the menu handler and the dialog callback.
		/// </summary>
		private LeadDrawingInfo			leadSelectedForVaUpdate = null;
		private bool					inDiagnosticsMode		= false;
		/// <summary>
		/// While true, ItemChecked and TextChanged do not write back to the diagram, because those
		/// events also fire when code refills the controls.
		/// </summary>
		private bool					isLoading				= false;
		/// <summary>
		/// With didMove, lets OnMouseHover show at most one tooltip after each real cursor
		/// movement.
		/// </summary>
		private Point					lastCursosPos			= new Point(0,0);
		private bool					didMove					= false;

		public	UserControlLogicDiagram()
		{
			InitializeComponent();

			isLoading							= true;

			this.textBoxDiagramName.Text		= string.Empty;
			this.textBoxEditValueInDiagnostics.Visible	= false;
			this.DoubleBuffered					= true;

			// populate the context menu
			modifyTypeToolStripMenuItem.DropDownItems.Clear();
			// Every logic type with non-empty symbol text gets a menu item tagged with the type.
			// prepContextMenuForGate casts each drop-down Tag to edbLogicType, so only such items
			// may be added here.
			Array	enumItems	= Enum.GetValues(typeof(edbLogicType));
			for (int i=0; i<enumItems.Length; i++)
			{
				edbLogicType	gtype	= (edbLogicType)enumItems.GetValue(i);
				string			txt		= ProgrammingLogic.GateSymbolText(gtype);
				if (string.IsNullOrEmpty(txt) == false)
				{
					ToolStripMenuItem	stripItem	= new ToolStripMenuItem(txt);
					stripItem.Tag					= gtype;
					stripItem.Click					+= gateTypeChangeTo_Click;
					modifyTypeToolStripMenuItem.DropDownItems.Add(stripItem);
				}
			}
			this.deleteGateToolStripMenuItem.Click	+= deleteGateToolStripMenuItem_Click;
			this.leadCounttoolStripTextBox.KeyDown	+= leadCounttoolStripTextBox_KeyDown;

			isLoading							= false;
		}

		///////////////////////////////////////////////////////////////////////
		///  Interface
		///////////////////////////////////////////////////////////////////////
		public void OnContentLoad(ILogicDiagram pDiagram)
		{
			// Only stores the diagram; nothing is built or drawn until OnContentChanged(null).
			this.diagram	= pDiagram;
		}

		/// <param name="pIObj">null if loading, else the item being changed</param>
		public void OnContentChanged(IDeviceObject pIObj)
		{
			// Class 6 and above map bit i of diagram.Controls to the i-th output in the list;
			// older classes use the output's Ordinal as the bit. _getCurrentOutputs writes with
			// the same rule.
			bool	isClass6		= (int)diagram.App.Link.Class >= 6;
			isLoading				= true;
			this.iSecDiscreteOuts	= diagram.App[ SectionCode.Setup_Discrete_Output ] as IDiscreteOuts;

			// change in the structure
			if ((pIObj == null) || (pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events))
			{
				comboBoxEvents.BeginUpdate();
				comboBoxEvents.Items.Clear();

				IMonitoredEvents	iEvents	= (diagram.App[ SectionCode.Setup_Monitored_Events ] as IMonitoredEvents);
				for (int i=0; i<iEvents.Array.Count; i++)
					comboBoxEvents.Items.Add( iEvents.Array[i].ObjectName );
				// An out-of-range index falls back to the first event; for example 255, which
				// commit writes when there were no events, selects index 0 once three events
				// exist. An empty list keeps no selection.
				if ((int)diagram.WaitFor.EventIndex < comboBoxEvents.Items.Count)
					comboBoxEvents.SelectedIndex = diagram.WaitFor.EventIndex;
				else if (comboBoxEvents.Items.Count > 0)
					comboBoxEvents.SelectedIndex = 0;

				comboBoxEvents.EndUpdate();
			}

			if ((pIObj == null) || (pIObj.Section.SectionID == SectionCode.Setup_Discrete_Output))
			{
				// update the enabled outputs
				enabledOutputs.Clear();
				listViewOutputs.BeginUpdate();
				listViewOutputs.Items.Clear();
				// Example: for the fourth output (i = 3), class 6 tests bit 3, while an older
				// class with that output's Ordinal at 5 tests bit 5.
				for (int i=0; i<iSecDiscreteOuts.DiscreteOutputs.Count; i++)
				{
					IDiscreteOut		iDev	= iSecDiscreteOuts.DiscreteOutputs[i];
					ListViewItem	lvItem	= new ListViewItem( iDev.Name );
					if (isClass6)
						lvItem.Checked		= Utilities.Miscellaneous.GetBitState( diagram.Controls, i );
					else
						lvItem.Checked		= Utilities.Miscellaneous.GetBitState( diagram.Controls, iDev.Ordinal );
					listViewOutputs.Items.Add(lvItem);
					if (lvItem.Checked)
						enabledOutputs.Add(iDev);
				}
				listViewOutputs.EndUpdate();
			}

			// loading the whole diagram
			if (pIObj == null)
			{
				inDiagnosticsMode				= false;
				this.textBoxDiagramName.Text	= diagram.Name;

				if ((int)diagram.WaitFor.EventIndex < comboBoxEvents.Items.Count)
					comboBoxEvents.SelectedIndex = diagram.WaitFor.EventIndex;
				else if (comboBoxEvents.Items.Count > 0)
					comboBoxEvents.SelectedIndex = 0;

				// populate the editor
				gates.Clear();
				// Images are built in diagram order, so gates[k] stands for diagram.Array[k].
				for (int i=0; i<diagram.Array.Count; i++)
					gates.Add( ProgramLogic.CreateLogicImage(diagram.Array[i]) );

				// set the lead variables for the program logics
				foreach (GateDrawingInfo gInfo in gates)
				{
					foreach (LeadDrawingInfo lInfo in gInfo.InputLeads)
					{
						lInfo.GateFeedingThisInput			= null;
						// if this is not pointing to any other gate, then obtain the value and set it
						// this is a fixed value
						if (lInfo.Lead.GateIndex < gates.Count)
							lInfo.GateFeedingThisInput		= gates[ lInfo.Lead.GateIndex ];
						if (lInfo.GateFeedingThisInput == null)
						{
							// get the fixed value
							IDeviceObject	devObj	= lInfo.Lead.Variable.ReferenceObject;
							if (devObj != null)
							{
								float	iVal	= 0;
								// Text that does not parse as a number leaves the lead's current
								// Value unchanged.
								if (float.TryParse( devObj.Text, out iVal ) == true)
									lInfo.Value		= iVal;
							}
						}
					}
				}
				// Runs after every link above is set, so each path reflects the final wiring.
				rebuildPaths();
			}
			else
			{
				// refresh the values of the leads not fed by another gate
				foreach (GateDrawingInfo gInfo in gates)
				{
					// Partial update: wiring is untouched and only leads fed by a variable are
					// re-read; diagnostics mode then re-evaluates so outputs follow the new
					// inputs.
					foreach (LeadDrawingInfo lInfo in gInfo.InputLeads)
					{
						if (lInfo.GateFeedingThisInput != null)
							continue;

						// get the variable value
						IDeviceObject	devObj	= lInfo.Lead.Variable.ReferenceObject;
						if (devObj != null)
						{
							float		iVal	= 0;
							if (float.TryParse( devObj.Text, out iVal ) == true)
								lInfo.Value		= iVal;
						}
					}
				}
				if (inDiagnosticsMode)
					ProgramLogic.ExecuteLogic(gates);
			}
			isLoading			= false;
			this.Invalidate();
		}

		/// <summary>
		/// Writes the editor state back to the diagram
		/// </summary>
		public void OnContentCommit()
		{
			// Sorting comes first because the IndexOf calls below must give positions in the final
			// order the diagram keeps.
			diagram.SortGates();
			
			// commit the lead connections to the diagram
			for (int i=0; i<gates.Count; i++)
			{
				GateDrawingInfo		gInfo	= gates[i];
				for (int l=0; l<gInfo.InputLeads.Length; l++)
				{
					LeadDrawingInfo	lInfo	= gInfo.InputLeads[l];
					if (lInfo.GateFeedingThisInput != null)
						lInfo.Lead.GateIndex	= (byte)diagram.Array.IndexOf( lInfo.GateFeedingThisInput.Gate );
					else
						lInfo.Lead.GateIndex	= (byte)255;
				}
			}

			diagram.Name	= this.textBoxDiagramName.Text;
			if (comboBoxEvents.Items.Count > 0)
				diagram.WaitFor.EventIndex			= (byte)comboBoxEvents.SelectedIndex;
			else
				diagram.WaitFor.EventIndex			= (byte)255;
			// Also rebuilds enabledOutputs from the checked items.
			diagram.Controls	= _getCurrentOutputs();
		}

		/// <summary>
		/// A setting outside of the controller has changed that could impact the information in this tab
		/// </summary>
		public	void OnSettingsChanged()
		{
			// the simplist path
			foreach (GateDrawingInfo gInfo in gates)
				gInfo.RebuildImage();
			// Rebuilt images can change gate geometry, so every path is recomputed after them.
			rebuildPaths();
			this.Invalidate();
		}


		public	void AddGate(Point location, GateDrawingInfo gInfo)
		{
			// Gates cannot be added in diagnostics mode; the drop is then silently ignored.
			if (inDiagnosticsMode == false)
			{
				// Positioned before it joins the list, so rebuildPaths already sees its final
				// place.
				gInfo.MoveTo(location.X, location.Y);
				diagram.App.BeginUpdate();
				diagram.Add(gInfo.Gate);
				gates.Add(gInfo);
				diagram.App.CancelUpdates();

				rebuildPaths();
				this.Invalidate();
			}
		}

		public	int	Ordinal
		{
			get
			{
				return diagram.Ordinal;
			}
		}










		///////////////////////////////////////////////////////////////////////
		///  Event Handlers
		///////////////////////////////////////////////////////////////////////
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			// Every press resets the drag origin, hides the diagnostics editor, and clears any
			// stale gate or lead held for menus.
			draggingPosition									= e.Location;
			GateDrawingInfo		closestGate						= _findGate(e.X, e.Y);
			contextMenuStrip1.Tag								= null;
			bool				areRedrawingWorksAreNecessary	= false;

			textBoxEditValueInDiagnostics.Hide();
			textBoxEditValueInDiagnostics.Tag					= null;

			leadSelectedForVaUpdate								= null;

			// over a gate
			if ((closestGate != null) && inDiagnosticsMode == false)
			{
				// The indexer gives the lead under the point, or null when the point is on no
				// lead.
				LeadDrawingInfo	lInfo	= closestGate[e.Location];
				int				index	= closestGate.GetLeadIndex(e.Location);
				if (e.Button == MouseButtons.Left)
				{
					// dealing with a lead attachment
					if ((lInfo != null) && ((lInfo.Gate) != gateSelectedForConnection))
					{
						// if there is already a connection here, remove it
						if (lInfo.ConnectionPath != null)
							lInfo.GateFeedingThisInput	= null;
						else						
							lInfo.GateFeedingThisInput  = gateSelectedForConnection;
						// did we actually connect?
						if (lInfo.GateFeedingThisInput != null)
						{
							// ensure the variable will get refreshes; we will never know when someone will oput a monitor into a display
							lInfo.Lead.Variable.Invalidate();

							rebuildPaths();
						}
						else
							lInfo.ConnectionPath  = null;

						areRedrawingWorksAreNecessary		= true;
					}
				}
				else if (e.Button == MouseButtons.Right)
				{
					// dealing with context menu
					// over the whole gate
					if (closestGate.GateDrawingArea.Contains(e.X - closestGate.X, e.Y - closestGate.Y))
						prepContextMenuForGate(closestGate, this.PointToScreen(e.Location));
					// over a lead
					else if (lInfo != null)
					{
						this.leadSelectedForVaUpdate			= lInfo;
						// A new one-item popup is built for each right-click on a lead; its text
						// comes from the language table.
						ToolStripMenuItem	stripItem			= new ToolStripMenuItem(Language.Name( 514, diagram.App ));
						stripItem.Click							+= contextMenuSetFixedValue_Click;
						ContextMenuStrip	popup				= new ContextMenuStrip();
						popup.Items.AddRange( new[] { stripItem } );
						popup.Show(this.PointToScreen(e.Location));
					}
				}
			}

			// Capture is dropped on press; OnMouseMove takes it only once a gate actually moves,
			// which is how OnMouseUp tells a drag from a click.
			this.Capture										= false;
			if (areRedrawingWorksAreNecessary)
				this.Invalidate();
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick (e);

			if (e.Button == MouseButtons.Left)
			{
				textBoxEditValueInDiagnostics.Hide();
				textBoxEditValueInDiagnostics.Tag					= null;
				bool				areRedrawingWorksAreNecessary	= false;
				GateDrawingInfo		closestGate						= _findGate(e.X, e.Y);
				if (closestGate != null)
				{
					LeadDrawingInfo		activeLead					= closestGate[e.Location];
					// The gate decides the action from the click point and the mode.
					switch (closestGate.OnMouseDoubleClick(e, inDiagnosticsMode))
					{
						case GateDrawingInfo.MouseClickAction.InputBooleanToggle:
							ProgramLogic.ExecuteLogic(gates);
							areRedrawingWorksAreNecessary		= true;
							break;

						case GateDrawingInfo.MouseClickAction.InputInvertToggle:
							areRedrawingWorksAreNecessary		= true;
							break;

						case GateDrawingInfo.MouseClickAction.SelectedOutputToggle:
							// turn off any other outputs
							if (closestGate.IsOutputSelected == true)
							{
								// unselect all other gates
								for (int i=0; i<gates.Count; i++)
									if (closestGate != gates[i])
										gates[i].IsOutputSelected		= false;
								// At most one gate keeps its output selected, and it becomes the
								// source for the next lead click in OnMouseDown.
								gateSelectedForConnection				= closestGate;
							}
							else
							{
								gateSelectedForConnection				= null;
							}
							areRedrawingWorksAreNecessary		= true;
							break;

						case GateDrawingInfo.MouseClickAction.InputAnalogEdit:
							// The text box sits at the lead's end point, and its Tag carries the
							// lead for textBoxEditValueInDiagnostics_KeyDown.
							PointF				loc		= activeLead.EndPoint;
							textBoxEditValueInDiagnostics.Location	= new Point((int)loc.X, (int)loc.Y);
							textBoxEditValueInDiagnostics.Tag		= activeLead;
							textBoxEditValueInDiagnostics.Show();
							break;
					}
					if (areRedrawingWorksAreNecessary)
						this.Invalidate();
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			if (inDiagnosticsMode == false)
			{
				if (e.Button == MouseButtons.Left)
				{
					// Example: origin (100,50) and mouse at (103,48) move the gate by (3,-2), and
					// the origin becomes (103,48).
					int			deltaX			= e.X - draggingPosition.X;
					int			deltaY			= e.Y - draggingPosition.Y;
					
					if ((Math.Abs(deltaX) > 0) || (Math.Abs(deltaY) > 0))
					{
						// if the gate is not yet declared, do so
						if (gateCurrentlyDragging == null)
							gateCurrentlyDragging	= _findGate(e.X, e.Y);
                        // when captured, only mouse up will release gate
						if (gateCurrentlyDragging != null)
						{
							if (this.Capture == false)
								this.Capture							= true;

							gateCurrentlyDragging.MoveBy(deltaX, deltaY);
							this.Invalidate();
						}
							
						draggingPosition					= e.Location;
					}
				}

				// ensure any tooltip is killed
				if (lastCursosPos != Cursor.Position)
				{
					lastCursosPos		= Cursor.Position;
					
					Misc.HideToolTip( this );
					didMove				= true;

					// resets for the hover event
					ResetMouseEventArgs();
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			
			// Gates are sorted and paths rebuilt only after a real drag, which OnMouseMove marks
			// by setting Capture.
			if (gateCurrentlyDragging != null)
			{
				gateCurrentlyDragging			= null;
				if (this.Capture)
				{
					// sort the gates
					diagram.SortGates();

					// rebuild the connection paths so the underlying engine can make sense of where things are
					rebuildPaths();
				}
				this.Invalidate();
			}

			this.Capture							= false;
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover (e);

			if (didMove == true)
			{
				didMove							= false;
				// The cursor position is read again here because OnMouseHover carries no
				// coordinates.
				Point			currPos		= this.PointToClient(Cursor.Position);
				LeadDrawingInfo	closestLead	= _findLead(currPos);
				if (closestLead != null)
				{
					IVariableAttribute	iVar		= closestLead.Lead.Variable;
					Misc.ShowToolTip( iVar, this, currPos.X - 10, currPos.Y - 44 );			// make sure its placed over the toolbar
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			if (gates.Count > 0)
			{
				e.Graphics.CompositingQuality	= CompositingQuality.HighQuality;
				// Tracks the outer end point of the rightmost gate; output names are listed from
				// there.
				PointF		refForOutLine		= gates[0].GetLeadEndPoint(-1);

				// gate
				for (int i=0; i<gates.Count; i++)
				{
					// Gates are painted in list order, so a later gate is drawn over an earlier
					// one where they overlap.
					gates[i].Draw(e.Graphics);
					gates[i].DrawData(e.Graphics, inDiagnosticsMode);

					// draw any lines
					for (int l=0; l<gates[i].InputLeads.Length; l++)
					{
						if (gates[i].InputLeads[l].ConnectionPath != null)
							e.Graphics.DrawLines( Pens.WhiteSmoke, gates[i].InputLeads[l].ConnectionPath );
					}

					// save for the lines
					PointF		endPoint	= gates[i].GetLeadEndPoint(-1);
					if (endPoint.X > refForOutLine.X)
					{
						refForOutLine.X		= endPoint.X;
						refForOutLine.Y		= endPoint.Y;
					}
				}

				// draw border around active gate
				if (gateCurrentlyDragging != null)
				{
					gateCurrentlyDragging.DrawBorder( e.Graphics, Pens.Gray );
				}


				// outputs to the right of the gate
				if ((gates.Count > 0) && (enabledOutputs.Count > 0))
				{
					SizeF		size	= e.Graphics.MeasureString("M", ProgramLogic.ItlFont );
					// Example: four outputs at a text height of 12 start 24 above the reference
					// point, and each following name is drawn 12 lower.
					refForOutLine.Y		-= size.Height * enabledOutputs.Count / 2;						// centers list around the last known gate
					for (int i=0; i<enabledOutputs.Count; i++)
					{
						e.Graphics.DrawString( enabledOutputs[i].Name, ProgramLogic.ItlFont, Brushes.Gray, refForOutLine.X, refForOutLine.Y );
						refForOutLine.Y		+= size.Height;
					}
				}
			}


		}









		protected override void OnDragOver(DragEventArgs drgevent)
		{
			base.OnDragOver(drgevent);
			
			// A drag is accepted only when it carries a leaf device object and the pointer is over
			// a lead.
			if ((_extractObject(drgevent) != null) && (_findLead(drgevent) != null))
				drgevent.Effect	= DragDropEffects.Copy | DragDropEffects.Move;
			else
				drgevent.Effect	= DragDropEffects.None;
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);
			
			IDeviceObject	iDev	= _extractObject(drgevent);
			if (iDev != null)
			{
				LeadDrawingInfo	gInfo	= _findLead(drgevent);
				if (gInfo != null)
				{
					// The lead is rebound to the dropped object and unlinked from any gate; 255 is
					// the same unfed marker that OnContentCommit writes.
					gInfo.Lead.Variable		= diagram.App.CreateVariableAttribute( diagram.Section, iDev );
					gInfo.Lead.GateIndex	= 255;
					gInfo.GateFeedingThisInput	= null;
					gInfo.ConnectionPath	= null;
					float		iVal		= 0;
					if (float.TryParse( iDev.Text, out iVal ) == true)
						gInfo.Value			= iVal;

					this.Invalidate();
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// The height is cast to ushort when stored in the diagram.
			if (diagram != null)
				diagram.ScreenHeight	= (ushort)this.Height;
		}
		
		private void buttonDiags_Click(object sender, EventArgs e)
		{
			// Entering diagnostics mode evaluates the logic at once. The value editor is closed in
			// both directions because its lead was chosen under the other mode.
			inDiagnosticsMode			= !inDiagnosticsMode;
			if (inDiagnosticsMode)
				ProgramLogic.ExecuteLogic(gates);
			textBoxEditValueInDiagnostics.Hide();
			textBoxEditValueInDiagnostics.Tag					= null;

			buttonDiags.BackgroundImage	= (inDiagnosticsMode ? Properties.Resources.button_cancel : Properties.Resources.find);
			this.Invalidate();
		}

		private void contextMenuSetFixedValue_Click(object sender, EventArgs e)
		{
			if (leadSelectedForVaUpdate != null)
			{
				PointF	pt	= leadSelectedForVaUpdate.EndPoint;
				Point	conv= new Point((int)pt.X, (int)pt.Y);

				// The modal dialog opens at the lead's end point in screen coordinates; its
				// callback replaces the lead's variable.
				DialogVaFixedEntry	fe			= new DialogVaFixedEntry( this, leadSelectedForVaUpdate.Lead.Variable );
				fe.Location							= this.PointToScreen( conv );
				fe.CallbackIfFixedValueSet			= callbackOnSetFixedVa;

				fe.ShowDialog();
			}
			
		}

		private void callbackOnSetFixedVa( IVariableAttribute va )
		{
			if (leadSelectedForVaUpdate != null)
			{
				leadSelectedForVaUpdate.Lead.Variable	= va;
				this.Invalidate();
			}
		}




		
		

		
		///////////////////////////////////////////////////////////////////////
		///  Utilities
		///////////////////////////////////////////////////////////////////////
		private IDeviceObject _extractObject( DragEventArgs drgevent )
		{
			try
			{
				// Only a tree node whose Tag is a device object with no children is accepted;
				// anything else gives null. An exception is reported through
				// Program.PostException, and null is returned.
				TreeNode	node			= (drgevent.Data.GetData(typeof(TreeNode)) as TreeNode);
				if (node != null)
				{
					if (node.Tag is IDeviceObject)
					{
						if (((IDeviceObject)node.Tag).Children == null || ((IDeviceObject)node.Tag).Children.Length == 0)
							return node.Tag as IDeviceObject;
					}
				}
			}
			catch (Exception ex)
			{
				Program.PostException( ex, true );
			}
			return null;
		}

		private LeadDrawingInfo _findLead( DragEventArgs drgevent )
		{
			// Drag coordinates are in screen space and are converted to client space before the
			// hit test.
			return _findLead(this.PointToClient( new Point( drgevent.X, drgevent.Y ) ));
		}

		private LeadDrawingInfo _findLead( Point pt )
		{
			// The first gate in list order that has a lead at the point wins.
			for (int i=0; i<gates.Count; i++)
			{
				LeadDrawingInfo	closestLead	= gates[i][pt];
				if (closestLead != null)
					return closestLead;
			}
			return null;
		}

		private GateDrawingInfo _findGate( int x, int y )
		{
			// The earliest gate in the list that contains the point is returned.
			for (int i=0; i<gates.Count; i++)
				if (gates[i].Contains(x,y) == true)
					return gates[i];
			return null;
		}

		private void rebuildPaths()
		{
			// Every path is cleared before any is rebuilt, so no lead keeps a path from an earlier
			// layout while the others are built against the current gate list.
			foreach (GateDrawingInfo gInfo in gates)
				foreach (LeadDrawingInfo lead in gInfo.InputLeads)
					lead.ConnectionPath	= null;
			// build out the rest of the logic lines
			foreach (GateDrawingInfo gInfo in gates)
				foreach (LeadDrawingInfo lead in gInfo.InputLeads)
					lead.ConnectionPath	= ProgramLogic.BuildConnectionPath(gates, lead.GateFeedingThisInput, lead);
		}


		private void buttonDelete_Click(object sender, EventArgs e)
		{
			// Deletes only when the cursor is still over the button as the click completes.
			if (buttonDelete.ClientRectangle.Contains( buttonDelete.PointToClient(Cursor.Position)))
			{
				// delete the user control out of the UI
				ILogicDiagrams		iList	= diagram.Section as ILogicDiagrams;
				if (this.Parent != null)
				{
					// The splitter stored in Tag is removed together with this control, and then
					// the diagram is deleted from its section.
					if (this.Tag is Splitter)
						this.Parent.Controls.Remove( this.Tag as Splitter );
					this.Parent.Controls.Remove(this);
				}
				iList.DeletDiagram(diagram);
			}
		}

		private void deleteGateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GateDrawingInfo		gInfo		= contextMenuStrip1.Tag as GateDrawingInfo;
			// Leads fed by the gate are unlinked first, so no image keeps a reference to a removed
			// gate. Drag and connection state that point at it are cleared as well.
			if (gInfo != null)
			{
				// any references to the gate should be removed
				foreach (GateDrawingInfo otherGate in gates)
					foreach (LeadDrawingInfo leadInfo in otherGate.InputLeads)
						if (leadInfo.GateFeedingThisInput == gInfo)
							leadInfo.GateFeedingThisInput					= null;

				// remove from the diagram
				diagram.Remove(gInfo.Gate);
				gates.Remove(gInfo);
				// remove from globals
				if (gateCurrentlyDragging == gInfo)
					gateCurrentlyDragging									= null;
				if (gateSelectedForConnection == gInfo)
					gateSelectedForConnection								= null;

				rebuildPaths();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Hitting enter on the number of leads
		/// </summary>
		private void leadCounttoolStripTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter closes the menu and applies the count; text that is not an integer is ignored.
			// SuppressKeyPress keeps the Enter from reaching the text box.
			if (e.KeyCode == Keys.Return)
			{
				contextMenuStrip1.Hide();
				GateDrawingInfo		gInfo		= contextMenuStrip1.Tag as GateDrawingInfo;
				if (gInfo != null)
				{
					int iLeads;
					if (int.TryParse( leadCounttoolStripTextBox.Text, out iLeads ))
					{
						gInfo.SetLeadCount(iLeads);
						this.Invalidate();
					}
				}
				e.SuppressKeyPress		= true;
			}
		}

		private void gateTypeChangeTo_Click(object sender, EventArgs e)
		{
			GateDrawingInfo		gInfo		= contextMenuStrip1.Tag as GateDrawingInfo;
			if (gInfo != null)
			{
				ToolStripMenuItem	stripItem	= sender as ToolStripMenuItem;
				// The Tag holds the logic type stored when the constructor built the menu.
				edbLogicType		gtype		= (edbLogicType)stripItem.Tag;
				gInfo.SetLogicType(gtype);
				this.Invalidate();
			}
		}

		private void prepContextMenuForGate( GateDrawingInfo gInfo, Point pt )
		{
			edbLogicType			gtype		= gInfo.Gate.LogicType;
			contextMenuStrip1.Tag				= gInfo;

			// hide the gate's current type from the menu
			for (int i=0; i<modifyTypeToolStripMenuItem.DropDownItems.Count; i++)
			{
				edbLogicType		menuItem	= (edbLogicType)modifyTypeToolStripMenuItem.DropDownItems[i].Tag;
				// The gate's current type is hidden, so the menu offers only real changes.
				modifyTypeToolStripMenuItem.DropDownItems[i].Visible	= (menuItem != gtype);
			}

			leadCounttoolStripTextBox.Text		= gInfo.InputLeads.Length.ToString();
			// The lead count entry is shown only when GateMaxiumLeads returns a negative value for
			// the type.
			setLeadCounttoolStripMenuItem.Visible = (ProgrammingLogic.GateMaxiumLeads(gtype) < 0);
			contextMenuStrip1.Show(pt);
		}

		/// <summary>
		/// Editing a diagnositics analog value
		/// </summary>
		private void textBoxEditValueInDiagnostics_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				textBoxEditValueInDiagnostics.Hide();
				LeadDrawingInfo	leadInfo		= textBoxEditValueInDiagnostics.Tag as  LeadDrawingInfo;
				if (leadInfo != null)
				{
					// the active leadInfo of the editing
					float	dbVal;
					if (float.TryParse( textBoxEditValueInDiagnostics.Text, out dbVal ))
					{
						// In diagnostics mode the value drives evaluation only. Otherwise it
						// becomes the lead's fixed float, with its bits packed into Locator by
						// ConvertToUInt.
						if (inDiagnosticsMode)
						{
							leadInfo.Value		= dbVal;
							ProgramLogic.ExecuteLogic( gates );
						}
						else
						{
							leadInfo.Lead.Variable.Attribute	= leadInfo.Lead.App.GetAttributes( edbDataTypeCode.FixedFloat );
							leadInfo.Lead.Variable.Locator		= Utilities.Serialization.ConvertToUInt( dbVal );
						}
						this.Invalidate();
					}
				}
				e.SuppressKeyPress		= true;
			}
		}

		private ulong	_getCurrentOutputs()
		{
			bool	isClass6		= (int)diagram.App.Link.Class >= 6;
			ulong	outputs			= 0;
			enabledOutputs.Clear();
			// Class 6 example: if the first and fourth items are checked, bits 0 and 3 give 9.
			// Every call also rebuilds enabledOutputs.
			for (int i=0; i<listViewOutputs.Items.Count; i++)
			{
				if ((listViewOutputs.Items[i] != null) && (listViewOutputs.Items[i].Checked == true))
				{
					IDiscreteOut	iDev	= iSecDiscreteOuts.DiscreteOutputs[i];
					enabledOutputs.Add(iDev);

					if (isClass6)
					{
						UInt64		val		= (1UL << i);
						outputs		|= val;
					}
					else
					{
						// The 32-bit shift uses only the low five bits of its count, so for ordinal
						// 33 the value 1 << 33 gives 2, and the extra shift by 32 below moves it
						// up to bit 33.
						UInt64		val		= (ulong)(1u << iDev.Ordinal);
						if ((int)iDev.Ordinal > 31)
							val	<<= 32;
						outputs		|= val;
					}
				}
			}
			return outputs;
		}
		
		// change of the enabled outputs for this diagram
		private void listViewOutputs_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Each check change is written to diagram.Controls at once, except while code is
			// refilling the list.
			if (isLoading == false)
			{
				diagram.App.BeginUpdate();
				this.diagram.Controls	= _getCurrentOutputs();
				diagram.App.CancelUpdates();
				this.Invalidate();
			}
		}

		// onchange of diagram text box
		private void textBoxDiagramName_TextChanged(object sender, EventArgs e)
		{
			// The diagram name follows every keystroke once loading is finished.
			if ((isLoading == false) && (diagram != null))
				diagram.Name	= this.textBoxDiagramName.Text;
		}

		/// <summary>
		/// Moves any gate that lies outside the visible height back into view
		/// </summary>
		private void buttonBestFit_Click(object sender, EventArgs e)
		{
			// Heights of 50 or less are ignored. With a height of 261, a gate whose Top is 300
			// moves to 241, and a gate with a negative Top moves to 0.
			if (this.Height > 50)
			{
				bool		redraw	= false;
				for (int i=0; i<gates.Count; i++)
				{
					if (gates[i].Top < 0)
					{
						gates[i].MoveTo( gates[i].X, 0 );
						redraw				= true;
					}
					else if (gates[i].Top > this.Bounds.Height)
					{
						gates[i].MoveTo( gates[i].X, this.Bounds.Height - 20 );
						redraw				= true;
					}
				}

				if (redraw == true)
					this.Invalidate();
			}
		}

	}
}
