namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    /// <summary>
    /// The report pages name the scrollable report view UserControlReportViewer: the same view
    /// (Value, SetVerticalPosition) under that name.
    /// </summary>
    internal class UserControlReportViewer : UserControlScrollableReportView
    {
    }
}
