// Stand-in for DevExpress.XtraReports.UI: report, bands and controls as plain components; preview and print run the BeforePrint handlers and show the filled texts in a simple window.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }

    public class StylePriority
    {
        public bool UseFont { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseBorderDashStyle { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UseBackColor { get; set; } = true;
    }

    public class XRControlCollection : NotifyCollection<XRControl>
    {
        internal XRControl owner;
        protected override void InsertItem(int index, XRControl item) { item.Parent = owner; base.InsertItem(index, item); }
    }

    public class XRControl : Component
    {
        public XRControl() { Controls = new XRControlCollection { owner = this }; }
        public event PrintEventHandler BeforePrint;
        public string Name { get; set; }
        public virtual string Text { get; set; } = "";
        public float Dpi { get; set; } = 100f;
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public BorderDashStyle BorderDashStyle { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public PaddingInfo Padding { get; set; }
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public virtual float HeightF { get { return SizeF.Height; } set { SizeF = new SizeF(SizeF.Width, value); } }
        public bool Visible { get; set; } = true;
        public bool Multiline { get; set; }
        public bool WordWrap { get; set; } = true;
        public object Tag { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
        public XRControlCollection Controls { get; }
        public XRControl Parent { get; internal set; }
        internal void RunBeforePrint(PrintEventArgs e)
        {
            BeforePrint?.Invoke(this, e);
            foreach (var c in Controls.ToList()) c.RunBeforePrint(e);
        }
        internal virtual void Render(List<string> lines)
        {
            var items = Controls.Where(c => c.Visible).OrderBy(c => c.LocationFloat.Y).ThenBy(c => c.LocationFloat.X).ToList();
            for (int i = 0; i < items.Count;)
            {
                if (items[i] is XRTable || items[i].Controls.Count > 0) { items[i++].Render(lines); continue; }
                var row = new List<string>();
                float y = items[i].LocationFloat.Y;
                while (i < items.Count && Math.Abs(items[i].LocationFloat.Y - y) < 1f && !(items[i] is XRTable) && items[i].Controls.Count == 0)
                    row.Add(items[i++].Shown());
                lines.Add(string.Join("   ", row.Where(t => t != "")));
            }
        }
        internal virtual string Shown() { return Text ?? ""; }
    }

    public class XRLabel : XRControl { }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; } = 1;
    }

    public class XRPageInfo : XRLabel
    {
        public PageInfo PageInfo { get; set; } = PageInfo.NumberOfTotal;
        public string Format { get; set; }
        internal override string Shown()
        {
            // Page numbers are fixed here: Number is always 1 and NumberOfTotal is always 1 of 1,
            // unlike XtraReports, which shows each page's own number and the real page count.
            switch (PageInfo)
            {
                case PageInfo.DateTime: return string.IsNullOrEmpty(Format) ? DateTime.Now.ToString() : string.Format(Format, DateTime.Now);
                case PageInfo.UserName: return Environment.UserName;
                case PageInfo.Number: return string.IsNullOrEmpty(Format) ? "1" : string.Format(Format, 1);
                case PageInfo.NumberOfTotal: return string.IsNullOrEmpty(Format) ? "1 / 1" : string.Format(Format, 1, 1);
                default: return Text ?? "";
            }
        }
    }

    public class XRLine : XRControl
    {
        public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; }
        public float LineWidth { get; set; } = 1;
        public LineDirection LineDirection { get; set; }
        internal override string Shown() { return new string(LineStyle == System.Drawing.Drawing2D.DashStyle.Solid ? '-' : '.', 40); }
    }
    public enum LineDirection { Horizontal, Vertical, Slant, BackSlant }

    public class XRTableCellCollection : NotifyCollection<XRTableCell>
    {
        internal XRTableRow owner;
        protected override void InsertItem(int index, XRTableCell item) { item.Parent = owner; base.InsertItem(index, item); }
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow() { Cells = new XRTableCellCollection { owner = this }; }
        public XRTableCellCollection Cells { get; }
        public double Weight { get; set; } = 1;
    }

    public class XRTableRowCollection : NotifyCollection<XRTableRow>
    {
        internal XRTable owner;
        protected override void InsertItem(int index, XRTableRow item) { item.Parent = owner; base.InsertItem(index, item); }
    }

    public class XRTable : XRControl, ISupportInitialize
    {
        public XRTable() { Rows = new XRTableRowCollection { owner = this }; }
        public XRTableRowCollection Rows { get; }
        public void BeginInit() { }
        public void EndInit() { }
        internal override void Render(List<string> lines)
        {
            foreach (var r in Rows.Where(r => r.Visible))
                lines.Add(string.Join(" | ", r.Cells.Where(c => c.Visible).Select(c => c.Shown())));
        }
        internal void RunRows(PrintEventArgs e)
        {
            foreach (var r in Rows.ToList()) { r.RunBeforePrint(e); foreach (var c in r.Cells.ToList()) c.RunBeforePrint(e); }
        }
    }

    public class Band : XRControl
    {
        float height;
        public override float HeightF { get { return height; } set { height = value; } }
        internal virtual int Order { get { return 3; } }
    }
    public class TopMarginBand : Band { internal override int Order { get { return 0; } } }
    public class ReportHeaderBand : Band { internal override int Order { get { return 1; } } }
    public class DetailBand : Band { internal override int Order { get { return 3; } } }
    public class ReportFooterBand : Band { internal override int Order { get { return 5; } } }
    public class BottomMarginBand : Band { internal override int Order { get { return 6; } } }

    public class BandCollection : NotifyCollection<Band>
    {
        internal XtraReport owner;
        protected override void InsertItem(int index, Band item) { item.Parent = owner; base.InsertItem(index, item); }
    }

    public class XtraReport : Band, ISupportInitialize
    {
        public static Action<XtraReport, string> Previewer;
        public static string LastRenderedText { get; private set; }
        public XtraReport() { Bands = new BandCollection { owner = this }; }
        public BandCollection Bands { get; }
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;
        public PaperKind PaperKind { get; set; } = PaperKind.Letter;
        public string PaperName { get; set; }
        public ReportUnit ReportUnit { get; set; }
        public bool RequestParameters { get; set; } = true;
        public bool ShowPreviewMarginLines { get; set; } = true;
        public bool ShowPrintMarginsWarning { get; set; } = true;
        public bool ShowPrintStatusDialog { get; set; } = true;
        public float SnapGridSize { get; set; }
        public bool SnapToGrid { get; set; } = true;
        public string Version { get; set; }
        public string DisplayName { get; set; }
        public string PrinterName { get; set; }
        public object DataSource { get; set; }
        public string DocumentText { get; private set; }
        public void BeginInit() { }
        public void EndInit() { }

        public void CreateDocument()
        {
            var e = new PrintEventArgs();
            RunBeforePrint(e);
            var bands = Bands.OrderBy(b => b.Order).ToList();
            foreach (var b in bands) { b.RunBeforePrint(e); RunTables(b, e); }
            var lines = new List<string>();
            foreach (var b in bands.Where(b => b.Visible)) b.Render(lines);
            DocumentText = string.Join(Environment.NewLine, lines);
            LastRenderedText = DocumentText;
        }
        static void RunTables(XRControl c, PrintEventArgs e)
        {
            foreach (var x in c.Controls) { var t = x as XRTable; if (t != null) t.RunRows(e); else RunTables(x, e); }
        }
        public void ShowPreview() { Show(false); }
        /// <summary>
        /// In this stub Print does the same as ShowPreview: it opens the text window, or hands the
        /// text to Previewer when one is set. In XtraReports, Print sends the document to a
        /// printer. The printer name is stored but does nothing here.
        /// </summary>
        public void Print() { Show(false); }
        public void Print(string printerName) { PrinterName = printerName; Show(false); }
        void Show(bool modal)
        {
            CreateDocument();
            if (Previewer != null) { Previewer(this, DocumentText); return; }
            var f = new Form { Text = DisplayName ?? Name ?? GetType().Name, Size = new Size(520, 640), StartPosition = FormStartPosition.CenterScreen };
            var box = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f), Text = DocumentText };
            f.Controls.Add(box);
            if (modal) { f.ShowDialog(); f.Dispose(); } else f.Show();
        }
    }
}
