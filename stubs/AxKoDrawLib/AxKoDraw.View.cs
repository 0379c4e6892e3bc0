// Stand-in for AxKoDrawLib.AxKoDraw (the maker's ActiveX canvas, which can't be had). This file:
// view (zoom, pan), painting, mouse drawing in its plainest form, entities, measurement values and
// the calibration store.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AxKoDrawLib
{
    public partial class AxKoDraw
    {
        bool fit = true;
        float zoom = 1f;
        PointF pan;
        Entity drawing;                  // entity being drawn with the mouse
        PointF[] demarcateLine;          // calibration line (entity type 55)
        bool panning, moving, textEditOpen, erasing;
        TextBox textBox;                 // own text box (no OnShowTextEdit handler)
        Point lastMouse;
        PointF lastDoc;

        // ---- view ----

        float ViewScale
        {
            get
            {
                Size d = DocSize;
                if (ClientSize.Width <= 0 || ClientSize.Height <= 0) return fit ? 1f : zoom;
                return fit ? Math.Min((float)ClientSize.Width / d.Width, (float)ClientSize.Height / d.Height) : zoom;
            }
        }

        PointF Origin
        {
            get
            {
                if (ClientSize.Width <= 0 || ClientSize.Height <= 0) return pan;
                Size d = DocSize;
                float s = ViewScale;
                return new PointF((ClientSize.Width - d.Width * s) / 2 + pan.X, (ClientSize.Height - d.Height * s) / 2 + pan.Y);
            }
        }

        PointF ToDoc(Point p)
        {
            PointF o = Origin;
            float s = ViewScale;
            return new PointF((p.X - o.X) / s, (p.Y - o.Y) / s);
        }

        Point ToView(PointF p)
        {
            PointF o = Origin;
            float s = ViewScale;
            return Point.Round(new PointF(o.X + p.X * s, o.Y + p.Y * s));
        }

        RectangleF DocToViewRect()
        {
            Size d = DocSize;
            PointF o = Origin;
            float s = ViewScale;
            return new RectangleF(o.X, o.Y, d.Width * s, d.Height * s);
        }

        void RaiseZoom()
        {
            Invalidate();
            OnZoomChanged?.Invoke(this, new _DKoDrawEvents_OnZoomChangedEvent((int)Math.Round(ViewScale * 100)));
        }

        /// <summary>zoom: percent, -1 fits the window, -2 fits the width; max (if > 0) is the new upper limit. Returns the zoom in percent.</summary>
        public int KoCanvasZoom(int zoomPercent, int max)
        {
            if (InvokeRequired) return OnOwnThread(() => KoCanvasZoom(zoomPercent, max));
            if (max > 0) maxZoom = max;
            if (zoomPercent == -1)
            {
                fit = true;
                pan = PointF.Empty;
            }
            else if (zoomPercent == -2)
            {
                zoom = ClientSize.Width > 0 ? (float)ClientSize.Width / DocSize.Width : 1f;
                fit = false;
                pan = PointF.Empty;
            }
            else if (zoomPercent > 0)
            {
                zoom = Math.Min(zoomPercent, maxZoom) / 100f;
                fit = false;
            }
            RaiseZoom();
            return (int)Math.Round(ViewScale * 100);
        }

        public int KoAnyVideoDrawZoom(int zoomPercent, int max) { return KoCanvasZoom(zoomPercent, max); }

        public int KoExitAnyScreenDraw()
        {
            if (InvokeRequired) return OnOwnThread(() => KoExitAnyScreenDraw());
            KoResetStatus();
            KoCanvasZoom(-1, -1);
            return 0;
        }

        public int KoCenterCanvas(int flag)
        {
            if (InvokeRequired) return OnOwnThread(() => KoCenterCanvas(flag));
            pan = PointF.Empty;
            Invalidate();
            return 0;
        }

        public int KoMoveCanvas(int dx, int dy)
        {
            if (InvokeRequired) return OnOwnThread(() => KoMoveCanvas(dx, dy));
            pan = new PointF(pan.X + dx, pan.Y + dy);
            Invalidate();
            return 0;
        }

        // ---- painting ----

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintView(e.Graphics);
            base.OnPaint(e);
        }

        /// <summary>The view; as a layer (KoSaveAnyScreenDrawImage) only what is drawn, on transparency.</summary>
        void PaintView(Graphics g, bool layer = false)
        {
            g.Clear(layer ? Color.Transparent : BackColor);
            PointF o = Origin;
            float s = ViewScale;
            GraphicsState st = g.Save();
            g.TranslateTransform(o.X, o.Y);
            g.ScaleTransform(s, s);
            if (image == null && !layer) g.FillRectangle(Brushes.White, new Rectangle(Point.Empty, DocSize));
            DrawOverlay(g, true);
            g.Restore(st);
        }

        Bitmap RenderView(bool layer = false)
        {
            var b = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
            using (Graphics g = Graphics.FromImage(b)) PaintView(g, layer);
            return b;
        }

        /// <summary>The picture (white when blank, transparent as a layer) with everything drawn on it, at picture size.</summary>
        Bitmap RenderDocument(bool layer = false)
        {
            Size d = DocSize;
            var b = new Bitmap(d.Width, d.Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(layer ? Color.Transparent : Color.White);
                DrawOverlay(g, false);
            }
            return b;
        }

        /// <summary>Picture, entities, cross rule and scale bar in picture coordinates; view adds what is being drawn and the selection.</summary>
        void DrawOverlay(Graphics g, bool view)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (image != null) g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
            foreach (Entity e in entities.Where(x => !x.Deleted)) DrawEntity(g, e);
            if (showCross) DrawCross(g);
            if (showScale) DrawScale(g);
            if (!view) return;
            if (drawing != null) DrawEntity(g, drawing);
            if (demarcateLine != null)
            {
                using (var p = new Pen(Color.Lime, 2)) g.DrawLine(p, demarcateLine[0], demarcateLine[1]);
            }
            using (var p = new Pen(Color.DodgerBlue, 1) { DashStyle = DashStyle.Dash })
            {
                foreach (Entity e in selected.Where(x => !x.Deleted)) g.DrawRectangle(p, Rectangle.Round(EntityBounds(e)));
            }
        }

        void DrawEntity(Graphics g, Entity e)
        {
            bool calc = Entity.IsCalc(e.Type) || e.Type == 55;
            int alpha = Val(e, 2, 255);
            Color col = FromRef(calc ? Val(e, 48, Val(e, 1, 0xFF0000)) : Val(e, 1, 0x0000FF), alpha);
            using (var pen = new Pen(col, Math.Max(1, calc ? Val(e, 49, 2) : Val(e, 3, 2))))
            {
                pen.DashStyle = (DashStyle)Math.Max(0, Math.Min(4, calc ? Val(e, 50, 0) : Val(e, 4, 0)));
                PointF a = e.Pts[0], b = e.Pts[e.Pts.Count - 1];
                RectangleF box = Box(a, b);
                float r = Dist(a, b);
                switch (Entity.KindOf(e.Type))
                {
                    case Kind.Text:
                        using (var br = new SolidBrush(FromRef(Val(e, 54, Val(e, 1, 0)), alpha))) g.DrawString(e.Text ?? "", e.Font ?? TextFont, br, a);
                        break;
                    case Kind.Picture:
                        if (e.Pic != null) g.DrawImage(e.Pic, box);
                        break;
                    case Kind.Free:
                        if (e.Pts.Count > 1) g.DrawLines(pen, e.Pts.ToArray());
                        break;
                    case Kind.Rect:
                        g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                        break;
                    case Kind.Ellipse:
                        g.DrawEllipse(pen, box);
                        break;
                    case Kind.Outline:
                        g.DrawLines(pen, Outline(e.Type, box));
                        break;
                    case Kind.Circle:
                        g.DrawEllipse(pen, a.X - r, a.Y - r, 2 * r, 2 * r);
                        g.DrawLine(pen, a, b);
                        break;
                    case Kind.Point:
                    case Kind.Rgb:
                        g.DrawLine(pen, a.X - 6, a.Y, a.X + 6, a.Y);
                        g.DrawLine(pen, a.X, a.Y - 6, a.X, a.Y + 6);
                        break;
                    case Kind.Angle:
                        g.DrawLine(pen, a, b);
                        g.DrawLine(pen, a, new PointF(a.X + Math.Max(20, r), a.Y));
                        break;
                    default:
                        g.DrawLine(pen, a, b);
                        break;
                }
                if (e.CalcIndex > 0 && e.Values.Length > 0)
                {
                    using (Font f = KoImage.MakeFont((fonts.ContainsKey(43) ? fonts[43] : TextFont).Name, Math.Max(6, Val(e, 65, 16)), FontStyle.Regular))
                    using (var br = new SolidBrush(FromRef(Val(e, 52, 0xFF0000), alpha)))
                    {
                        g.DrawString(e.CalcIndex + ". " + string.Join("\n", e.Values), f, br, b.X + 6, b.Y + 6);
                    }
                }
            }
        }

        static int Val(Entity e, int key, int def) { int v; return e.P.TryGetValue(key, out v) ? v : def; }

        void DrawCross(Graphics g)
        {
            Size d = DocSize;
            float cx = d.Width / 2f, cy = d.Height / 2f;
            Cal c = Calibration();
            using (var p = new Pen(FromRef(crossColor, crossAlpha), 1))
            using (var p2 = new Pen(FromRef(crossColor2, crossAlpha), 1))
            using (Font f = crossFont != null ? (Font)crossFont.Clone() : KoImage.MakeFont("Arial", Math.Max(6, crossFontSize), FontStyle.Regular))
            using (var br = new SolidBrush(FromRef(crossColor, crossAlpha)))
            {
                g.DrawLine(p, 0, cy, d.Width, cy);
                g.DrawLine(p, cx, 0, cx, d.Height);
                for (int i = 50; cx + i < d.Width || cy + i < d.Height; i += 50)
                {
                    int t = i % 100 == 0 ? 8 : 4;
                    foreach (int sgn in new[] { -1, 1 })
                    {
                        g.DrawLine(p2, cx + sgn * i, cy - t, cx + sgn * i, cy + t);
                        g.DrawLine(p2, cx - t, cy + sgn * i, cx + t, cy + sgn * i);
                    }
                    if (t == 8) g.DrawString(Length(i, c), f, br, cx + i + 2, cy + 2);
                }
            }
        }

        void DrawScale(Graphics g)
        {
            Size d = DocSize;
            Cal c = Calibration();
            float len;
            if (!floatParam.TryGetValue(59, out len) || len <= 0) len = 1;
            int unit = Math.Max(0, Math.Min(UnitMm.Length - 1, Get(63, 0, c != null ? c.Unit : 0)));
            // pixels for len in 'unit': via the calibration (mm per pixel), else 1 unit = 1 pixel
            double px = c != null && c.Pix > 0 && c.Len > 0 ? len * UnitMm[unit] / (c.Len * UnitMm[Clamp(c.Unit)] / c.Pix) : len;
            float thick = Math.Max(1, Get(62, 0, 4));
            using (var br = new SolidBrush(FromRef(Get(60, 0, 0))))
            using (Font f = KoImage.MakeFont("Arial", 14, FontStyle.Regular))
            {
                float x = 20, y = d.Height - 20 - thick;
                g.FillRectangle(br, x, y, (float)px, thick);
                g.DrawString(len.ToString("0.###", CultureInfo.InvariantCulture) + UnitNames[unit], f, br, x, y - 20);
            }
        }

        // ---- mouse: the plainest form of drawing ----

        /// <summary>
        /// Function mode 0 with an entity type draws it (9/32/75 ask for a text, 11 places the stamp
        /// picture of KoSetStringParam(33), 67 erases, 60/76 or no type select), 1 (no tool) and 6 select and move
        /// (6 pans off the shapes), 2 pans, 5 erases (KoSetEarseType).
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            lastMouse = e.Location;
            lastDoc = ToDoc(e.Location);
            if (e.Button != MouseButtons.Left) return;
            OnLButtonDown?.Invoke(this, new _DKoDrawEvents_OnLButtonDownEvent());
            PointF p = lastDoc;
            if (functionMode == 2)
            {
                panning = true;
            }
            else if (functionMode == 5)
            {
                erasing = true;
                Erase(p);
            }
            else if (functionMode == 0 && AsksForText(entityType))
            {
                ShowTextEdit(p, e.Location);
            }
            else if (functionMode == 0 && entityType == 11)
            {
                string file;
                Bitmap b = stringParam.TryGetValue((33, 0), out file) ? KoImage.Load(file) : null;
                if (b == null) return;
                var s = new Entity { Type = 11, Pic = b };
                s.Pts.Add(new PointF(p.X - b.Width / 2f, p.Y - b.Height / 2f));
                s.Pts.Add(new PointF(p.X + b.Width / 2f, p.Y + b.Height / 2f));
                AddEntities(new List<Entity> { s });
            }
            else if (functionMode == 0 && entityType == 67)
            {
                Entity hit = HitTest(p);
                if (hit != null) Remove(new List<Entity> { hit });
            }
            else if (functionMode == 0 && entityType != 0 && entityType != 60 && entityType != 76)
            {
                drawing = NewEntity(entityType);
                drawing.Pts.Add(p);
                drawing.Pts.Add(p);
            }
            else if (functionMode == (int)enumFunctionMode.MOVESHAPE || functionMode == 0 || functionMode == (int)KoFuncMode.KD_F_NOTHING)
            {
                Entity hit = HitTest(p);
                selected = hit != null ? new List<Entity> { hit } : new List<Entity>();
                moving = hit != null;
                panning = hit == null && functionMode == (int)enumFunctionMode.MOVESHAPE;
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PointF p = ToDoc(e.Location);
            if (panning)
            {
                int dx = e.X - lastMouse.X, dy = e.Y - lastMouse.Y;
                KoMoveCanvas(dx, dy);
                OnCanvasMoving?.Invoke(this, new _DKoDrawEvents_OnCanvasMovingEvent(dx, dy));
            }
            else if (erasing)
            {
                Erase(p);
            }
            else if (moving)
            {
                foreach (Entity s in selected) s.Offset(p.X - lastDoc.X, p.Y - lastDoc.Y);
                modified = true;
                Invalidate();
            }
            else if (drawing != null)
            {
                if (Entity.KindOf(drawing.Type) == Kind.Free) drawing.Pts.Add(p);
                else drawing.Pts[1] = p;
                if (drawing.Type == (int)EntityType.Entity_Demarcate)
                {
                    OnDemarcateChanged?.Invoke(this, new _DKoDrawEvents_OnDemarcateChangedEvent((int)Math.Round(Dist(drawing.Pts[0], p))));
                }
                Invalidate();
            }
            lastMouse = e.Location;
            lastDoc = p;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right)
            {
                Entity hit = HitTest(ToDoc(e.Location));
                OnRButtonUP?.Invoke(this, new _DKoDrawEvents_OnRButtonUPEvent(hit != null ? hit.Id : 0, hit != null ? hit.Type : 0));
                return;
            }
            panning = moving = erasing = false;
            if (drawing == null) return;
            Entity d = drawing;
            drawing = null;
            Kind k = Entity.KindOf(d.Type);
            float len = Dist(d.Pts[0], d.Pts[d.Pts.Count - 1]);
            if (d.Type == (int)EntityType.Entity_Demarcate)
            {
                demarcateLine = new[] { d.Pts[0], d.Pts[1] };
                Invalidate();
                OnCreateDemarcate?.Invoke(this, new _DKoDrawEvents_OnCreateDemarcateEvent((int)Math.Round(len)));
            }
            else if (len >= 2 || k == Kind.Point || k == Kind.Rgb || (k == Kind.Free && d.Pts.Count > 2))
            {
                AddEntities(new List<Entity> { d });
            }
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if ((mouseKeys & 0x30) == 0) return;
            KoCanvasZoom((int)Math.Round(ViewScale * 100 * (e.Delta > 0 ? 1.1 : 1 / 1.1)), -1);
        }

        /// <summary>
        /// Text tool click: asks the program to show its text box (a click on a text edits it).
        /// With no OnShowTextEdit handler the canvas edits in place with its own box.
        /// </summary>
        void ShowTextEdit(PointF p, Point view)
        {
            Entity hit = HitTest(p);
            if (hit != null && hit.Type != 9) hit = null;
            if (OnShowTextEdit == null)
            {
                OwnTextEdit(hit, view);
                return;
            }
            Point screen = PointToScreen(view);
            Point at = hit != null ? ToView(hit.Pts[0]) : view;
            textEditOpen = true;
            OnShowTextEdit?.Invoke(this, new _DKoDrawEvents_OnShowTextEditEvent
            {
                bShow = 1,
                bEdit = hit != null ? 1 : 0,
                x = screen.X,
                y = screen.Y,
                editX = at.X,
                editY = at.Y,
                nEntityId = hit != null ? hit.Id : 0,
                orgText = hit != null ? hit.Text : "",
                textColor = hit != null ? Val(hit, 54, 0) : Get(28, 1, 0),
            });
        }

        /// <summary>
        /// The canvas's own text box: a click commits what is typed (Enter too), a click on a text
        /// edits it, an empty click opens a box there.
        /// </summary>
        void OwnTextEdit(Entity hit, Point view)
        {
            if (textBox != null)
            {
                CommitTextBox();
                return;
            }
            textBox = new TextBox
            {
                Location = hit != null ? ToView(hit.Pts[0]) : view,
                Width = 400,
                Font = hit != null && hit.Font != null ? hit.Font : TextFont,
                Text = hit != null ? hit.Text : "",
                Tag = hit != null ? hit.Id : 0,
            };
            textBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) CommitTextBox(); };
            Controls.Add(textBox);
            textBox.Focus();
        }

        void CommitTextBox()
        {
            TextBox box = textBox;
            if (box == null) return;
            textBox = null;
            if (box.Text != "") KoAddText(box.Text, box.Left, box.Top, (int)box.Tag);
            Controls.Remove(box);
            box.Dispose();
        }

        /// <summary>Leaving the text tool tells the program to close (and commit) its text box.</summary>
        void CloseTextEdit()
        {
            CommitTextBox();
            if (!textEditOpen) return;
            textEditOpen = false;
            OnShowTextEdit?.Invoke(this, new _DKoDrawEvents_OnShowTextEditEvent { bShow = 0, x = lastMouse.X, y = lastMouse.Y, orgText = "" });
        }

        /// <summary>
        /// Eraser (function mode 5): removes the drawings under a round eraser of 4 + 4 × erase
        /// type view pixels radius; with KoSetParam(44) on it also whitens the picture there.
        /// </summary>
        void Erase(PointF p)
        {
            float r = (4 + 4 * eraseType) / ViewScale;
            var hit = new List<Entity>();
            for (Entity e = HitTest(p, r); e != null; e = HitTest(p, r))
            {
                hit.Add(e);
                e.Deleted = true;
            }
            hit.ForEach(e => e.Deleted = false);
            Remove(hit);
            if (Get(44, 0, 0) != 0 && image != null)
            {
                if (rotBase != null) SetPicture((Bitmap)image.Clone());
                using (Graphics g = Graphics.FromImage(image)) g.FillEllipse(Brushes.White, p.X - r, p.Y - r, 2 * r, 2 * r);
                modified = true;
            }
            Invalidate();
        }

        Entity HitTest(PointF p, float tol = 0)
        {
            if (tol <= 0) tol = 5 / ViewScale;
            for (int i = entities.Count - 1; i >= 0; i--)
            {
                Entity e = entities[i];
                if (e.Deleted) continue;
                Kind k = Entity.KindOf(e.Type);
                PointF a = e.Pts[0], b = e.Pts[e.Pts.Count - 1];
                PointF[] line = k == Kind.Outline ? Outline(e.Type, Box(a, b)) : k == Kind.Line || k == Kind.Angle ? new[] { a, b } : null;
                if (line != null)
                {
                    for (int j = 1; j < line.Length; j++) if (SegmentDist(p, line[j - 1], line[j]) <= tol) return e;
                }
                else if (RectangleF.Inflate(EntityBounds(e), tol, tol).Contains(p))
                {
                    return e;
                }
            }
            return null;
        }

        static readonly Graphics measureG = Graphics.FromImage(new Bitmap(1, 1));

        RectangleF EntityBounds(Entity e)
        {
            PointF a = e.Pts[0], b = e.Pts[e.Pts.Count - 1];
            switch (Entity.KindOf(e.Type))
            {
                case Kind.Text:
                    return new RectangleF(a, measureG.MeasureString(e.Text ?? "", e.Font ?? TextFont));
                case Kind.Circle:
                    float r = Dist(a, b);
                    return new RectangleF(a.X - r, a.Y - r, 2 * r, 2 * r);
                case Kind.Point:
                case Kind.Rgb:
                    return new RectangleF(a.X - 6, a.Y - 6, 12, 12);
                case Kind.Free:
                    float x0 = e.Pts.Min(q => q.X), y0 = e.Pts.Min(q => q.Y);
                    return new RectangleF(x0, y0, e.Pts.Max(q => q.X) - x0, e.Pts.Max(q => q.Y) - y0);
                default:
                    return Box(a, b);
            }
        }

        /// <summary>
        /// The outline a drawing tool names (the callers' DocdrawTool/drawTool 16-27) within the
        /// dragged box, as points joined in turn: 7 rectangle, 22 rounded rectangle, 19 diamond,
        /// 8 ellipse, 24 parallelogram, 25 right triangle, 33 trapezoid, 26 star, 28 arc (a quarter
        /// ellipse), 29 sector (that quarter with its radii), 30 callout (a box with a pointer).
        /// </summary>
        static PointF[] Outline(int t, RectangleF box)
        {
            float l = box.Left, tp = box.Top, w = box.Width, h = box.Height, r = Math.Min(w, h) / 5;
            Func<float, float, PointF> at = (x, y) => new PointF(l + x * w, tp + y * h);
            // a quarter of the ellipse about (cx, cy) from 'from' degrees on (clockwise on screen)
            Func<float, float, float, float, int, IEnumerable<PointF>> quarter = (cx, cy, rx, ry, from) => Enumerable.Range(0, 10)
                .Select(i => (from + 10 * i) * Math.PI / 180).Select(d => new PointF(cx + rx * (float)Math.Cos(d), cy + ry * (float)Math.Sin(d)));
            switch (t)
            {
                case 22: return quarter(l + w - r, tp + r, r, r, 270).Concat(quarter(l + w - r, tp + h - r, r, r, 0))
                        .Concat(quarter(l + r, tp + h - r, r, r, 90)).Concat(quarter(l + r, tp + r, r, r, 180)).Concat(new[] { new PointF(l + w - r, tp) }).ToArray();
                case 19: return new[] { at(.5f, 0), at(1, .5f), at(.5f, 1), at(0, .5f), at(.5f, 0) };
                case 8: return new[] { 0, 90, 180, 270 }.SelectMany(d => quarter(l + w / 2, tp + h / 2, w / 2, h / 2, d)).ToArray();
                case 24: return new[] { at(.25f, 0), at(1, 0), at(.75f, 1), at(0, 1), at(.25f, 0) };
                case 25: return new[] { at(0, 0), at(1, 1), at(0, 1), at(0, 0) };
                case 33: return new[] { at(.25f, 0), at(.75f, 0), at(1, 1), at(0, 1), at(.25f, 0) };
                case 26: return Enumerable.Range(0, 11).Select(i => quarter(l + w / 2, tp + h / 2, w * (i % 2 == 0 ? .5f : .19f), h * (i % 2 == 0 ? .5f : .19f), i * 36 - 90).First()).ToArray();
                case 28: return quarter(l, tp + h, w, h, 270).ToArray();
                case 29: return new[] { at(0, 1) }.Concat(quarter(l, tp + h, w, h, 270)).Concat(new[] { at(0, 1) }).ToArray();
                case 30: return new[] { at(0, 0), at(1, 0), at(1, .75f), at(.4f, .75f), at(.2f, 1), at(.25f, .75f), at(0, .75f), at(0, 0) };
                default: return new[] { at(0, 0), at(1, 0), at(1, 1), at(0, 1), at(0, 0) };
            }
        }

        /// <summary>The text tools: 9, 32 (the drawing tools' text button) and 75 ask for a text.</summary>
        static bool AsksForText(int type) { return type == 9 || type == 32 || type == 75; }

        static RectangleF Box(PointF a, PointF b) { return RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)); }

        static float Dist(PointF a, PointF b) { return (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y)); }

        static float SegmentDist(PointF p, PointF a, PointF b)
        {
            float l2 = (b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y);
            if (l2 == 0) return Dist(p, a);
            float t = Math.Max(0, Math.Min(1, ((p.X - a.X) * (b.X - a.X) + (p.Y - a.Y) * (b.Y - a.Y)) / l2));
            return Dist(p, new PointF(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y)));
        }

        // ---- entities and measurement values ----

        enum Kind { Line, Rect, Ellipse, Circle, Angle, Point, Rgb, Free, Text, Picture, Outline }

        sealed class Entity
        {
            public int Id, Type, CalcIndex;
            public List<PointF> Pts = new List<PointF>();
            public string Text;
            public Bitmap Pic;
            public Font Font;
            public Dictionary<int, int> P = new Dictionary<int, int>();
            public bool Deleted;
            public string[] Values = new string[0];

            /// <summary>Measurement types: 48..59 (55 is the calibration line), 83..91 and the dimension tools (enumEntityType, 100..119).</summary>
            public static bool IsCalc(int t) { return (t >= 48 && t <= 59 && t != (int)EntityType.Entity_Demarcate) || (t >= 83 && t <= 91) || (t >= 100 && t <= 119); }

            /// <summary>
            /// Geometry of each type as this stand-in draws and measures it (two points, or a path for
            /// Free). Measurements follow the tool names of the language files (48 circle, 49 line
            /// distance, 51 angle, 54/59/90 points, 83 ellipse ...); 60..82 are the video drawing tools;
            /// Outline types are the drawing tools' shapes (see Outline).
            /// </summary>
            public static Kind KindOf(int t)
            {
                switch (t)
                {
                    case 9: case 75: return Kind.Text;
                    case 11: return Kind.Picture;
                    case 1: case 40: case 61: return Kind.Free;
                    case 14: case 52: case 56: case 77: case 80: case 82: case 86: case 87: case 89: case 106: case 113: return Kind.Rect;
                    case 15: case 16: case 64: case 68: case 83: case 116: return Kind.Ellipse;
                    case 48: case 85: case 105: case 111: case 112: case 114: case 115: case 117: case 119: return Kind.Circle;
                    case 51: case 101: case 103: return Kind.Angle;
                    case 54: case 59: case 66: case 90: case 108: return Kind.Point;
                    case 110: return Kind.Rgb;
                    case 7: case 8: case 19: case 22: case 24: case 25: case 26: case 28: case 29: case 30: case 33: return Kind.Outline;
                    default: return Kind.Line;
                }
            }

            public void Offset(float dx, float dy)
            {
                for (int i = 0; i < Pts.Count; i++) Pts[i] = new PointF(Pts[i].X + dx, Pts[i].Y + dy);
            }

            public Entity Clone()
            {
                var c = (Entity)MemberwiseClone();
                c.Pts = new List<PointF>(Pts);
                c.P = new Dictionary<int, int>(P);
                c.CalcIndex = 0;
                return c;
            }
        }

        static readonly double[] UnitMm = { 1, 10, 25.4, 0.001, 0.0254, 0.0254 };
        static readonly string[] UnitNames = { "mm", "cm", "inch", "μm", "mil", "thou" };

        static int Clamp(int unit) { return Math.Max(0, Math.Min(UnitMm.Length - 1, unit)); }

        /// <summary>A length in picture pixels as text in the calibration's unit (pixels without one).</summary>
        static string Length(double px, Cal c)
        {
            if (c == null || c.Pix <= 0) return px.ToString("F2", CultureInfo.InvariantCulture) + "px";
            return (px * c.Len / c.Pix).ToString("F" + Math.Max(0, Math.Min(8, c.Dec)), CultureInfo.InvariantCulture) + UnitNames[Clamp(c.Unit)];
        }

        static string Area(double px2, Cal c)
        {
            if (c == null || c.Pix <= 0) return px2.ToString("F2", CultureInfo.InvariantCulture) + "px²";
            double k = c.Len / c.Pix;
            return (px2 * k * k).ToString("F" + Math.Max(0, Math.Min(8, c.Dec)), CultureInfo.InvariantCulture) + UnitNames[Clamp(c.Unit)] + "²";
        }

        /// <summary>The value lines of a measurement ("length=12.35mm" ...), from its points and the calibration.</summary>
        string[] Measure(Entity e, Cal c)
        {
            PointF a = e.Pts[0], b = e.Pts[e.Pts.Count - 1];
            double w = Math.Abs(b.X - a.X), h = Math.Abs(b.Y - a.Y), len = Dist(a, b);
            switch (Entity.KindOf(e.Type))
            {
                case Kind.Rect:
                    return new[] { "width=" + Length(w, c), "height=" + Length(h, c), "perimeter=" + Length(2 * (w + h), c), "size=" + Area(w * h, c) };
                case Kind.Circle:
                    return new[] { "radius=" + Length(len, c), "circumference=" + Length(2 * Math.PI * len, c), "size=" + Area(Math.PI * len * len, c) };
                case Kind.Ellipse:
                    double ra = w / 2, rb = h / 2, perim = Math.PI * (3 * (ra + rb) - Math.Sqrt((3 * ra + rb) * (ra + 3 * rb)));
                    return new[] { "l_diameter=" + Length(Math.Max(w, h), c), "s_diameter=" + Length(Math.Min(w, h), c), "perimeter=" + Length(perim, c), "size=" + Area(Math.PI * ra * rb, c) };
                case Kind.Angle:
                    double deg = Math.Atan2(a.Y - b.Y, b.X - a.X) * 180 / Math.PI;
                    return new[] { "angle=" + (deg < 0 ? deg + 360 : deg).ToString("F2", CultureInfo.InvariantCulture) + "°" };
                case Kind.Point:
                    return new[] { "x=" + Length(a.X, c), "y=" + Length(a.Y, c) };
                case Kind.Rgb:
                    Color px = image != null && a.X >= 0 && a.Y >= 0 && a.X < image.Width && a.Y < image.Height ? image.GetPixel((int)a.X, (int)a.Y) : Color.White;
                    return new[] { "R=" + px.R, "G=" + px.G, "B=" + px.B };
                default:
                    return new[] { "length=" + Length(len, c) };
            }
        }

        // ---- calibration store: the text KoGetDemarcate returns, kept in Kolong.txt next to the program ----

        sealed class Cal
        {
            public int Id, Pix, Dec, Unit, W, H;
            public double Len;
            public string Name = "", Text = "";
        }

        static string CalFile { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Kolong.txt"); } }

        static string Num(double v) { return v.ToString("0.######", CultureInfo.InvariantCulture); }

        static string Clean(string s) { return s.Replace(',', ' ').Replace('\n', ' ').Replace('\r', ' '); }

        /// <summary>The current calibration, or null.</summary>
        static Cal Calibration()
        {
            int current;
            return LoadCals(out current).FirstOrDefault(c => c.Id == current);
        }

        static List<Cal> LoadCals(out int current)
        {
            current = 0;
            var list = new List<Cal>();
            if (!File.Exists(CalFile)) return list;
            string[] lines = File.ReadAllText(CalFile).Split('\n');
            int.TryParse(lines[0].Split(',')[0], out current);
            foreach (string line in lines.Skip(1))
            {
                string[] f = line.Split(',');
                if (f.Length < 9) continue;
                var c = new Cal { Name = f[5], Text = f[8] };
                int.TryParse(f[0], out c.Id); int.TryParse(f[1], out c.Pix); int.TryParse(f[3], out c.Dec);
                int.TryParse(f[4], out c.Unit); int.TryParse(f[6], out c.W); int.TryParse(f[7], out c.H);
                double.TryParse(f[2], NumberStyles.Float, CultureInfo.InvariantCulture, out c.Len);
                list.Add(c);
            }
            return list;
        }

        static string FormatCals(int current, List<Cal> list)
        {
            Cal cur = list.FirstOrDefault(c => c.Id == current);
            string text = current + "," + Num(cur != null && cur.Len > 0 ? cur.Pix / cur.Len : 0) + "\n";
            foreach (Cal c in list)
            {
                text += c.Id + "," + c.Pix + "," + Num(c.Len) + "," + c.Dec + "," + c.Unit + "," + Clean(c.Name) + "," + c.W + "," + c.H + "," + Clean(c.Text) + "\n";
            }
            return text;
        }

        static void SaveCals(int current, List<Cal> list)
        {
            File.WriteAllText(CalFile, FormatCals(current, list));
        }
    }
}
