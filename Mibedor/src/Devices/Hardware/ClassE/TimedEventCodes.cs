namespace Mibedor.Devices
{
    /// <summary>
    /// Names the hybrid trace simulation gives the TCD timed-event codes; the values are the
    /// analysis event codes (edbAnalysisEventCode) the device runs.
    /// </summary>
    internal enum TimedEventCodes : byte
    {
        Stop_Area_Sum_TCD = edbAnalysisEventCode.Summation_Off,
        Start_Area_Sum_TCD = edbAnalysisEventCode.Summation_On,
        Start_Peak_Over = edbAnalysisEventCode.Detect_Positive_Peak,
        Start_Peak_Under = edbAnalysisEventCode.Detect_Negative_Peak,
        Invert_Under = edbAnalysisEventCode.Width_Detect_Off,
        Invert_Over = edbAnalysisEventCode.Width_Detect_On,
        Slope_7 = edbAnalysisEventCode.Slope_Det_7,
        Slope_15 = edbAnalysisEventCode.Slope_Det_10,
        Slope_31 = edbAnalysisEventCode.Slope_Det_15,
        Slope_60 = edbAnalysisEventCode.Slope_Det_22,
        Slope_90 = edbAnalysisEventCode.Slope_Det_30
    }
}
