// Stand-in for AxKoDrawLib.AxKoDraw, the maker's ActiveX drawing and measuring canvas, which can't
// be had (no COM here). A plain Control: it holds the picture, the entities drawn or added on it
// (texts, pictures, shapes, measurements), the parameters set on it and the calibrations, and
// implements only the Ko* members the program calls. This file: document, parameters, calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using KoDrawLib;
using ZentatoType;

namespace AxKoDrawLib
{
    public partial class AxKoDraw : Control
    {
        Bitmap image;                    // the picture (null: blank canvas)
        Bitmap rotBase;                  // the picture before KoCanvasRotate
        double rotation;
        Size canvas;                     // canvas size without a picture (KoSetCanvasSize)
        Size baseSize;                   // unrotated canvas size
        string docPath = "";
        bool modified;
        readonly List<Entity> entities = new List<Entity>();
        List<Entity> selected = new List<Entity>();
        readonly Stack<Step> undo = new Stack<Step>();
        readonly Stack<Step> redo = new Stack<Step>();
        static List<Entity> clipboard = new List<Entity>();
        int nextId, calcCount;

        readonly Dictionary<(int, int), int> param = new Dictionary<(int, int), int>();
        readonly Dictionary<int, float> floatParam = new Dictionary<int, float>();
        readonly Dictionary<(int, int), string> stringParam = new Dictionary<(int, int), string>();
        readonly Dictionary<int, Font> fonts = new Dictionary<int, Font>();
        readonly Dictionary<int, EDrawArgument> arguments = new Dictionary<int, EDrawArgument>();
        int workingMode, functionMode = 1, entityType, mouseState, mouseKeys, eraseType, scaleType, koId, tool, maxZoom = 800;
        bool showCross, showScale, showCalcTool, showMenuIcon = true, recvCompasses, rotateCameraOnly;
        int crossAlpha = 255, crossColor = 0x0000FF, crossColor2 = 0x0000FF, crossFontSize = 12;
        Font crossFont;
        string languageFile = "";
        Rectangle boundsBeforeFull;
        bool fullScreen;

        const int ParamCrossVisible = 80;    // KoGetParam id that reports KoShowCrossRule
        const int ParamCanvasRect = 46;      // KoGetParam id that writes the shown picture rectangle (RECT) to an address
        const int ParamSinglePage = 72;

        public event _DKoDrawEvents_OnAddCalcEntityEventHandler OnAddCalcEntity;
        public event _DKoDrawEvents_OnCalcEntityChangedEventHandler OnCalcEntityChanged;
        public event _DKoDrawEvents_OnCalcResultEventHandler OnCalcResult;
        public event _DKoDrawEvents_OnCanvasMovingEventHandler OnCanvasMoving;
        public event _DKoDrawEvents_OnCreateDemarcateEventHandler OnCreateDemarcate;
        public event _DKoDrawEvents_OnDemarcateChangedEventHandler OnDemarcateChanged;
        public event _DKoDrawEvents_OnRButtonUPEventHandler OnRButtonUP;
        public event _DKoDrawEvents_OnShowTextEditEventHandler OnShowTextEdit;
        public event _DKoDrawEvents_OnZoomChangedEventHandler OnZoomChanged;
        public event _DKoDrawEvents_OnBeginCaptureEventHandler OnBeginCapture;
        public event _DKoDrawEvents_OnFinishedCaptureEventHandler OnFinishedCapture;
        public event _DKoDrawEvents_OnLButtonDownEventHandler OnLButtonDown;

        public AxKoDraw()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Gray;
        }

        Size DocSize
        {
            get
            {
                if (image != null) return image.Size;
                if (!canvas.IsEmpty) return canvas;
                return ClientSize.Width > 0 && ClientSize.Height > 0 ? ClientSize : new Size(640, 480);
            }
        }

        int Get(int id, int sub, int def)
        {
            int v;
            return param.TryGetValue((id, sub), out v) ? v : def;
        }

        /// <summary>
        /// The control lives in its window's apartment: a public call from another thread runs on
        /// the window's thread, the caller waiting, as Windows hands such calls over.
        /// </summary>
        T OnOwnThread<T>(Func<T> call) { return (T)Invoke(call); }

        static int Ref(Color c) { return c.R | (c.G << 8) | (c.B << 16); }
        static Color FromRef(int c, int alpha = 255) { return Color.FromArgb(Math.Max(0, Math.Min(255, alpha)), c & 255, (c >> 8) & 255, (c >> 16) & 255); }

        Font TextFont { get { Font f; return fonts.TryGetValue(6, out f) ? f : (fonts[6] = KoImage.MakeFont("Arial", 24, FontStyle.Regular)); } }

        Entity Find(int id) { return entities.FirstOrDefault(e => e.Id == id && !e.Deleted); }

        void SetPicture(Bitmap b)
        {
            if (image != null && image != rotBase && image != b) image.Dispose();
            if (rotBase != null && rotBase != b) rotBase.Dispose();
            rotBase = null;
            rotation = 0;
            image = b;
            modified = true;
            Invalidate();
        }

        void ClearDocument()
        {
            entities.Clear();
            selected.Clear();
            undo.Clear();
            redo.Clear();
            calcCount = 0;
            drawing = null;
            demarcateLine = null;
        }

        // ---- document ----

        public int KoInit()
        {
            if (InvokeRequired) return OnOwnThread(() => KoInit());
            ClearDocument();
            fit = true;
            pan = PointF.Empty;
            Invalidate();
            return 0;
        }

        /// <summary>Opens a picture (or a PDF written by this canvas); "" gives a blank canvas. zoom: percent, -1 fits the window.</summary>
        public int KoNewDocument(string path, int zoom)
        {
            if (InvokeRequired) return OnOwnThread(() => KoNewDocument(path, zoom));
            Bitmap b = null;
            if (!string.IsNullOrEmpty(path))
            {
                b = KoImage.Load(path);
                if (b == null) return -1;
            }
            ClearDocument();
            SetPicture(b);
            docPath = b == null ? "" : path;
            modified = false;
            pan = PointF.Empty;
            fit = zoom <= 0;
            if (zoom > 0) this.zoom = zoom / 100f;
            RaiseZoom();
            return 0;
        }

        /// <summary>Writes the picture with everything drawn on it, by extension (jpg/bmp/png/tif/gif, pdf); quality 0 = default.</summary>
        public int KoSaveFile(string path, int quality)
        {
            if (InvokeRequired) return OnOwnThread(() => KoSaveFile(path, quality));
            if (string.IsNullOrEmpty(path)) return -1;
            using (Bitmap b = RenderDocument())
            {
                if (Get((int)KoDrawOptionID.kdoUseTempFileOnSave, 0, 0) != 0)
                {
                    string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(path));
                    KoImage.Save(b, tmp, quality);
                    File.Copy(tmp, path, true);
                    File.Delete(tmp);
                }
                else
                {
                    KoImage.Save(b, path, quality);
                }
            }
            modified = false;
            return 0;
        }

        /// <summary>1 if anything changed since the last load or save.</summary>
        public int KoCheckModify() { if (InvokeRequired) return OnOwnThread(() => KoCheckModify()); return modified ? 1 : 0; }

        /// <summary>
        /// Saves what is drawn on the control as it shows it (view with zoom and overlays) as a layer,
        /// transparent where nothing is drawn, for the caller to lay over the video (a .png keeps it).
        /// </summary>
        public int KoSaveAnyScreenDrawImage(string path, int flag)
        {
            if (InvokeRequired) return OnOwnThread(() => KoSaveAnyScreenDrawImage(path, flag));
            using (Bitmap b = ClientSize.Width > 0 && ClientSize.Height > 0 ? RenderView(true) : RenderDocument(true))
            {
                if (Path.GetExtension(path).ToLowerInvariant() == ".png") b.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                else KoImage.Save(b, path, 0);
            }
            return 0;
        }

        /// <summary>Writes the pictures of files ("a;b;c") as a PDF with one page each, margin points around.</summary>
        public int KoMergeImageEx(string files, string output, int mode, int margin)
        {
            if (InvokeRequired) return OnOwnThread(() => KoMergeImageEx(files, output, mode, margin));
            var pages = (files ?? "").Split(';').Where(f => f.Trim() != "").Select(f => KoImage.Load(f.Trim())).Where(b => b != null).ToList();
            if (pages.Count == 0 || Path.GetExtension(output).ToLowerInvariant() != ".pdf") return -1;
            File.WriteAllBytes(output, KoImage.Pdf(pages, Math.Max(0, margin), 0));
            pages.ForEach(p => p.Dispose());
            return 0;
        }

        /// <summary>
        /// Draws this canvas's entities onto the picture (first file, else second) scaled from the
        /// canvas to its size, the canvas covering the width left after cutting cut pixels on each
        /// side, and writes output.
        /// </summary>
        public int KoMergeCalcImage(string snapFile, string sourceFile, string output, int mode, object cut)
        {
            if (InvokeRequired) return OnOwnThread(() => KoMergeCalcImage(snapFile, sourceFile, output, mode, cut));
            Bitmap b = KoImage.Load(snapFile) ?? KoImage.Load(sourceFile);
            if (b == null) return -1;
            int c = Convert.ToInt32(cut);
            Size d = DocSize;
            using (b)
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.TranslateTransform(c, 0);
                    g.ScaleTransform((b.Width - 2f * c) / d.Width, (float)b.Height / d.Height);
                    DrawOverlay(g, false);
                }
                KoImage.Save(b, output, 0);
            }
            return 0;
        }

        // ---- picture changes ----

        /// <summary>Crops to a rectangle given in view pixels relative to the shown picture (see KoGetParam 46).</summary>
        public int KoCrop(int x, int y, int w, int h)
        {
            if (InvokeRequired) return OnOwnThread(() => KoCrop(x, y, w, h));
            Rectangle r = ViewToDocRect(x, y, w, h);
            if (r.Width < 1 || r.Height < 1) return -1;
            using (Bitmap whole = image == null ? RenderDocument() : null)
            {
                Bitmap src = image ?? whole;
                SetPicture(src.Clone(r, System.Drawing.Imaging.PixelFormat.Format32bppArgb));
            }
            foreach (Entity e in entities) e.Offset(-r.X, -r.Y);
            canvas = r.Size;
            fit = true;
            return 0;
        }

        /// <summary>Writes the same cut-out (picture with drawings) to path without changing the canvas.</summary>
        public int KoCrop2(int x, int y, int w, int h, string path)
        {
            if (InvokeRequired) return OnOwnThread(() => KoCrop2(x, y, w, h, path));
            Rectangle r = ViewToDocRect(x, y, w, h);
            if (r.Width < 1 || r.Height < 1) return -1;
            using (Bitmap whole = RenderDocument())
            using (Bitmap part = whole.Clone(r, whole.PixelFormat))
            {
                KoImage.Save(part, path, 0);
            }
            return 0;
        }

        Rectangle ViewToDocRect(int x, int y, int w, int h)
        {
            float s = ViewScale;
            var r = Rectangle.Round(new RectangleF(x / s, y / s, w / s, h / s));
            r.Intersect(new Rectangle(Point.Empty, DocSize));
            return r;
        }

        /// <summary>Turns the canvas to an absolute angle (degrees, clockwise) from its unturned state.</summary>
        public int KoCanvasRotate(double angle)
        {
            if (InvokeRequired) return OnOwnThread(() => KoCanvasRotate(angle));
            if (image != null)
            {
                if (rotBase == null) rotBase = image;
                Bitmap turned = KoImage.Rotate(rotBase, angle);
                if (image != rotBase) image.Dispose();
                image = turned;
                modified = true;
            }
            rotation = angle;
            Invalidate();
            return 0;
        }

        /// <summary>"width,height" of the unturned canvas turned by angle.</summary>
        public string KoGetRotateSize(double angle)
        {
            if (InvokeRequired) return OnOwnThread(() => KoGetRotateSize(angle));
            Size b = image != null ? (rotBase ?? image).Size : (baseSize.IsEmpty ? DocSize : baseSize);
            Size s = KoImage.RotatedSize(b, angle);
            return s.Width + "," + s.Height;
        }

        /// <summary>Sets the canvas size; a picture is put centred on a white canvas of that size.</summary>
        public int KoSetCanvasSize(int w, int h)
        {
            if (InvokeRequired) return OnOwnThread(() => KoSetCanvasSize(w, h));
            if (w <= 0 || h <= 0) return -1;
            if (rotation == 0) baseSize = new Size(w, h);
            canvas = new Size(w, h);
            if (image != null && image.Size != canvas)
            {
                var b = new Bitmap(w, h);
                int dx = (w - image.Width) / 2, dy = (h - image.Height) / 2;
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.White);
                    g.DrawImage(image, new Rectangle(dx, dy, image.Width, image.Height));
                }
                SetPicture(b);
                foreach (Entity e in entities) e.Offset(dx, dy);
            }
            Invalidate();
            return 0;
        }

        /// <summary>0 mirrors left-right, 1 upside down; the drawings follow.</summary>
        public int KoFlip(int direction)
        {
            if (InvokeRequired) return OnOwnThread(() => KoFlip(direction));
            Size d = DocSize;
            if (image != null)
            {
                var b = (Bitmap)image.Clone();
                b.RotateFlip(direction == 0 ? RotateFlipType.RotateNoneFlipX : RotateFlipType.RotateNoneFlipY);
                SetPicture(b);
            }
            foreach (Entity e in entities)
            {
                for (int i = 0; i < e.Pts.Count; i++)
                {
                    e.Pts[i] = direction == 0 ? new PointF(d.Width - e.Pts[i].X, e.Pts[i].Y) : new PointF(e.Pts[i].X, d.Height - e.Pts[i].Y);
                }
            }
            modified = true;
            Invalidate();
            return 0;
        }

        /// <summary>Adds a picture file as an entity in the middle (w/h 0: its own size, kept inside the canvas).</summary>
        public int KoInsertImage(string path, int w, int h, int flags)
        {
            if (InvokeRequired) return OnOwnThread(() => KoInsertImage(path, w, h, flags));
            Bitmap b = KoImage.Load(path);
            if (b == null) return -1;
            Size d = DocSize;
            SizeF s = w > 0 && h > 0 ? new SizeF(w, h) : new SizeF(b.Width, b.Height);
            float k = Math.Min(1f, Math.Min(d.Width / s.Width, d.Height / s.Height));
            s = new SizeF(s.Width * k, s.Height * k);
            var e = new Entity { Type = 11, Pic = b };
            e.Pts.Add(new PointF((d.Width - s.Width) / 2, (d.Height - s.Height) / 2));
            e.Pts.Add(new PointF((d.Width + s.Width) / 2, (d.Height + s.Height) / 2));
            return AddEntities(new List<Entity> { e });
        }

        /// <summary>Adds a text at view position x,y, or replaces the text of entity entityId. Returns the entity id.</summary>
        public int KoAddText(string text, int x, int y, int entityId)
        {
            if (InvokeRequired) return OnOwnThread(() => KoAddText(text, x, y, entityId));
            PointF p = ToDoc(new Point(x, y));
            Entity e = entityId != 0 ? Find(entityId) : null;
            if (e != null && e.Type == 9)
            {
                e.Text = text;
                e.Pts[0] = p;
                modified = true;
                Invalidate();
                return e.Id;
            }
            e = NewEntity(9);
            e.Text = text;
            e.Pts.Add(p);
            return AddEntities(new List<Entity> { e });
        }

        /// <summary>Effects by id (see KoImage.Effect); EM_COLOR_CURVES_VALUE reads/fills the Effect_ColorCurvesArgInfo at argA and raises OnCalcResult.</summary>
        public int KoApplyEffect(int effect, int argA, int argB, int applyType)
        {
            if (InvokeRequired) return OnOwnThread(() => KoApplyEffect(effect, argA, argB, applyType));
            if (effect == (int)EMEffect.EM_COLOR_CURVES_VALUE)
            {
                if (argA == 0) return -1;
                var args = new Effect_ColorCurvesArgInfo();
                IntPtr at = KoImage.Address(argA, Marshal.SizeOf(args));
                Marshal.PtrToStructure(at, args);
                if (image != null && rotBase != null) SetPicture((Bitmap)image.Clone());
                args.nCalcValue = KoImage.Levels(image, args);
                Marshal.StructureToPtr(args, at, false);
                if (image != null) modified = true;
                Invalidate();
                OnCalcResult?.Invoke(this, new _DKoDrawEvents_OnCalcResultEvent(effect, args.nCalcValue));
                return 0;
            }
            if (image == null) return -1;
            var b = (Bitmap)image.Clone();
            if (!KoImage.Effect(b, effect, argA))
            {
                b.Dispose();
                return -1;
            }
            SetPicture(b);
            return 0;
        }

        public int KoApplyEffect(EMEffect effect, int argA, int argB, int applyType)
        {
            return KoApplyEffect((int)effect, argA, argB, applyType);
        }

        // ---- parameters kept and read back ----

        static bool IsFontParam(int id, int sub) { return (id == 6 || id == 43 || id == 54 || id == 66) && sub != id; }

        /// <summary>Keeps value under (id, sub); for the font ids 6/43/54/66 value is the address of a LOGFONT.</summary>
        public int KoSetParam(int id, int sub, int value)
        {
            if (InvokeRequired) return OnOwnThread(() => KoSetParam(id, sub, value));
            param[(id, sub)] = value;
            if (IsFontParam(id, sub) && value != 0) fonts[id] = KoImage.ReadFont(value);
            Invalidate();
            return 0;
        }

        /// <summary>What KoSetParam kept; id 46 writes the shown picture rectangle (left, top, right, bottom) to the address sub.</summary>
        public int KoGetParam(int id, int sub)
        {
            if (InvokeRequired) return OnOwnThread(() => KoGetParam(id, sub));
            if (id == ParamCanvasRect && sub != 0)
            {
                RectangleF r = DocToViewRect();
                Marshal.Copy(new[] { (int)r.Left, (int)r.Top, (int)r.Right, (int)r.Bottom }, 0, KoImage.Address(sub, 16), 4);
                return 0;
            }
            if (id == ParamCrossVisible) return showCross ? 1 : 0;
            return Get(id, sub, 0);
        }

        public int KoSetFloatParam(int id, float value) { if (InvokeRequired) return OnOwnThread(() => KoSetFloatParam(id, value)); floatParam[id] = value; Invalidate(); return 0; }

        public int KoSetStringParam(int id, int sub, string value) { if (InvokeRequired) return OnOwnThread(() => KoSetStringParam(id, sub, value)); stringParam[(id, sub)] = value; return 0; }

        /// <summary>Argument 3 with role 1 sets the text colour from textColor (a COLORREF, 0x00BBGGRR).</summary>
        public int KoSetArgument(int which, ref EDrawArgument arg)
        {
            EDrawArgument a = arg;
            if (InvokeRequired) return OnOwnThread(() => KoSetArgument(which, ref a));
            arguments[which] = arg;
            if (which == 3 && arg.role == 1) param[(28, 1)] = arg.textColor;
            return 0;
        }

        /// <summary>Writes font 'which' (6: text font) as a LOGFONT to address.</summary>
        public int KoGetFont(int which, int address)
        {
            if (InvokeRequired) return OnOwnThread(() => KoGetFont(which, address));
            Font f;
            KoImage.WriteFont(address, fonts.TryGetValue(which, out f) ? f : TextFont);
            return 0;
        }

        /// <summary>Entity style: 1 colour, 2 opacity, 3 width, 4 line type, 6 LOGFONT address, 48.. measurement style.</summary>
        public int KoSetEntityParam(int id, int which, int value, int reserved)
        {
            if (InvokeRequired) return OnOwnThread(() => KoSetEntityParam(id, which, value, reserved));
            Entity e = Find(id);
            if (e == null) return -1;
            SetEntityParam(e, which, value);
            return 0;
        }

        public int KoGetEntityParam(int id, int which, int address)
        {
            if (InvokeRequired) return OnOwnThread(() => KoGetEntityParam(id, which, address));
            Entity e = Find(id);
            if (e == null) return -1;
            if (which == 6)
            {
                KoImage.WriteFont(address, e.Font ?? TextFont);
                return 0;
            }
            int v;
            return e.P.TryGetValue(which, out v) ? v : 0;
        }

        public int KoSetCalcEntityParam(int id, int which, int value) { return KoSetEntityParam(id, which, value, 0); }

        public int KoGetCalcEntityParam(int id, int which) { return KoGetEntityParam(id, which, 0); }

        public int KoSetSelectedEntityParam(int which, int value, int reserved)
        {
            if (InvokeRequired) return OnOwnThread(() => KoSetSelectedEntityParam(which, value, reserved));
            foreach (Entity e in selected) SetEntityParam(e, which, value);
            return selected.Count;
        }

        void SetEntityParam(Entity e, int which, int value)
        {
            if (which == 6) e.Font = KoImage.ReadFont(value);
            else e.P[which] = value;
            modified = true;
            Invalidate();
        }

        public int KoSetWorkingMode(int mode) { if (InvokeRequired) return OnOwnThread(() => KoSetWorkingMode(mode)); workingMode = mode; return 0; }

        public int KoGetWorkingMode() { if (InvokeRequired) return OnOwnThread(() => KoGetWorkingMode()); return workingMode; }

        public int KoSetFunctionMode(int mode)
        {
            if (InvokeRequired) return OnOwnThread(() => KoSetFunctionMode(mode));
            if (mode != functionMode) CloseTextEdit();
            functionMode = mode;
            return 0;
        }

        public int KoSetEntityType(int type)
        {
            if (InvokeRequired) return OnOwnThread(() => KoSetEntityType(type));
            if (!AsksForText(type)) CloseTextEdit();
            entityType = type;
            return 0;
        }

        /// <summary>Tools 9..12 capture the screen into the canvas (OnBeginCapture/OnFinishedCapture); others are kept.</summary>
        public int KoUseTool(int t)
        {
            if (InvokeRequired) return OnOwnThread(() => KoUseTool(t));
            tool = t;
            if (t < 9 || t > 12) return 0;
            OnBeginCapture?.Invoke(this, new _DKoDrawEvents_OnBeginCaptureEvent());
            Bitmap shot;
            try
            {
                Rectangle s = Screen.PrimaryScreen.Bounds;
                shot = new Bitmap(s.Width, s.Height);
                using (Graphics g = Graphics.FromImage(shot)) g.CopyFromScreen(s.Location, Point.Empty, s.Size);
            }
            catch (Exception)
            {
                shot = RenderView();
            }
            ClearDocument();
            SetPicture(KoImage.Copy(shot));
            shot.Dispose();
            docPath = "";
            fit = true;
            OnFinishedCapture?.Invoke(this, new _DKoDrawEvents_OnFinishedCaptureEvent());
            return 0;
        }

        public int KoShowCalcTool(int show) { if (InvokeRequired) return OnOwnThread(() => KoShowCalcTool(show)); showCalcTool = show != 0; return 0; }

        public int KoSetMouseState(int state) { if (InvokeRequired) return OnOwnThread(() => KoSetMouseState(state)); mouseState = state; return 0; }

        public int KoCloseAllTools()
        {
            if (InvokeRequired) return OnOwnThread(() => KoCloseAllTools());
            CloseTextEdit();
            entityType = 0;
            functionMode = (int)KoFuncMode.KD_F_NOTHING;
            showCalcTool = false;
            drawing = null;
            return 0;
        }

        public int KoResetStatus()
        {
            if (InvokeRequired) return OnOwnThread(() => KoResetStatus());
            CloseTextEdit();
            drawing = null;
            demarcateLine = null;
            selected.Clear();
            panning = moving = false;
            Invalidate();
            return 0;
        }

        public int KoSetCrossRuleParam(int transparency, int color, int color2, int fontSize)
        {
            if (InvokeRequired) return OnOwnThread(() => KoSetCrossRuleParam(transparency, color, color2, fontSize));
            crossAlpha = transparency; crossColor = color; crossColor2 = color2; crossFontSize = fontSize;
            Invalidate();
            return 0;
        }

        public int KoSetCrossRuleFont(int address) { if (InvokeRequired) return OnOwnThread(() => KoSetCrossRuleFont(address)); crossFont = KoImage.ReadFont(address); Invalidate(); return 0; }

        public int KoShowCrossRule(int show) { if (InvokeRequired) return OnOwnThread(() => KoShowCrossRule(show)); showCross = show != 0; param[(ParamCrossVisible, 0)] = show; Invalidate(); return 0; }

        /// <summary>ViewScale bar: length KoSetFloatParam(59), unit KoSetParam(63) (mm, cm, inch, μm, mil, thou), thickness 62, colour 60.</summary>
        public int KoShowScale(int show) { if (InvokeRequired) return OnOwnThread(() => KoShowScale(show)); showScale = show != 0; Invalidate(); return 0; }

        public int KoSetEarseType(int type) { if (InvokeRequired) return OnOwnThread(() => KoSetEarseType(type)); eraseType = type; return 0; }
        public int KoSetId(int id) { if (InvokeRequired) return OnOwnThread(() => KoSetId(id)); koId = id; return 0; }
        public int KoSetLanguageFile(string path) { if (InvokeRequired) return OnOwnThread(() => KoSetLanguageFile(path)); languageFile = path ?? ""; return 0; }
        public int KoShowMenuIcon(int show) { if (InvokeRequired) return OnOwnThread(() => KoShowMenuIcon(show)); showMenuIcon = show != 0; return 0; }
        public int KoEnableMouseKey(int flags) { if (InvokeRequired) return OnOwnThread(() => KoEnableMouseKey(flags)); mouseKeys = flags; return 0; }
        public int KoSetMaxZoom(int zoom) { if (InvokeRequired) return OnOwnThread(() => KoSetMaxZoom(zoom)); maxZoom = zoom; return 0; }
        public int KoAllowRecvCompasses(int allow) { if (InvokeRequired) return OnOwnThread(() => KoAllowRecvCompasses(allow)); recvCompasses = allow != 0; return 0; }
        public int KoSetRotateCameraOnly(int only) { if (InvokeRequired) return OnOwnThread(() => KoSetRotateCameraOnly(only)); rotateCameraOnly = only != 0; return 0; }
        public int KoSetScaleType(int type) { if (InvokeRequired) return OnOwnThread(() => KoSetScaleType(type)); scaleType = type; return 0; }

        public int KoGetViewHWnd() { if (InvokeRequired) return OnOwnThread(() => KoGetViewHWnd()); return unchecked((int)Handle.ToInt64()); }

        /// <summary>Fills the parent with the canvas (1) or puts it back (0).</summary>
        public int KoSetFullScreen(int on)
        {
            if (InvokeRequired) return OnOwnThread(() => KoSetFullScreen(on));
            if (on != 0 && !fullScreen && Parent != null)
            {
                boundsBeforeFull = Bounds;
                Bounds = Parent.ClientRectangle;
                BringToFront();
                fullScreen = true;
            }
            else if (on == 0 && fullScreen)
            {
                Bounds = boundsBeforeFull;
                fullScreen = false;
            }
            return 0;
        }

        // ---- entities: undo/redo, copy/paste, layers ----

        /// <summary>
        /// 0 undo, 1 redo, 2 delete selected, 3 delete all, 4 copy, 5 cut, 6 paste, 7 select all,
        /// 8 save to the opened file, 9 reopen it, 10 single-page mode, 16/17 layer up/down,
        /// 20 clear everything (measurement numbering restarts), 21 redo all.
        /// </summary>
        public int KoEntityOperate(int op, int arg)
        {
            if (InvokeRequired) return OnOwnThread(() => KoEntityOperate(op, arg));
            List<Entity> live = entities.Where(e => !e.Deleted).ToList();
            switch (op)
            {
                case _Ko_ENTITY_OPERATE.ENTITY_OP_UNDO: Undo(); break;
                case _Ko_ENTITY_OPERATE.ENTITY_OP_REDO: Redo(); break;
                case 2: Remove(selected.ToList()); break;
                case 3: Remove(live); break;
                case 4: clipboard = selected.Select(e => e.Clone()).ToList(); break;
                case 5: clipboard = selected.Select(e => e.Clone()).ToList(); Remove(selected.ToList()); break;
                case 6:
                    var copies = clipboard.Select(e => e.Clone()).ToList();
                    copies.ForEach(e => e.Offset(10, 10));
                    AddEntities(copies);
                    selected = copies;
                    break;
                case 7: selected = live; break;
                case _Ko_ENTITY_OPERATE.ENTITY_OP_SAVE: return docPath != "" ? KoSaveFile(docPath, 0) : -1;
                case _Ko_ENTITY_OPERATE.ENTITY_OP_PLEASE_OPEN: return docPath != "" ? KoNewDocument(docPath, -1) : -1;
                case _Ko_ENTITY_OPERATE.ENTITY_OP_CLOSE_MANY_PAGE: param[(ParamSinglePage, 0)] = 1; break;
                case 16:
                case 17:
                    foreach (Entity e in selected)
                    {
                        int i = entities.IndexOf(e), j = op == 16 ? i + 1 : i - 1;
                        if (i < 0 || j < 0 || j >= entities.Count) continue;
                        entities[i] = entities[j];
                        entities[j] = e;
                        modified = true;
                    }
                    break;
                case _Ko_ENTITY_OPERATE.ENTITY_OP_CLEARALL:
                    if (entities.Count > 0) modified = true;
                    ClearDocument();
                    break;
                case (int)EntityOperateConstant.KO_REDO_ALLOBJECT:
                    while (redo.Count > 0) Redo();
                    break;
                default: return -1;
            }
            Invalidate();
            return 0;
        }

        sealed class Step
        {
            public bool Added;
            public List<Entity> Items;
        }

        int AddEntities(List<Entity> list)
        {
            foreach (Entity e in list)
            {
                e.Id = ++nextId;
                e.Deleted = false;
                if (Entity.IsCalc(e.Type))
                {
                    e.CalcIndex = ++calcCount;
                    e.Values = Measure(e, Calibration());
                }
                entities.Add(e);
            }
            undo.Push(new Step { Added = true, Items = list });
            redo.Clear();
            modified = true;
            Invalidate();
            foreach (Entity e in list.Where(x => x.CalcIndex > 0))
            {
                OnAddCalcEntity?.Invoke(this, new _DKoDrawEvents_OnAddCalcEntityEvent(Block(e)));
            }
            return list.Count > 0 ? list[list.Count - 1].Id : 0;
        }

        void Remove(List<Entity> list)
        {
            if (list.Count == 0) return;
            SetHidden(list, true);
            undo.Push(new Step { Added = false, Items = list });
            redo.Clear();
            selected.RemoveAll(list.Contains);
        }

        /// <summary>Hides or shows entities; measurements report 3 (removed) in order or 4 (back) in reverse order.</summary>
        void SetHidden(List<Entity> list, bool hide)
        {
            modified = true;
            IEnumerable<Entity> order = hide ? list : Enumerable.Reverse(list);
            foreach (Entity e in order)
            {
                e.Deleted = hide;
                if (e.CalcIndex > 0) OnCalcEntityChanged?.Invoke(this, new _DKoDrawEvents_OnCalcEntityChangedEvent(e.CalcIndex, hide ? 3 : 4));
            }
            Invalidate();
        }

        void Undo()
        {
            if (undo.Count == 0) return;
            Step s = undo.Pop();
            SetHidden(s.Items, s.Added);
            redo.Push(s);
        }

        void Redo()
        {
            if (redo.Count == 0) return;
            Step s = redo.Pop();
            SetHidden(s.Items, !s.Added);
            undo.Push(s);
        }

        /// <summary>New entity with the current style parameters.</summary>
        Entity NewEntity(int type)
        {
            var e = new Entity { Type = type };
            e.P[1] = type == 9 ? Get(28, 1, Get(0, 0, 0)) : Get(0, 0, Ref(Color.Red));
            e.P[2] = Get(2, 2, 255);
            e.P[3] = Get(3, 3, Get(3, 0, 2));
            e.P[4] = Get(4, 4, Get(4, 0, 0));
            if (type == 9)
            {
                e.P[54] = e.P[1];
                e.Font = (Font)TextFont.Clone();
            }
            if (Entity.IsCalc(type))
            {
                e.P[48] = Get(48, 0, Ref(Color.Blue));
                e.P[49] = Get(49, 0, 2);
                e.P[50] = Get(50, 50, 0);
                e.P[51] = Get(51, 51, 255);
                e.P[52] = Get(52, 0, Ref(Color.Blue));
                e.P[65] = Get(65, 0, 16);
            }
            return e;
        }

        // ---- measurements ----

        /// <summary>Recomputes every measurement with the current calibration.</summary>
        public int KoUpdateAllCalc()
        {
            if (InvokeRequired) return OnOwnThread(() => KoUpdateAllCalc());
            Cal c = Calibration();
            foreach (Entity e in entities.Where(x => x.CalcIndex > 0)) e.Values = Measure(e, c);
            Invalidate();
            return 0;
        }

        public int KoUpdateAllEntity(int flag) { return KoUpdateAllCalc(); }

        /// <summary>Gives every text the current text font.</summary>
        public int KoUpdateAllText()
        {
            if (InvokeRequired) return OnOwnThread(() => KoUpdateAllText());
            foreach (Entity e in entities.Where(x => x.Type == 9)) e.Font = (Font)TextFont.Clone();
            Invalidate();
            return 0;
        }

        List<Entity> LiveCalcs() { return entities.Where(e => e.CalcIndex > 0 && !e.Deleted).OrderBy(e => e.CalcIndex).ToList(); }

        public int KoGetCalcTextPageCount(int perPage)
        {
            if (InvokeRequired) return OnOwnThread(() => KoGetCalcTextPageCount(perPage));
            int n = LiveCalcs().Count;
            return perPage <= 0 ? (n > 0 ? 1 : 0) : (n + perPage - 1) / perPage;
        }

        /// <summary>Page 'page' of the measurements, perPage entities each, as "[entity]\r\nid=..\r\ntype=..\r\nindex=..\r\nvalues..".</summary>
        public string KoGetCalcText(int page, int perPage)
        {
            if (InvokeRequired) return OnOwnThread(() => KoGetCalcText(page, perPage));
            List<Entity> all = LiveCalcs();
            IEnumerable<Entity> part = perPage <= 0 ? all : all.Skip(page * perPage).Take(perPage);
            return string.Concat(part.Select(Block));
        }

        static string Block(Entity e)
        {
            return "[entity]\r\nid=" + e.Id + "\r\ntype=" + e.Type + "\r\nindex=" + e.CalcIndex + "\r\n" + string.Concat(e.Values.Select(v => v + "\r\n"));
        }

        // ---- calibrations (shared by all canvases, kept in Kolong.txt) ----

        /// <summary>Adds (or replaces, same id) a calibration: pixLength pixels are realLength in unit (0 mm, 1 cm, 2 inch, 3 μm, 4 mil, 5 thou).</summary>
        public int KoAddDemarcate(int id, int pixLength, double realLength, int decimals, int unit, string name, int width, int height, string text)
        {
            if (InvokeRequired) return OnOwnThread(() => KoAddDemarcate(id, pixLength, realLength, decimals, unit, name, width, height, text));
            int current;
            List<Cal> list = LoadCals(out current);
            var c = new Cal { Id = id, Pix = pixLength, Len = realLength, Dec = decimals, Unit = unit, Name = name ?? "", W = width, H = height, Text = text ?? "" };
            int i = list.FindIndex(x => x.Id == id);
            if (i >= 0) list[i] = c;
            else list.Add(c);
            SaveCals(current, list);
            return 0;
        }

        /// <summary>"currentId,pixelsPerUnit\n" then one line per calibration "id,pix,length,decimals,unit,name,width,height,text\n"; "" when there is none.</summary>
        public string KoGetDemarcate()
        {
            if (InvokeRequired) return OnOwnThread(() => KoGetDemarcate());
            int current;
            List<Cal> list = LoadCals(out current);
            return list.Count == 0 ? "" : FormatCals(current, list);
        }

        public int KoRemoveDemarcate(int id)
        {
            if (InvokeRequired) return OnOwnThread(() => KoRemoveDemarcate(id));
            int current;
            List<Cal> list = LoadCals(out current);
            if (list.RemoveAll(c => c.Id == id) == 0) return -1;
            SaveCals(current == id ? 0 : current, list);
            KoUpdateAllCalc();
            return 0;
        }

        /// <summary>Makes calibration id the current one (used by the measurements).</summary>
        public int KoSetDemarcate(int id)
        {
            if (InvokeRequired) return OnOwnThread(() => KoSetDemarcate(id));
            int current;
            List<Cal> list = LoadCals(out current);
            if (!list.Any(c => c.Id == id)) return -1;
            SaveCals(id, list);
            KoUpdateAllCalc();
            return 0;
        }

        /// <summary>Converts calibration id to another unit.</summary>
        public int KoChangeDemarcateUnit(int id, int unit)
        {
            if (InvokeRequired) return OnOwnThread(() => KoChangeDemarcateUnit(id, unit));
            int current;
            List<Cal> list = LoadCals(out current);
            Cal c = list.FirstOrDefault(x => x.Id == id);
            if (c == null || unit < 0 || unit >= UnitMm.Length) return -1;
            c.Len = c.Len * UnitMm[Math.Min(Math.Max(c.Unit, 0), UnitMm.Length - 1)] / UnitMm[unit];
            c.Unit = unit;
            SaveCals(current, list);
            KoUpdateAllCalc();
            return 0;
        }
    }
}
