/*
 * Draws a row of text segments and keeps track of which one is selected. Each label is measured
 * once when the control is built, and painting and mouse hit-testing both walk those same widths
 * from x = 3. Changes to Selected trigger a repaint and raise SelectedChanged. SetFrame can attach
 * colored arcs around one segment; a 40 ms timer advances two phase values and repaints. OnPaint
 * then calls PaintFrame, which flattens the Theme.Round path into a polyline and uses DrawFrameArc
 * to draw pieces of it chosen as fractions of the perimeter.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Ppf2Xml {
    // macOS-style segmented control: a recessed light-gray trough with one raised,
    // whitened pill for the selected segment. The pill uses the same rounded radius
    // on all four corners.
    public class SegmentedTabs : Control {
        string[] items;
        int selected;
        /// <summary>
        /// Pixel width of each segment, which is its measured text width plus the padding; the
        /// control's width is their sum plus 6.
        /// </summary>
        int[] widths;
        public event EventHandler SelectedChanged;
        /// <summary>
        /// A value of -1 means no segment carries a frame.
        /// </summary>
        int frameIdx = -1;
        FrameArc[] frameArcs = new FrameArc[0];
        /// <summary>
        /// Both phases stay in [0,1) and are read as fractions of a perimeter.
        /// </summary>
        float framePhase;
        float idlePhase;
        Timer frameTimer;

        /// <summary>
        /// A null arcs array or a negative index clears the frame. The timer is created only once,
        /// started while there are arcs and stopped when there are none.
        /// </summary>
        public void SetFrame(int idx, FrameArc[] arcs) {
            if (arcs == null || idx < 0) { idx = -1; arcs = new FrameArc[0]; }
            // The arcs are compared only by Color and Busy, so re-sending an identical set skips
            // the repaint and keeps the timer running.
            bool same = idx == frameIdx && arcs.Length == frameArcs.Length;
            for (int i = 0; same && i < arcs.Length; i++)
                same = arcs[i].Color == frameArcs[i].Color && arcs[i].Busy == frameArcs[i].Busy;
            if (same) return;
            frameIdx = idx; frameArcs = arcs;
            if (arcs.Length > 0 && frameTimer == null) {
                frameTimer = new Timer { Interval = 40 };
                frameTimer.Tick += delegate {
                    // At 40 ms per tick, 0.018 gives one busy lap in about 56 ticks (about 2.2 s);
                    // 0.0045 gives one idle lap in about 222 ticks (about 8.9 s).
                    framePhase = (framePhase + 0.018f) % 1f;
                    idlePhase  = (idlePhase  + 0.0045f) % 1f;
                    Invalidate();
                };
            }
            if (frameTimer != null) { if (arcs.Length > 0) frameTimer.Start(); else frameTimer.Stop(); }
            Invalidate();
        }

        // Draws the portion of the closed outline that falls in [start,start+len) (linearly
        // interpolating inside crossing segments so arcs meet the corners exactly).
        static void DrawFrameArc(Graphics g, PointF[] pts, float[] cum, float total,
                                 float start, float len, Pen pen) {
            if (total <= 0f || len <= 0f) return;
            // Wraps the start into [0,1), so a value of 1.3 becomes 0.3.
            start = start - (float)Math.Floor(start);
            // The length is capped at one full lap.
            float a0 = start * total, a1 = a0 + Math.Min(len, 1f) * total;
            List<PointF> pl = new List<PointF>();
            // The outline is walked twice, with the second pass shifted by total, so an arc can
            // cross the closing point. For example, a0 = 0.9·total and a1 = 1.14·total draws the
            // last 10% in the first pass and the first 14% in the second.
            for (int rep = 0; rep < 2; rep++) {
                float off = rep * total;
                for (int k = 1; k < pts.Length; k++) {
                    float s0 = cum[k - 1] + off, s1 = cum[k] + off;
                    // Skips segments entirely outside [a0,a1) and zero-length segments, which
                    // would otherwise divide by zero.
                    if (s1 <= a0 || s0 >= a1 || s1 <= s0) continue;
                    float p0 = Math.Max(s0, a0), p1 = Math.Min(s1, a1);
                    PointF A = new PointF(pts[k-1].X + (pts[k].X-pts[k-1].X)*(p0-s0)/(s1-s0),
                                          pts[k-1].Y + (pts[k].Y-pts[k-1].Y)*(p0-s0)/(s1-s0));
                    PointF B = new PointF(pts[k-1].X + (pts[k].X-pts[k-1].X)*(p1-s0)/(s1-s0),
                                          pts[k-1].Y + (pts[k].Y-pts[k-1].Y)*(p1-s0)/(s1-s0));
                    // Neighboring segments share endpoints, so only the first clipped segment adds
                    // its start point, and the result is one continuous polyline.
                    if (pl.Count == 0) pl.Add(A);
                    pl.Add(B);
                }
            }
            if (pl.Count > 1) g.DrawLines(pen, pl.ToArray());
        }

        void PaintFrame(Graphics g, Rectangle r) {
            int n = frameArcs.Length;
            if (n == 0) return;
            // The frame outline sits one pixel outside the segment's rectangle.
            int ocx = r.X - 1, ocy = r.Y - 1, ocw = r.Width + 2, och = r.Height + 2, rad = 8;
            using (GraphicsPath path = Theme.Round(new Rectangle(ocx, ocy, ocw, och), rad)) {
                // Flattening turns the curves into straight chords, so arc length can be summed as
                // point-to-point distances.
                path.Flatten();
                PointF[] P = path.PathPoints;
                if (P.Length < 3) return;
                { var cl = new List<PointF>(P); cl.Add(P[0]); P = cl.ToArray(); }
                // cum[t] is the outline length up to P[t]; its last entry is the whole perimeter.
                float[] cum = new float[P.Length];
                for (int t = 1; t < P.Length; t++)
                    cum[t] = cum[t - 1] + (float)Math.Sqrt((P[t].X - P[t-1].X)*(P[t].X - P[t-1].X) +
                                                           (P[t].Y - P[t-1].Y)*(P[t].Y - P[t-1].Y));
                float total = cum[P.Length - 1];

                int busyCount = 0;
                foreach (FrameArc fa in frameArcs) if (fa.Busy) busyCount++;

                // 1. Static outline per slot: faint (~35%) for busy slots, opaque for idle ones.
                //    Slots are inset slightly so neighbors don't touch.
                for (int i = 0; i < n; i++)
                    using (Pen pen = new Pen(Color.FromArgb(frameArcs[i].Busy ? 90 : 255, frameArcs[i].Color), 2.6f)) {
                        pen.StartCap = pen.EndCap = LineCap.Round;
                        pen.LineJoin = LineJoin.Round;
                        // With n = 2, slot 0 spans 0.012–0.488 and slot 1 spans 0.512–0.988,
                        // leaving gaps at each boundary.
                        if (n == 1) DrawFrameArc(g, P, cum, total, 0f, 1f, pen);
                        else DrawFrameArc(g, P, cum, total,
                                          (float)i / n + 0.012f, 1f / n - 0.024f, pen);
                    }

                // 2. Idle glints traveling within their slot, one per idle slot.
                for (int i = 0; i < n; i++) if (!frameArcs[i].Busy) {
                    Color fc = frameArcs[i].Color;
                    // Moves each channel 60% of the way toward white; for example, R = 100 becomes
                    // 100 + 155·6/10 = 193.
                    Color bright = Color.FromArgb(fc.R + (255 - fc.R) * 6 / 10,
                                                  fc.G + (255 - fc.G) * 6 / 10,
                                                  fc.B + (255 - fc.B) * 6 / 10);
                    float slotS = n == 1 ? 0f : (float)i/n + 0.012f, slotL = n == 1 ? 1f : 1f/n - 0.024f;
                    float idleFrac = 0.07f;
                    // Shifting each slot's phase by 0.31 keeps the glints of different slots out
                    // of step.
                    float idleStart = (idlePhase + i * 0.31f) % 1f;
                    using (Pen pen = new Pen(bright, 2.6f)) {
                        pen.StartCap = pen.EndCap = LineCap.Round;
                        // The start is scaled by slotL − idleFrac, so the 7% glint never runs past
                        // the end of its slot.
                        DrawFrameArc(g, P, cum, total,
                                     slotS + idleStart * (slotL - idleFrac), idleFrac, pen);
                    }
                }

                // 3. Busy bursts traveling the whole ring, spaced 1/busyCount apart.
                int bi = 0;
                for (int i = 0; i < n; i++) if (frameArcs[i].Busy) {
                    using (Pen pen = new Pen(frameArcs[i].Color, 3f)) {
                        pen.StartCap = pen.EndCap = LineCap.Round;
                        // Each burst covers 24% of the perimeter. busyCount is at least 1 inside
                        // this branch; with two busy slots, the bursts sit half a lap apart.
                        DrawFrameArc(g, P, cum, total, framePhase + (float)bi / busyCount, 0.24f, pen);
                    }
                    bi++;
                }
            }
        }

        public SegmentedTabs(string[] items) : this(items, 34, 9f) {}
        public SegmentedTabs(string[] items, int pad, float fontSize) {
            this.items = items;
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw
                   | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Font = new Font("Segoe UI", fontSize);
            Cursor = Cursors.Hand;
            Height = 34;
            widths = new int[items.Length];
            // Starts from 6 to leave a 3-pixel margin on each side of the segments.
            int total = 6;
            for (int i = 0; i < items.Length; i++) {
                widths[i] = TextRenderer.MeasureText(items[i], Font).Width + pad;
                total += widths[i];
            }
            Width = total;
        }
        public int Selected {
            get { return selected; }
            set {
                // The setter ignores out-of-range values and re-assignments of the current value,
                // so SelectedChanged fires only on a real change. The initial selection of 0
                // raises no event.
                if (value == selected || value < 0 || value >= items.Length) return;
                selected = value; Invalidate();
                if (SelectedChanged != null) SelectedChanged(this, EventArgs.Empty);
            }
        }
        protected override void OnMouseDown(MouseEventArgs e) {
            int x = 3;
            for (int i = 0; i < items.Length; i++) {
                // Clicks in the 3-pixel margins hit no segment and leave the selection unchanged.
                if (e.X >= x && e.X < x + widths[i]) { Selected = i; break; }
                x += widths[i];
            }
            base.OnMouseDown(e);
        }
        protected override void OnPaint(PaintEventArgs e) {
            Graphics g = e.Graphics;
            g.Clear(Parent != null ? Parent.BackColor : Theme.Back);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // recessed trough: a light-gray rounded fill behind the tabs
            using (GraphicsPath trough = Theme.Round(new Rectangle(0, 0, Width - 1, Height - 1), 9))
            using (SolidBrush b = new SolidBrush(Color.FromArgb(210, 214, 219)))
                g.FillPath(b, trough);
            int x = 3;
            for (int i = 0; i < items.Length; i++) {
                // Each segment is inset 3 pixels from the top and is 7 pixels shorter than the
                // control.
                Rectangle r = new Rectangle(x, 3, widths[i], Height - 7);
                if (i == selected) {
                    // raised pill: whitened with a thin hairline border
                    using (GraphicsPath p = Theme.Round(r, 7)) {
                        using (SolidBrush b = new SolidBrush(Color.White)) g.FillPath(b, p);
                        using (Pen pen = new Pen(Color.FromArgb(150, 156, 164))) g.DrawPath(pen, p);
                    }
                }
                // The frame is painted after the pill and before the label, so it appears over the
                // pill but under the text.
                if (i == frameIdx) PaintFrame(g, r);
                // A bold font is created on every paint for the selected segment and disposed
                // right after drawing; the control's own Font is shared and kept.
                Font f = i == selected ? new Font(Font, FontStyle.Bold) : Font;
                TextRenderer.DrawText(g, items[i], f, r, i == selected ? Theme.Text : Theme.Dim,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
                if (i == selected) f.Dispose();
                x += widths[i];
            }
        }
    }
}
