/*
 * Holds a catalogue of printing-press presets (brand, model, ink zones, zone width, sheet size)
 * with lookups by brand and by display name, and a helper that picks the job folder. It also has
 * small data classes for a row's colour swatches and linked files, and owner-drawn WinForms
 * panels: a rounded white card, a rounded text-box frame with a focus underline and a placeholder
 * label, and a header that paints a logo, a title and a version pill. HeaderPanel.AddTabs measures
 * the same strings with the same fonts as HeaderPanel.OnPaint, so the tabs land just after the
 * pill. Painting relies on Theme colours and its Round path helper.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Management;
using System.Collections.Generic;

namespace Ppf2Xml
{
    public static class BuildInfo
    {
        public const string Version = "3.0";
        public const int Build = 36;
        public const string Date = "2026-10-12";
        /// <summary>
        /// Joins Version and Build, e.g. "3.0" and 36 give "3.0.36".
        /// </summary>
        public static string Full { get { return Version + "." + Build; } }
    }
    /// <summary>Preset di una macchina da stampa: marca, modello, numero di zone,
    /// larghezza della zona, larghezza e altezza (mm).</summary>
    public class Preset
    {
        public string Brand;    // marca: chiave del menu a tendina
        public string Model;    // modello
        /// <summary>
        /// In entries such as GTO the width is Zones times ZoneMm: 16 × 32.5 = 520.
        /// </summary>
        public int Zones; public double ZoneMm; public double WidthMm; public double HeightMm;
        public Preset(string brand, string model, int zones, double zoneMm, double widthMm, double heightMm)
        {
            Brand = brand; Model = model; Zones = zones; ZoneMm = zoneMm; WidthMm = widthMm; HeightMm = heightMm;
        }
        /// <summary>Nome del modello senza marca davanti,
        /// cosi' "Screen ThermoCut" diventa "ThermoCut" e non "Screen Screen ThermoCut".</summary>
        public string ShortModel
        {
            get
            {
                string m = Model;
                // The prefix test is case-insensitive and needs no word boundary, so "Komori428"
                // under brand "Komori" becomes "428", and "Mitsubishi 4UP" becomes "4UP" after
                // Trim.
                if (m.StartsWith(Brand, StringComparison.OrdinalIgnoreCase)) m = m.Substring(Brand.Length).Trim();
                // When the model is only the brand, as with "Sakurai"/"Sakurai", the stripped text
                // is empty and the brand is returned, so Name is then just "Sakurai".
                return m.Length > 0 ? m : Brand;
            }
        }
        /// <summary>Nome che compare nel menu del programma: marca + modello.</summary>
        public string Name { get { return ShortModel == Brand ? Brand : Brand + " " + ShortModel; } }
        public override string ToString()
        {
            // The "0.#" format keeps at most one decimal and drops a zero fraction, so SM72 shows
            // "SM72   (23 zone, 747.5 x 520 mm)"; the separator follows the current culture.
            return ShortModel + "   (" + Zones + " zone, " + WidthMm.ToString("0.#") + " x " + HeightMm.ToString("0.#") + " mm)";
        }
    }
    public static class Presets
    {
        /// <summary>Cartella dei lavori: JOBDATA sul primo disco fisso pronto che non e' quello di sistema.
        /// Se il computer ha un solo disco ricade sulla radice del sistema.</summary>
        public static string JobRoot()
        {
            // Used as is if anything below throws before sys is reassigned.
            string sys = "C:\\";
            try
            {
                // Root of the system folder, e.g. "C:\"; DriveInfo.Name has the same
                // trailing-backslash form, which lets the names be compared and "JOBDATA" be
                // appended directly.
                sys = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System));
                foreach (DriveInfo d in DriveInfo.GetDrives())
                    if (d.DriveType == DriveType.Fixed && d.IsReady &&
                        !string.Equals(d.Name, sys, StringComparison.OrdinalIgnoreCase))
                        return d.Name + "JOBDATA";
            }
            catch { }
            // Reached when no other ready fixed drive exists or an exception was swallowed; sys
            // holds the system root if it was already read, otherwise "C:\".
            return sys + "JOBDATA";
        }
        /// <summary>
        /// Order matters: Brands() takes its menu order from here and Find returns the first entry
        /// whose Name matches.
        /// </summary>
        public static readonly Preset[] All = new Preset[]
        {
            new Preset("Heidelberg","GTO",16,32.5,520,410),
new Preset("Heidelberg","SM102",32,32.5,1040,780),
new Preset("Heidelberg","SM52",16,32.5,520,410),
new Preset("Heidelberg","SM72",23,32.5,747.5,520),
new Preset("KBA","compacta214 16pages",31,32,992,690),
new Preset("KBA","compacta214 8pages",21,32,672,470),
new Preset("KBA","Rapida 105",34,30,1020,780),
new Preset("KBA","Rapida 130",48,30,1440,900),
new Preset("KBA","Rapida 142",48,30,1440,1020),
new Preset("KBA","Rapida 162",54,30,1620,1190),
new Preset("KBA","Rapida 74",24,30,720,560),
new Preset("Komori","Komori428",24,30.75,738,650),
new Preset("Komori","Komori440",34,30.75,1045.5,790),
new Preset("Komori","Komori450",42,30.75,1291.5,1050),
new Preset("Mitsubishi","Mitsubishi 4UP",24,32.5,780,605),
new Preset("Mitsubishi","Mitsubishi L1",41,32.5,1332.5,1020),
new Preset("Muller Martini","Inkfountain 16keys",16,32,512,1016),
new Preset("Muller Martini","Inkfountain 23keys",23,32,736,1016),
new Preset("Roland","Lithoman-III",32,32.5,1040,780),
new Preset("Roland","Octoman Web",17,40,680,436),
new Preset("Roland","R200",24,30,720,640),
new Preset("Roland","R300",24,30,720,590),
new Preset("Roland","R500",24,30,720,650),
new Preset("Roland","R700",34,30,1020,780),
new Preset("Roland","R8007B",53,30,1590,1320),
new Preset("Roland","R900",54,30,1620,1190),
new Preset("Roland","R900F4",38,30,1140,940),
new Preset("Roland","R900F5",42,30,1260,920),
new Preset("Roland","R900F6",48,30,1440,1120),
new Preset("Roland","R900XXL",62,30,1860,1290),
new Preset("Sakurai","Sakurai",24,30,720,480)    };

            /// <summary>Marche distinte, nel loro ordine di comparsa nel catalogo.</summary>
        public static List<string> Brands()
        {
            List<string> b = new List<string>();
            // Keeps the first appearance of each brand; the comparison is ordinal and
            // case-sensitive.
            foreach (Preset p in All) if (!b.Contains(p.Brand)) b.Add(p.Brand);
            return b;
        }

        /// <summary>I modelli di una marca.</summary>
        public static List<Preset> ForBrand(string brand)
        {
            List<Preset> r = new List<Preset>();
            // Exact, case-sensitive match on Brand, returned in catalogue order; an unknown brand
            // gives an empty list.
            foreach (Preset p in All) if (p.Brand == brand) r.Add(p);
            return r;
        }

        /// <summary>Preset corrispondente a un nome, null se non esiste.</summary>
        public static Preset Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // Matches against the composed Name, e.g. "Komori 428", not the raw Model "Komori428".
            foreach (Preset p in All) if (p.Name == name) return p;
            return null;
        }
    }
    /// <summary>Un riquadro colore con il suo nome.</summary>
    public class Swatch { public string Name; public Color Color; public Swatch(string name, Color c) { Name = name; Color = c; } }

    /// <summary>Contenuto di una riga: riquadri colore, file collegati e dati di flusso.</summary>
    public class RowData
    {
        public List<Swatch> Swatches = new List<Swatch>();
        public List<string> Files = new List<string>();
        public string FormatTip = "";
        public Color FlowColor = Color.Gray;
        public string FlowTag = "";
        public int FlowKind = -1;
        /// <summary>I PNG tra i file.</summary>
        public List<string> Pngs()
        {
            var r = new List<string>();
            // The extension check ignores case, so ".PNG" also counts.
            foreach (string f in Files) if (f.EndsWith(".png", StringComparison.OrdinalIgnoreCase)) r.Add(f);
            return r;
        }
        /// <summary>Link della riga: i PNG se ci sono, altrimenti i PDF.</summary>
        public List<string> Links()
        {
            // Pngs() builds a new list, so adding PDFs here leaves Files unchanged; PDFs are
            // included only when there is no PNG at all, and a mixed row yields only its PNGs.
            List<string> r = Pngs();
            if (r.Count == 0)
                foreach (string f in Files) if (f.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase)) r.Add(f);
            return r;
        }
    }

    /// <summary>Pannello bianco con angoli arrotondati e bordo.</summary>
    public class CardPanel : Panel
    {
        public CardPanel()
        {
            // All drawing happens in OnPaint with double buffering, and ResizeRedraw repaints the
            // whole panel on resize so the rounded outline follows the new size.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.White;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Clearing with the parent's colour makes the corners outside the rounded path blend
            // into the surrounding control.
            g.Clear(Parent != null ? Parent.BackColor : Theme.Back);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Width-1 and Height-1 keep the 1-pixel border inside the client area; the path is
            // built twice because each using block disposes its own copy.
            using (GraphicsPath p = Theme.Round(new Rectangle(0, 0, Width - 1, Height - 1), 10))
            using (SolidBrush b = new SolidBrush(Color.White)) g.FillPath(b, p);
            using (GraphicsPath p = Theme.Round(new Rectangle(0, 0, Width - 1, Height - 1), 10))
            using (Pen pen = new Pen(Theme.Border)) g.DrawPath(pen, p);
        }
    }

    /// <summary>Casella di testo dentro a un riquadro arrotondato con contorno.</summary>
    public class RoundBox : Panel
    {
        public TextBox Box;
        public string Placeholder = "";
        private Label ph;
        public RoundBox(TextBox tb)
        {
            // Box is only referenced here, not added to Controls; the panel repaints on focus,
            // enable and text changes so the fill and underline stay current.
            Box = tb;
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            tb.Enter += (s, e) => Invalidate(); tb.Leave += (s, e) => Invalidate();
            tb.EnabledChanged += (s, e) => Invalidate();
            tb.TextChanged += (s, e) => Invalidate();
            Click += (s, e) => tb.Focus();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Parent != null ? Parent.BackColor : Theme.Back);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            bool en = Box.Enabled;
            // Disabled boxes get a fixed light grey fill instead of Theme.Field.
            Color fill = en ? Theme.Field : Color.FromArgb(238, 238, 238);
            var rr = new Rectangle(0, 0, Width - 1, Height - 1);
            using (GraphicsPath p = Theme.Round(rr, 6))
            using (SolidBrush b = new SolidBrush(fill)) g.FillPath(b, p);
            using (GraphicsPath p = Theme.Round(rr, 6))
            using (Pen pen = new Pen(Color.FromArgb(160, 166, 174))) g.DrawPath(pen, p);
            // The accent underline appears only for a focused, editable box, 2 pixels thick, inset
            // 5 pixels on the left and 6 on the right.
            if (Box.Focused && !Box.ReadOnly) using (Pen pen = new Pen(Theme.Accent, 2)) g.DrawLine(pen, 5, Height - 2, Width - 6, Height - 2);
        }
        /// <summary>Scritta guida dentro al box, scompare appena si scrive.</summary>
        public void SetPlaceholder(string text)
        {
            Placeholder = text;
            // The label is created on the first call only; later calls just update its text and
            // bounds.
            if (ph == null)
            {
                ph = new Label();
                ph.AutoSize = false;
                ph.ForeColor = Color.FromArgb(150, 150, 150);
                // Same colour as the enabled fill, so the label blends into the box.
                ph.BackColor = Theme.Field;
                ph.TextAlign = ContentAlignment.MiddleLeft;
                ph.Padding = new Padding(5, 0, 0, 0);
                ph.Click += (s, e) => Box.Focus();
                Controls.Add(ph);
                EventHandler show = (s, e) =>
                {
                    // Visible only when the box is empty and unfocused; BringToFront lifts it over
                    // the text box, which must already sit inside this panel since the label
                    // copies Box.Bounds.
                    ph.Visible = Box.Text.Length == 0 && !Box.Focused;
                    if (ph.Visible) ph.BringToFront();
                };
                Box.TextChanged += show; Box.Enter += show; Box.Leave += show;
                // Keeps the label over the text box when the panel is resized.
                Resize += (s, e) => ph.Bounds = Box.Bounds;
                ph.Bounds = Box.Bounds;
                // Applies the initial visibility at once instead of waiting for the first event.
                show(this, EventArgs.Empty);
            }
            ph.Text = text;
            ph.Bounds = Box.Bounds;
        }
    }

    public struct FrameArc { public Color Color; public bool Busy; public FrameArc(Color c, bool busy) { Color = c; Busy = busy; } }
    /// <summary>Intestazione con logo, titolo e versione disegnati a mano.</summary>
    public class HeaderPanel : Panel
    {
        private string title, sub;
        public HeaderPanel(string title, string sub, int height)
        {
            // A null subtitle becomes empty so the Length checks while painting need no null test.
            this.title = title; this.sub = sub ?? "";
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Dock = DockStyle.Top; Height = height; BackColor = Theme.Back;
            Tag = "header";
        }
        /// <summary>
        /// The icon is the height minus 22, clamped to 30..52: height 70 gives 48, 100 gives 52, 40
        /// gives 30.
        /// </summary>
        private int IconSize { get { return Math.Max(30, Math.Min(52, Height - 22)); } }
        /// <summary>
        /// 16-pixel left margin, then the icon, then a 10-pixel gap; with a 48-pixel icon the text
        /// starts at 74.
        /// </summary>
        private int TextX { get { return 16 + IconSize + 10; } }

        public void AddTabs(SegmentedTabs s)
        {
            // Le schede vanno subito dopo il titolo e il riquadro della versione,
            // misurati sul testo che viene davvero disegnato.
            int w;
            // These fonts and the version string must match the ones in OnPaint, or the tabs would
            // overlap or drift from the pill.
            using (Font f = new Font("Segoe UI Semibold", 17f))
            using (Font f2 = new Font("Segoe UI", 8.5f))
            {
                Size sz = TextRenderer.MeasureText(title, f, new Size(1000, 40), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                string ver = "Versione " + BuildInfo.Version + "  -  build " + BuildInfo.Build;
                Size vs = TextRenderer.MeasureText(ver, f2, new Size(1000, 30), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                // Title width, the 12-pixel gap, the pill width (text plus 20, as in OnPaint),
                // then 18 pixels of spacing before the tabs.
                w = TextX + sz.Width + 12 + vs.Width + 20 + 18;
            }
            // Centres the tabs vertically, clamped to 0 when they are taller than the header.
            s.Location = new Point(w, Math.Max(0, (Height - s.Height) / 2));
            Controls.Add(s);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Theme.Back);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            int cy = Height / 2;
            // Falls back to Theme.SunImage; if both images are null no logo is drawn, but the text
            // still starts at TextX.
            Image logo = Theme.AppImage ?? Theme.SunImage;
            if (logo != null) g.DrawImage(logo, new Rectangle(16, cy - IconSize / 2, IconSize, IconSize));
            using (Font tf = new Font("Segoe UI Semibold", 17f, FontStyle.Regular))
            {
                // With a subtitle the title moves up 24 pixels to leave room below; without one it
                // sits 16 pixels above the centre.
                int ty = sub.Length > 0 ? cy - 24 : cy - 16;
                TextRenderer.DrawText(g, title, tf, new Point(TextX, ty), Theme.Title,
                    TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                Size tsz = TextRenderer.MeasureText(g, title, tf, new Size(1000, 40), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                using (Font vf = new Font("Segoe UI", 8.5f))
                {
                    string ver = "Versione " + BuildInfo.Version + "  -  build " + BuildInfo.Build;
                    Size vs = TextRenderer.MeasureText(g, ver, vf, new Size(1000, 30), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                    // The pill starts 12 pixels after the title, 7 pixels below its top; a height
                    // of 20 with radius 10 gives fully rounded ends.
                    var pill = new Rectangle(TextX + tsz.Width + 12, ty + 7, vs.Width + 20, 20);
                    using (GraphicsPath p = Theme.Round(pill, 10))
                    using (SolidBrush b = new SolidBrush(Color.FromArgb(210, 214, 219))) g.FillPath(b, p);
                    TextRenderer.DrawText(g, ver, vf, pill, Theme.Dim,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                }
                // The subtitle uses the panel's own Font, 32 pixels below the title and nudged 2
                // pixels right.
                if (sub.Length > 0)
                    TextRenderer.DrawText(g, sub, Font, new Point(TextX + 2, ty + 32), Theme.Dim,
                        TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
            }
        }
    }
}
