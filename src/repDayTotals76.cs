using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace Pos_Move
{
    /// <summary>
    /// The day totals report on 76 mm roll paper: repDayTotalsA5 with its fields, procedure and
    /// BeforePrint, on a narrow page. The A5 layout puts its blocks side by side (up to 1904
    /// units, 190 mm), so each band's controls are stacked into one column instead, top to bottom
    /// and left to right as they stood, and cut to the printable width.
    /// </summary>
    public class repDayTotals76 : repDayTotalsA5
    {
        public repDayTotals76() : this(760, 30)
        {
        }

        /// <summary>
        /// width and the side margins are in tenths of a millimetre, like the A5 layout; the top
        /// and bottom margins stay as they are. Example: 760 wide with 30 each side leaves 700, so
        /// the 616-wide tables keep their size and the 1253-wide label is cut to 700.
        /// </summary>
        protected repDayTotals76(int width, int sideMargin)
        {
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            PageWidth = width;
            Margins = new System.Drawing.Printing.Margins(sideMargin, sideMargin, Margins.Top, Margins.Bottom);
            float printable = width - 2 * sideMargin;
            foreach (Band band in Bands)
            {
                List<XRControl> controls = new List<XRControl>();
                foreach (XRControl control in band.Controls)
                    controls.Add(control);
                if (controls.Count == 0)
                    continue;
                controls.Sort((a, b) => a.LocationFloat.Y != b.LocationFloat.Y ? a.LocationFloat.Y.CompareTo(b.LocationFloat.Y) : a.LocationFloat.X.CompareTo(b.LocationFloat.X));
                float top = 0F;
                foreach (XRControl control in controls)
                {
                    control.LocationFloat = new DevExpress.Utils.PointFloat(0F, top);
                    control.SizeF = new SizeF(Math.Min(control.SizeF.Width, printable), control.SizeF.Height);
                    top += control.SizeF.Height + 10F;
                }
                band.HeightF = top;
            }
        }
    }
}
