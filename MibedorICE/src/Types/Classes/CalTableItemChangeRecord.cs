/*
 * Records one calibration item's values before and after a change: iRef supplies the identity
 * fields, the calibration standard and the new factor and retention time, while iCmp supplies the
 * old factor and retention time. Fields are set only in the constructor and exposed read-only.
 */
using System;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Types.Classes
{
	internal class CalTableItemChangeRecord
	{
		public int InputChannelID { get { return this.inputChannelID; } }
		public edbSensorClass SensorClass { get { return this.sClass; } }
		public int ComponentPivot { get { return this.pivotID; } }
		public int CalibrationTableOrdinal { get { return this.calTableOrdinal; } }
		public float CalibrationStandard { get { return this.calStandard; } }
		public float OldFactor { get { return this.oldRF; } }
		public float NewFactor { get { return this.newRF; } }
		public int OldRetentionTime { get { return this.oldTm; } }
		public int NewRetentionTime { get { return this.newTm; } }

		private int inputChannelID;
		private edbSensorClass sClass;
		private int pivotID;
		private int calTableOrdinal;
		private float calStandard;              // IMoleComponentCalItem.Span
		private float oldRF;                    // IMoleComponentCalItem.Factor
		private float newRF;                    // IMoleComponentCalItem.Factor
		private int oldTm;                      // IMoleComponentCalItemTCD.RetentionTicks
		private int newTm;                      // IMoleComponentCalItemTCD.RetentionTicks

		/// <summary>
		/// Both items are dereferenced without null checks, so passing null for either throws
		/// NullReferenceException.
		/// </summary>
		public CalTableItemChangeRecord( IMoleComponentCalItem iRef, IMoleComponentCalItem iCmp )
		{
			this.inputChannelID = iRef.ChannelIndex;
			this.sClass = iRef.SensorClass;
			this.pivotID = iRef.PivotID;
			this.calTableOrdinal = iRef.Ordinal;
			this.calStandard = iRef.Span.Value;
			this.oldRF = iCmp.Factor.Value;
			this.newRF = iRef.Factor.Value;

			// For other sensor classes, or when an item is not IMoleComponentCalItemTCD, the
			// matching retention time stays at its default of 0.
			if( this.sClass == edbSensorClass.TCD )
			{
				IMoleComponentCalItemTCD tRef = iCmp as IMoleComponentCalItemTCD;
				if( tRef != null ) this.oldTm = tRef.RetentionTicks;
				
				IMoleComponentCalItemTCD tRef1 = iRef as IMoleComponentCalItemTCD;
				if( tRef1 != null ) this.newTm = tRef1.RetentionTicks;
			}
		}

	}//end class CalTableItemChangeRecord
}//end namespace Mibedor.ICE.Types.Classes
