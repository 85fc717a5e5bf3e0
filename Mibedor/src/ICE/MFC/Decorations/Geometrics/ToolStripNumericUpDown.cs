/*
 * Hosts a UserControlCulling inside a ToolStrip and passes its numeric box's value changes, as
 * int, to one registered callback. Event wiring follows the host's subscribe and unsubscribe
 * calls. SetLimits loads the range and value while isLoading is set, so those changes do not reach
 * the callback. Failures while loading are reported through Program.PostException.
 */
using System;
using System.Windows.Forms;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
	internal class ToolStripNumericUpDown : ToolStripControlHost
    {
		public delegate void OnValueChanged(int newValue);

		private UserControlCulling myInstance ;

		OnValueChanged onValueChanged;
		bool isLoading = false;

		//========================================================  

		public ToolStripNumericUpDown() : base(new UserControlCulling()){}

		protected override void OnSubscribeControlEvents( Control control )
		{
			// Call the base so the base events are connected.
			base.OnSubscribeControlEvents(control);

			// Null when the hosted control is of another type; the members below then do nothing,
			// and ObjectID returns -1.
			myInstance = control as UserControlCulling ;

			if( myInstance != null )
				myInstance.UpDownController.ValueChanged 
					+= new EventHandler(ToolStripNumericUpDown_ValueChanged);
		}

		protected override void OnUnsubscribeControlEvents( Control control )
		{
			// Call the base method so the basic events are unsubscribed.
			base.OnUnsubscribeControlEvents(control);

			// Removing a fresh delegate works because delegates compare equal by target and
			// method.
			if( myInstance != null )
				myInstance.UpDownController.ValueChanged 
					-= new EventHandler(ToolStripNumericUpDown_ValueChanged);
		}


		private void ToolStripNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
            if (!isLoading)
            {
				if (myInstance != null && onValueChanged != null)
				{
					// Convert.ToInt32 rounds a decimal to the nearest even integer: 2.5 gives 2
					// and 3.5 gives 4.
					int newValue = Convert.ToInt32(myInstance.UpDownController.Value); 
					onValueChanged(newValue);
				}
			}
        }

		//========================================================  
		//	properties

		public int ObjectID 
		{ 
			// -1 means no hosted control.
			get {return myInstance != null ? myInstance.ObjectID : -1 ;} 
			set {if( myInstance != null ) myInstance.ObjectID = value ; }
		}
			
		//========================================================  
		//	callbacks
		//
		public void OnLanguageChange(IDeviceApplication pIApp)
		{
            if (myInstance != null) myInstance.OnLanguageChange(pIApp);
        }


		//========================================================  

		public void RegisterCallback(OnValueChanged callback)
		{
			// Only one callback is kept; registering again replaces it.
			onValueChanged = callback ;
		}

		public void SetLimits(int minValue, int maxValue, int value)
		{

			isLoading = true;

			try
			{
				if(myInstance != null)
				{
					NumericUpDown ctrl = myInstance.UpDownController;

					// Inside BeginInit/EndInit the numeric box sets minimum, maximum and value
					// without checking them against each other, so their order does not matter.
					ctrl.BeginInit();

					ctrl.Minimum = Convert.ToDecimal(minValue);
					ctrl.Maximum = Convert.ToDecimal(maxValue);
					ctrl.Value = Convert.ToDecimal(value);

					ctrl.EndInit();
					// Assigned again after EndInit so the value goes through range checking; an
					// out-of-range value throws and is reported below.
					ctrl.Value = Convert.ToDecimal(value);
				}
			}
			catch( Exception xcp)
			{
				Program.PostException(xcp, true);
			}
			finally
			{
				// Cleared in finally so a failed load does not keep the callback silenced.
				isLoading = false;
			}
		}
	} // end of class ToolStripNumericUpDown
}  //end of namespace Mibedor.ICE.MFC.Decorations.Geometrics
