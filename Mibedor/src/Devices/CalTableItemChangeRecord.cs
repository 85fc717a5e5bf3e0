namespace Mibedor.Devices
{
    /// <summary>
    /// A <see cref="CalTableItemChangeRecord"/> is a historic light-weight record of a change in
    /// calibration table item values.
    /// </summary>
    public class CalTableItemChangeRecord
    {
        #region Private Data

        private int             inputChannelID;
        private edbSensorClass  sClass;
        private int             pivotID;

        private int calTableOrdinal;
        private float calStandard;

        private double  oldRF;
        private double  newRF;

        private int oldTm;
        private int newTm;

        #endregion

        #region Properties

        /// <summary>
        /// Get the input channel ID that was subjected to the dynamic calibration process.
        /// </summary>
        public int InputChannelID => inputChannelID;

        /// <summary>
        /// Get the sensor class that was specified for the dynamic calibration table.
        /// </summary>
        public edbSensorClass SensorClass => sClass;

        /// <summary>
        /// Get the component pivot.
        /// </summary>
        public int ComponentPivot => pivotID;

        /// <summary>
        /// Get the calibration table ordinal.
        /// </summary>
        public int CalibrationTableOrdinal => calTableOrdinal;

        /// <summary>
        /// Get the calibration standard for the entry.
        /// </summary>
        public float CalibrationStandard => calStandard;

        /// <summary>
        /// Get the old gain factor.
        /// </summary>
        public double OldFactor => oldRF;

        /// <summary>
        /// Get the new gain factor.
        /// </summary>
        public double NewFactor => newRF;

        /// <summary>
        /// Get the old retention time (tick).
        /// </summary>
        public int OldRetentionTime => oldTm;

        /// <summary>
        /// Get the new retenion time (tick).
        /// </summary>
        public int NewRetentionTime => newTm;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a changed entity.
        /// </summary>
        /// <param name="iRef">The new entity that was modified by the calibration process.</param>
        /// <param name="iCmp">The old entity (the entity prior to the calibration process).</param>
        public CalTableItemChangeRecord(IMoleComponentCalItem iRef, IMoleComponentCalItem iCmp)
        {
            // Identity fields come from the new item; only the before values are read from iCmp.
            inputChannelID = iRef.SensorIndex;
            sClass = iRef.SensorClass;
            pivotID = iRef.PivotID;

            calTableOrdinal = iRef.Ordinal;
            calStandard = iRef.Span;

            oldRF = iCmp.Factor;
            newRF = iRef.Factor;

            // For TCD sensors the old and new retention ticks are also recorded,
            // when the item type allows. If only one side is TCD, the other tick count stays 0.
            if (sClass == edbSensorClass.TCD)
            {
                IMoleComponentCalItemTCD iDelta = iCmp as IMoleComponentCalItemTCD;
                if (iDelta != null) oldTm = iDelta.RetentionTicks;

                IMoleComponentCalItemTCD iRefTCD = iRef as IMoleComponentCalItemTCD;
                if (iRefTCD != null) newTm = iRefTCD.RetentionTicks;
            }
        }

        #endregion
    }
}
