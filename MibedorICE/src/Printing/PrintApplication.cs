/*
 * Builds a printable configuration report for a device application and prints it through the
 * PrintDocument event cycle. The constructor uses reflection to turn each configuration section
 * into a ReportDocument of titled lines and tab-separated grids. OnBeginPrint resets the page
 * counter. QueryPageSettings, which PrintDocument raises before each page, builds a fresh
 * GraphicsReport and paginates it against the printer's measurement graphics. OnPrintPage draws a
 * logo header on every page, then the title block on the first page and one paginated slice of the
 * report on each later page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Reflection;
using Mibedor.ICE.Types;
using Mibedor.ICE.Services.Reporting;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Printing
{
    class PrintApplication : PrintDocument
    {
        static Font titleFont = new Font("Microsoft Sans Serif", 14, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
        static Font stdFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        /// <summary>
        /// Gap in points between the end of the title and the bends of the rule under the header.
        /// </summary>
        const float hdrPadding = 10f;
        /// <summary>
        /// Vertical offset where report content starts. It is also subtracted from the printable
        /// height before pagination, so each page's slice fits below the header.
        /// </summary>
        const int topDown = 190;

        IDeviceApplication iApp;
        ReportDocument rpt;
        GraphicsReport gRpt;
        /// <summary>
        /// One int array per printed page, each passed as-is to GraphicsReport.Draw; rebuilt in
        /// OnQueryPageSettings.
        /// </summary>
        List<int[]> pages;

        /// <summary>
        /// -1 means the title page is still due; 0 and up index into pages.
        /// </summary>
        int pageIndex = 0;

        public PrintApplication(IDeviceApplication pIApp)
            : base()
        {
            iApp = pIApp;
            rpt = _createReport(pIApp);
            _createGraphics(pIApp);
        }

        /// <summary>
        /// Runs before every page, so gRpt and pages are recreated each time from the current
        /// printer settings, and pageIndex carries progress between pages.
        /// </summary>
        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            base.OnQueryPageSettings(e);

            Brush aBrush = new SolidBrush(Color.Black);
            Pen aPen = new Pen(Color.Black);
            Graphics grTest = e.PageSettings.PrinterSettings.CreateMeasurementGraphics();

            gRpt = new GraphicsReport(rpt, grTest, stdFont, aBrush, aPen);

            pages = gRpt.Paginate(grTest, e.PageSettings.PrintableArea.Height - topDown);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // The header is drawn on every page, including the title page.
            float top = _printHeader(e, "Analyzer Factory Configuration");
            if (gRpt != null)
            {
                // Only true right after OnBeginPrint. The title page consumes no entry from pages,
                // so with 3 entries the job prints 4 pages.
                if (pageIndex < 0)
                {
                    e.Graphics.DrawImageUnscaled(gRpt.TitleBlock, 50, topDown);
                    pageIndex = 0;
                }
                else if (pageIndex < pages.Count)
                {
                    gRpt.LeftMargin = e.MarginBounds.Left;
                    gRpt.RightMargin = e.MarginBounds.Right;
                    gRpt.Draw(e.Graphics, pages[pageIndex], topDown);
                    pageIndex++;
                }
                // With pageIndex just set to 0 this asks for another page only when pagination
                // produced any.
                e.HasMorePages = pageIndex < pages.Count;
            }
            else
                e.HasMorePages = false;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);

            // Starts each job on the title page; without this reset a reprint would resume at the
            // last page index.
            pageIndex = -1;
        }

        /// <summary>
        /// Lays out the header inside the top margin and returns the y of the right-hand logos' top
        /// edge.
        /// </summary>
        private float _printHeader(PrintPageEventArgs e, string title)
        {
            // Icons take half the top margin; e.g. MarginBounds.Top 100 and PageBounds.Top 0 give
            // height 50 and iconTop 45, ending 5 above the margin.
            int iconHeight = (e.MarginBounds.Top - e.PageBounds.Top) / 2;
            int iconTop = e.MarginBounds.Top - iconHeight - 5;
            int iconWidth = e.MarginBounds.Width / 8;
            Rectangle rLogo = new Rectangle(e.MarginBounds.Left, iconTop, iconWidth, iconHeight);
            // Title box sits right of the left logo and is four logo widths wide; e.g. margin
            // width 650 gives logo width 81 and title box 324.
            Rectangle rTitle = new Rectangle(rLogo.Right + 1, iconTop, iconWidth * 4, iconHeight);

            e.Graphics.DrawImage(Properties.Resources.New_logo_Aug_2007_cropped, rLogo);

            SizeF titleSize = e.Graphics.MeasureString(title, titleFont);
            // Centres the measured title inside rTitle both horizontally and vertically.
            float titleLeft = (rTitle.X + rTitle.Width / 2) - titleSize.Width / 2;
            float titleTop = (rTitle.Y + rTitle.Height / 2) - titleSize.Height / 2;

            e.Graphics.DrawString(title, titleFont, Brushes.Black, titleLeft, titleTop);

            float logoHeight = iconHeight * .75f;
            float logoTop = e.MarginBounds.Top - logoHeight - 5;
            // Three images in a row need 1.5h + h + h plus two 4-point gaps, which is 3.5h + 8.
            // Starting 3.8h left of the right margin leaves room; with h = 37.5 the start is 142.5
            // left and the row ends 3.25 inside the margin.
            float logoLeft = e.MarginBounds.Right - logoHeight * 3.8f;
            RectangleF rLogo2 = new RectangleF(logoLeft, logoTop, logoHeight * 1.5f, logoHeight);
            logoLeft = rLogo2.Right + 4;
            RectangleF rCsa = new RectangleF(logoLeft, logoTop, logoHeight, logoHeight);
            logoLeft = rCsa.Right + 4;
            RectangleF rIso = new RectangleF(logoLeft, logoTop, logoHeight, logoHeight);
            
            e.Graphics.DrawImage(Properties.Resources.New_logo_Aug_2007_cropped, rLogo2);
            e.Graphics.DrawImage(Properties.Resources.csa, rCsa);
            e.Graphics.DrawImage(Properties.Resources.iso_9001_2008_2, rIso);

            // Three connected segments: along the left logo's bottom to just past the title, up to
            // 5 above the right logos, then across to the right margin.
            PointF pt1 = new PointF(rLogo.Right, rLogo.Bottom);
            PointF pt2 = new PointF(titleLeft + titleSize.Width + hdrPadding, rLogo.Bottom);

            e.Graphics.DrawLine(Pens.LightBlue, pt1, pt2);

            pt1 = pt2;
            pt2.X = rLogo2.Left - hdrPadding;
            pt2.Y = rLogo2.Top - 5;
            e.Graphics.DrawLine(Pens.LightBlue, pt1, pt2);

            pt1 = pt2;
            pt2.X = e.MarginBounds.Right;
            e.Graphics.DrawLine(Pens.LightBlue, pt1, pt2);

            // pt1 now holds the y that is 5 above the right logos, so adding 5 back gives logoTop.
            return (pt1.Y + 5);
        }

        private static ReportDocument _createReport(IDeviceApplication pIApp)
        {
            ReportDocument rpt = new ReportDocument();
            IDeviceSection[] sections = pIApp.ToArray();

            // Title slots hold customer info, serial number, application title and revision, in
            // that order.
            rpt.Title = new string[4];
            rpt.Title[0] = pIApp.CustomerData.CustomerInfo;
            rpt.Title[1] = pIApp.CustomerData.SerialNumber;
            rpt.Title[2] = pIApp.DiscoveryInfo.ApplicationTitle;
            rpt.Title[3] = pIApp.DiscoveryInfo.ApplicationRevision;
            rpt.Info = new List<string>();
            foreach (IDeviceSection section in sections)
            {
                if (section.Classification == SectionClass.Configuration)
                {
                    IDeviceObject[] objects = section.GetActiveChildren();
                    if (objects == null)
                        continue;
                    
                    string secName;
                    // A negative ObjectID makes the heading come from Language.Name for the
                    // SectionID instead of the section's own name.
                    if (section.ObjectID < 0)
                        secName = Language.Name(section.SectionID, pIApp);
                    else
                        secName = section.ObjectName;

                    // Only the section heading is added between PushFont(titleFont) and PopFont.
                    rpt.PushFont(titleFont);
                    rpt.Info.Add(secName);
                    rpt.PopFont();
                    foreach (IDeviceObject obj in objects)
                    {
                        // Plain objects become one "name text" line; arrays become a grid.
                        if (!obj.IsArray)
                            rpt.Info.Add(string.Format("{0} {1}", obj.ObjectName, obj.Text));
                        else
                        {
                            IDeviceArray array = obj as IDeviceArray;
                            if (array.Count > 0)
                            {
                                ColumnData[] columns = _getColumns(array);
                                // Arrays with no rows or no printable columns add nothing, and the
                                // check keeps columns[columns.Length - 1] valid.
                                if (columns.Length > 0)
                                {
                                    StringBuilder sb = new StringBuilder();

                                    // Skips the array's name when it would only repeat the section
                                    // heading.
                                    if (array.ObjectName != secName)
                                        rpt.Info.Add(array.ObjectName);

                                    for (int ix = 0; ix < columns.Length - 1; ix++)
                                        sb.AppendFormat("{0}\t", columns[ix].Title);

                                    // The last title gets no trailing tab, so the header has one
                                    // tab between each pair of columns.
                                    sb.Append(columns[columns.Length - 1].Title);

                                    rpt.AddGridHeader(sb.ToString());

                                    for (int ix = 0; ix <array.Count; ix++)
                                    {
                                        // Rows whose mapped object is not an IDeviceObject are
                                        // skipped, so a grid can have fewer rows than array.Count.
                                        IDeviceObject child = array.GetMappedObject(ix) as IDeviceObject;
                                        if (child != null)
                                        {
                                            sb.Length = 0;
                                            for (int jx = 0; jx < columns.Length; jx++)
                                            {
                                                object val = columns[jx].PInfo.GetValue(child, null);
                                                // Null property values print as empty cells and keep
                                                // the tab count.
                                                sb.AppendFormat("{0}\t", (val != null) ? val : string.Empty);
                                            }

                                            // Trims every trailing tab, so empty trailing cells
                                            // disappear too; e.g. "A\tB\t\t\t" becomes "A\tB".
                                            rpt.Info.Add(sb.ToString().TrimEnd(new char[] { '\t' }));
                                        }
                                    }

                                    rpt.AddGridTerminator();
                                }
                            }
                        }
                    }
                }
            }

            return rpt;
        }

        private static void _createGraphics(IDeviceApplication pIApp)
        {
            IDeviceSection[] sections = pIApp.ToArray();
            
            foreach (IDeviceSection section in sections)
            {
                if (section.Classification == SectionClass.Configuration)
                {
                    // Only properties the section's concrete type adds beyond DeviceObject and
                    // DeviceSection are considered.
                    PropertyInfo[] properties = _filterProperties(section.GetType().GetProperties());

                    if (properties.Length == 0)
                        continue;

                    string secName;
                    if (section.ObjectID < 0)
                        secName = Language.Name(section.SectionID, pIApp);
                    else
                        secName = section.ObjectName;

                    foreach (PropertyInfo pi in properties)
                    {
                        // Looks the interface up by simple name, so properties whose type
                        // implements IDeviceArray go to the else branch.
                        if (pi.PropertyType.GetInterface(typeof(IDeviceArray).Name) == null)
                        {
                            UIElement element = new UIElement(pIApp, pi);
                        }
                        else
                        {
                            IDeviceArray array = pi.GetValue(section, null) as IDeviceArray;
                            if (array != null)
                            {
                                PropertyInfo[] apInfos = _filterProperties(array.ElementType.GetProperties());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Something that can report its size and draw itself into a rectangle, given an owner
        /// object passed through to the element.
        /// </summary>
        private interface IPrintedObject
        {
            SizeF Measure(Graphics gr, object owner);
            void Draw(Graphics gr, Rectangle r, Brush br, object owner);
        }

        private class Singleton : IPrintedObject
        {
            static StringFormat sFmt = new StringFormat(StringFormatFlags.NoWrap);

            UIElement element;
            Font font;

            public Singleton(UIElement pElement, Font pFont)
            {
                element = pElement;
                font = pFont;
            }

            #region IPrintedObject Members

            /// <summary>
            /// Width is the "name : " label plus the element's measured value; height is the taller
            /// of the two.
            /// </summary>
            public SizeF Measure(Graphics gr, object owner)
            {
                SizeF namez = gr.MeasureString(string.Format("{0} : ", element.Name), font);
                SizeF valSz = element.MeasureValue(gr, font, owner);

                return new SizeF(namez.Width + valSz.Width, Math.Max(namez.Height, valSz.Height));
            }

            public void Draw(Graphics gr, Rectangle r, Brush br, object owner)
            {
                string namez = string.Format("{0} : ", element.Name);
                SizeF nSz = gr.MeasureString(namez, font);
                // Half the difference between the label height and the box height. Subtracting it
                // centres the label vertically; e.g. label 13 and box 20 give -3, so the text is
                // drawn 3 below r.Y.
                int top = ((int)nSz.Height - r.Height) / 2;
                
                gr.DrawString(namez, font, br,new RectangleF((float)r.X, r.Y - top, r.Width, r.Height), sFmt);

                int nx = (int)(nSz.Width + 1);
                // The value is drawn in what is left of the box, starting one point after the
                // label.
                Rectangle vr = new Rectangle(r.X + nx, r.Y, r.Width - nx, r.Height);

                element.DrawValue(gr, vr, br, font, owner);
            }

            #endregion
        }

        /// <summary>
        /// Removes properties whose declaring type is exactly DeviceObject or DeviceSection and
        /// keeps the rest in their original order.
        /// </summary>
        private static PropertyInfo[] _filterProperties(PropertyInfo[] properties)
        {
            List<PropertyInfo> pis = new List<PropertyInfo>();

            for (int ix = 0; ix < properties.Length; ix++)
                if (!properties[ix].DeclaringType.Equals(typeof(DeviceObject)))
                    if (!properties[ix].DeclaringType.Equals(typeof(DeviceSection)))
                        pis.Add(properties[ix]);

            return pis.ToArray();
        }

        /// <summary>
        /// Pairs the reflected property that supplies a cell value with the localized column title.
        /// </summary>
        private struct ColumnData
        {
            public PropertyInfo PInfo;
            public string Title;

            public ColumnData(PropertyInfo pi, string text)
            {
                PInfo = pi;
                Title = text;
            }
        }

        private static ColumnData[] _getColumns(IDeviceArray iArray)
        {
            List<ColumnData> results = new List<ColumnData>();

            foreach (PropertyInfo pi in iArray.ElementType.GetProperties())
            {
                BrowsableAttribute[] brAttrib = pi.GetCustomAttributes(typeof(BrowsableAttribute), false) as BrowsableAttribute[];

                // A property without a Browsable attribute is shown; one marked Browsable(false)
                // is left out.
                bool show = brAttrib.Length < 1 ? true : brAttrib[0].Browsable;

                if (!show)
                    continue;

                int dbID = _getObjectID(pi);
                // Properties with no ObjectID attribute get -1 from _getObjectID and so never
                // become columns.
                if (dbID < 0) continue;  // IGNORE THIS OBJECT!

                // The column title is the localized name looked up by the property's ObjectID.
                results.Add(new ColumnData(pi, Language.Name(dbID, iArray.App)));
            }

            return results.ToArray();
        }

        /// <summary>
        /// Returns the DbID of the first ObjectID attribute on the property, or -1 if none is
        /// found.
        /// </summary>
        private static int _getObjectID(PropertyInfo pi)
        {
            ObjectIDAttribute[] objIDs = pi.GetCustomAttributes(typeof(ObjectIDAttribute), true) as ObjectIDAttribute[];

            if (objIDs.Length < 1)
            {
                // Falls back to interfaces of the reflected type, skipping IDeviceObject itself.
                // It uses the first interface that declares a property of the same name, even if
                // that property has no ObjectID attribute.
                Type[] interfaces = pi.ReflectedType.GetInterfaces();
                for (int ix = 0; ix < interfaces.Length; ix++)
                {
                    if (interfaces[ix].Equals(typeof(IDeviceObject)))
                        continue;

                    PropertyInfo pInfo = interfaces[ix].GetProperty(pi.Name);
                    if (pInfo != null)
                    {
                        objIDs = pInfo.GetCustomAttributes(typeof(ObjectIDAttribute), true) as ObjectIDAttribute[];
                        break;
                    }
                }

            }
            return (objIDs.Length == 0) ? -1 : objIDs[0].DbID;
        }
    }
}
