using System;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Attributes
{
    /// <summary>
    /// Marks a screen as the viewer of device sections; ViewSystem registers it under the first
    /// code.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    internal class SectionAttribute : Attribute
    {
        public SectionCode[] Codes;

        public SectionAttribute(SectionCode code)
        {
            Codes = new SectionCode[] { code };
        }

        public SectionAttribute(SectionCode[] codes)
        {
            Codes = codes;
        }
    }

    /// <summary>
    /// Marks a screen as the viewer of report documents; ViewSystem registers it under each code.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    internal class ReportAttribute : Attribute
    {
        public ReportDocumentType[] Codes;

        public ReportAttribute(params ReportDocumentType[] codes)
        {
            Codes = codes;
        }
    }
}
