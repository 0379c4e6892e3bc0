// Stand-in for Microsoft.Office.Interop.Word (the Word automation assembly; Word is a host program
// that is not available here). Only the types and members MainForm.CalibrationListAndReports.cs and MainForm.WordExport.cs use. The
// document is kept in memory as Word would build it (paragraphs, one table with its cells, borders,
// widths and merges, inline pictures); SaveAs writes it as RTF, which Word opens under any name
// (.doc included). Where Word raises an error (a cell or column that does not exist, a picture that
// cannot be read) this raises a COMException with Word's error number.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdOrientation
    {
        wdOrientLandscape = 1
    }

    public enum WdUnits
    {
        wdLine = 5
    }

    public enum WdLineStyle
    {
        wdLineStyleSingle = 1,
        wdLineStyleThickThinLargeGap = 16
    }

    public enum WdCellVerticalAlignment
    {
        wdCellAlignVerticalCenter = 1
    }

    public enum WdParagraphAlignment
    {
        wdAlignParagraphCenter = 1
    }

    public enum WdWrapType
    {
        wdWrapSquare = 0
    }

    public interface _Application
    {
        Document ActiveDocument { get; }
        Documents Documents { get; }
        Selection Selection { get; }
        float CentimetersToPoints(float Centimeters);
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class ApplicationClass : _Application
    {
        private readonly Documents documents;

        public ApplicationClass()
        {
            documents = new Documents(this);
        }

        public Documents Documents
        {
            get { return documents; }
        }

        public Document ActiveDocument
        {
            get
            {
                if (documents.Active == null)
                {
                    throw WordError.NoDocument();
                }
                return documents.Active;
            }
        }

        public Selection Selection
        {
            get { return new Selection(ActiveDocument); }
        }

        public float CentimetersToPoints(float Centimeters)
        {
            return Centimeters * 72f / 2.54f;
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // SaveChanges is ignored, so open documents are dropped without saving. Word saves
            // them, discards them or prompts, as SaveChanges says.
            documents.CloseAll();
        }
    }

    /// <summary>`new Application()` in the program; in the interop it is the coclass interface.</summary>
    public class Application : ApplicationClass
    {
    }

    public class Documents
    {
        private readonly _Application app;
        private readonly List<Document> open = new List<Document>();

        internal Documents(_Application app)
        {
            this.app = app;
        }

        internal Document Active
        {
            get { return open.Count > 0 ? open[open.Count - 1] : null; }
        }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            // Template and Visible are ignored, so every document starts empty. Word bases the new
            // document on Template.
            Document doc = new Document(app, this);
            open.Add(doc);
            return doc;
        }

        internal void Remove(Document doc)
        {
            open.Remove(doc);
        }

        internal void CloseAll()
        {
            open.Clear();
        }
    }

    public interface _Document
    {
        _Application Application { get; }
        Range Content { get; }
        PageSetup PageSetup { get; }
        Tables Tables { get; }
        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended,
            ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData,
            ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions,
            ref object LineEnding, ref object AddBiDiMarks);
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class Document : _Document
    {
        private readonly _Application app;
        private readonly Documents owner;
        private readonly PageSetup pageSetup = new PageSetup();
        private readonly Tables tables;
        private readonly InlineShapes inlineShapes;

        /// <summary>The body in order: Paragraph and Table blocks. A new document has one empty paragraph.</summary>
        internal readonly List<object> Body = new List<object>();
        /// <summary>Where the selection is: a Paragraph or a Cell's place.</summary>
        internal Place SelPlace;

        internal Document(_Application app, Documents owner)
        {
            this.app = app;
            this.owner = owner;
            tables = new Tables(this);
            inlineShapes = new InlineShapes(this);
            Paragraph first = new Paragraph();
            Body.Add(first);
            SelPlace = first;
        }

        public _Application Application
        {
            get { return app; }
        }

        public Range Content
        {
            get { return new Range(this, null); }
        }

        public PageSetup PageSetup
        {
            get { return pageSetup; }
        }

        public Tables Tables
        {
            get { return tables; }
        }

        public InlineShapes InlineShapes
        {
            get { return inlineShapes; }
        }

        /// <summary>Writes the document to FileName as RTF (FileFormat and the other options are left to Word's defaults).</summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended,
            ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData,
            ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions,
            ref object LineEnding, ref object AddBiDiMarks)
        {
            // FileFormat and every other option are ignored, so this always writes RTF in ASCII.
            // Word saves in the format FileFormat asks for.
            string name = FileName as string;
            if (string.IsNullOrEmpty(name))
            {
                throw new COMException("The file name is not valid.", unchecked((int)0x800A1066));
            }
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                name = name.Replace('\\', '/');
            }
            File.WriteAllText(name, RtfWriter.Write(this), System.Text.Encoding.ASCII);
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // SaveChanges is ignored, so the document is dropped unsaved. Word honours
            // SaveChanges.
            owner.Remove(this);
        }

        internal int IndexOfParagraph(Place p)
        {
            return Body.IndexOf(p);
        }
    }

    public class PageSetup
    {
        // A4 portrait in points until the program sets it.
        private float width = 595.3f;
        private float height = 841.9f;

        /// <summary>Landscape turns the sheet so the long side is the width.</summary>
        public WdOrientation Orientation
        {
            get { return width > height ? WdOrientation.wdOrientLandscape : (WdOrientation)0; }
            set
            {
                bool landscape = value == WdOrientation.wdOrientLandscape;
                if (landscape != (width > height))
                {
                    float w = width;
                    width = height;
                    height = w;
                }
            }
        }

        public float PageWidth
        {
            get { return width; }
            set { width = value; }
        }

        public float PageHeight
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>Word's default left and right margins (1 inch each).</summary>
        internal float TextWidth
        {
            get { return width - 144f; }
        }
    }

    /// <summary>Something that holds text: a body paragraph or the inside of a table cell.</summary>
    internal class Place
    {
        public string Text = string.Empty;
        public int Alignment;
        public float LineSpacing;
        public readonly List<Picture> Pictures = new List<Picture>();
    }

    internal class Paragraph : Place
    {
    }

    internal class Picture
    {
        public byte[] Data;
        public bool Jpeg;
        public int PixelWidth;
        public int PixelHeight;
        public float Width;
        public float Height;
        public WdWrapType Wrap;
    }

    public class Range
    {
        private readonly Document doc;
        internal readonly Place Place;
        private readonly Cell cell;

        internal Range(Document doc, Place place, Cell cell = null)
        {
            this.doc = doc;
            Place = place;
            this.cell = cell;
        }

        /// <summary>As in Word, a cell's text ends with the end-of-cell mark "\r\a" and a
        /// paragraph's with "\r"; the whole document's (Content) is all of them in order.</summary>
        public string Text
        {
            get
            {
                if (cell != null)
                {
                    return Place.Text + "\r\a";
                }
                if (Place != null)
                {
                    return Place.Text + "\r";
                }
                StringBuilder sb = new StringBuilder();
                foreach (object block in doc.Body)
                {
                    Table t = block as Table;
                    if (t == null)
                    {
                        sb.Append(((Place)block).Text).Append('\r');
                        continue;
                    }
                    foreach (List<Cell> row in t.RowList)
                    {
                        foreach (Cell c in row)
                        {
                            sb.Append(c.Content.Text).Append("\r\a");
                        }
                        sb.Append("\r\a");
                    }
                }
                return sb.ToString();
            }
            set
            {
                // An end-of-cell mark in the new text is not kept; "\r" stays a paragraph break.
                string text = (value ?? string.Empty).Replace("\a", string.Empty);
                if (Place != null)
                {
                    Place.Text = text;
                    return;
                }
                doc.Body.Clear();
                Paragraph p = new Paragraph { Text = text };
                doc.Body.Add(p);
                doc.SelPlace = p;
            }
        }

        public Tables Tables
        {
            get { return doc.Tables; }
        }
    }

    public class Selection
    {
        private readonly Document doc;

        internal Selection(Document doc)
        {
            this.doc = doc;
        }

        public Range Range
        {
            get { return new Range(doc, doc.SelPlace, FindCell()); }
        }

        public ParagraphFormat ParagraphFormat
        {
            get { return new ParagraphFormat(doc.SelPlace); }
        }

        public Cells Cells
        {
            get
            {
                Cell c = FindCell();
                if (c == null)
                {
                    throw new COMException("This command is not available because the selection is not in a table.", unchecked((int)0x800A1767));
                }
                return new Cells(c);
            }
        }

        /// <summary>Moves down Count lines (one paragraph is one line here) as far as the body
        /// has paragraphs; returns how far it moved. In a table it stays.</summary>
        public int MoveDown(ref object Unit, ref object Count, ref object Extend)
        {
            // Unit and Extend are ignored, so this never extends the selection. Word extends it
            // when Extend asks.
            int count = Count is int ? (int)Count : 1;
            int at = doc.IndexOfParagraph(doc.SelPlace);
            if (at < 0)
            {
                return 0;
            }
            int moved = 0;
            for (int i = at + 1; i < doc.Body.Count && moved < count; i++)
            {
                if (doc.Body[i] is Paragraph)
                {
                    doc.SelPlace = (Paragraph)doc.Body[i];
                    moved++;
                }
            }
            return moved;
        }

        /// <summary>A new paragraph after the current one, with its format; the selection moves into it.</summary>
        public void TypeParagraph()
        {
            Place cur = doc.SelPlace;
            int at = doc.IndexOfParagraph(cur);
            if (at < 0)
            {
                cur.Text += "\r";
                return;
            }
            Paragraph p = new Paragraph { Alignment = cur.Alignment, LineSpacing = cur.LineSpacing };
            doc.Body.Insert(at + 1, p);
            doc.SelPlace = p;
        }

        private Cell FindCell()
        {
            foreach (object block in doc.Body)
            {
                Table t = block as Table;
                if (t == null)
                {
                    continue;
                }
                foreach (List<Cell> row in t.RowList)
                {
                    foreach (Cell c in row)
                    {
                        if (c.Content == doc.SelPlace)
                        {
                            return c;
                        }
                    }
                }
            }
            return null;
        }
    }

    public class ParagraphFormat
    {
        private readonly Place place;

        internal ParagraphFormat(Place place)
        {
            this.place = place;
        }

        public float LineSpacing
        {
            get { return place.LineSpacing; }
            set { place.LineSpacing = value; }
        }

        public WdParagraphAlignment Alignment
        {
            get { return (WdParagraphAlignment)place.Alignment; }
            set { place.Alignment = (int)value; }
        }
    }

    public class Cells
    {
        private readonly Cell cell;

        internal Cells(Cell cell)
        {
            this.cell = cell;
        }

        public WdCellVerticalAlignment VerticalAlignment
        {
            get { return cell.VerticalAlignment; }
            set { cell.VerticalAlignment = value; }
        }
    }

    public class Tables
    {
        private readonly Document doc;

        internal Tables(Document doc)
        {
            this.doc = doc;
        }

        /// <summary>Tables are counted from 1, in document order.</summary>
        public Table this[int Index]
        {
            get
            {
                int n = 0;
                foreach (object block in doc.Body)
                {
                    if (block is Table && ++n == Index)
                    {
                        return (Table)block;
                    }
                }
                throw WordError.NoMember();
            }
        }

        /// <summary>Inserts a table of NumRows x NumColumns at the paragraph of Range, sharing
        /// the text width equally; the selection goes to its first cell.</summary>
        public Table Add(Range Range, int NumRows, int NumColumns, ref object DefaultTableBehavior, ref object AutoFitBehavior)
        {
            if (NumRows < 1 || NumColumns < 1)
            {
                throw WordError.NoMember();
            }
            // DefaultTableBehavior and AutoFitBehavior are ignored, so columns always share the
            // text width equally. Word applies the behaviours it is given.
            Table t = new Table(doc, NumRows, NumColumns, doc.PageSetup.TextWidth / NumColumns);
            int at = Range.Place == null ? -1 : doc.IndexOfParagraph(Range.Place);
            if (at < 0)
            {
                doc.Body.Add(t);
                doc.Body.Add(new Paragraph());
            }
            else
            {
                doc.Body.Insert(at, t);
            }
            doc.SelPlace = t.RowList[0][0].Content;
            return t;
        }
    }

    public class Table
    {
        private readonly Document doc;
        internal readonly List<List<Cell>> RowList = new List<List<Cell>>();
        internal WdLineStyle Outside;
        internal WdLineStyle Inside;

        internal Table(Document doc, int rows, int cols, float width)
        {
            this.doc = doc;
            for (int r = 0; r < rows; r++)
            {
                List<Cell> row = new List<Cell>();
                for (int c = 0; c < cols; c++)
                {
                    row.Add(new Cell(doc, this, width));
                }
                RowList.Add(row);
            }
        }

        public Borders Borders
        {
            get { return new Borders(this); }
        }

        public Columns Columns
        {
            get { return new Columns(this); }
        }

        public Rows Rows
        {
            get { return new Rows(this); }
        }

        /// <summary>Row and column counted from 1; a cell that does not exist is Word's error 5941.</summary>
        public Cell Cell(int Row, int Column)
        {
            if (Row < 1 || Row > RowList.Count || Column < 1 || Column > RowList[Row - 1].Count)
            {
                throw WordError.NoMember();
            }
            return RowList[Row - 1][Column - 1];
        }

        internal Document Doc
        {
            get { return doc; }
        }
    }

    public class Borders
    {
        private readonly Table table;

        internal Borders(Table table)
        {
            this.table = table;
        }

        public WdLineStyle OutsideLineStyle
        {
            get { return table.Outside; }
            set { table.Outside = value; }
        }

        public WdLineStyle InsideLineStyle
        {
            get { return table.Inside; }
            set { table.Inside = value; }
        }
    }

    public class Rows
    {
        private readonly Table table;

        internal Rows(Table table)
        {
            this.table = table;
        }

        /// <summary>Adds a row like the last one (same cells and widths) at the end of the table.</summary>
        public Row Add(ref object BeforeRow)
        {
            // BeforeRow is ignored, so the row always goes at the end. Word inserts it before
            // BeforeRow when one is given.
            List<Cell> last = table.RowList[table.RowList.Count - 1];
            List<Cell> row = new List<Cell>();
            foreach (Cell c in last)
            {
                row.Add(new Cell(table.Doc, table, c.Width));
            }
            table.RowList.Add(row);
            return new Row();
        }
    }

    public class Row
    {
    }

    public class Columns
    {
        private readonly Table table;

        internal Columns(Table table)
        {
            this.table = table;
        }

        public Column this[int Index]
        {
            get
            {
                if (Index < 1 || Index > table.RowList[0].Count)
                {
                    throw WordError.NoMember();
                }
                return new Column(table, Index);
            }
        }
    }

    public class Column
    {
        private readonly Table table;
        private readonly int index;

        internal Column(Table table, int index)
        {
            this.table = table;
            this.index = index;
        }

        /// <summary>Width in points of this column's cell in every row that has it.</summary>
        public float Width
        {
            get { return table.RowList[0][index - 1].Width; }
            set
            {
                foreach (List<Cell> row in table.RowList)
                {
                    if (index <= row.Count)
                    {
                        row[index - 1].Width = value;
                    }
                }
            }
        }
    }

    public class Cell
    {
        private readonly Document doc;
        private readonly Table table;
        internal readonly Place Content = new Place();
        internal float Width;
        internal WdCellVerticalAlignment VerticalAlignment;

        internal Cell(Document doc, Table table, float width)
        {
            this.doc = doc;
            this.table = table;
            Width = width;
        }

        public Range Range
        {
            get { return new Range(doc, Content, this); }
        }

        /// <summary>Joins this cell with MergeTo and the cells between them in the same row into
        /// one cell as wide as all of them; their texts become paragraphs of this one.</summary>
        public void Merge(Cell MergeTo)
        {
            foreach (List<Cell> row in table.RowList)
            {
                int a = row.IndexOf(this);
                int b = row.IndexOf(MergeTo);
                if (a < 0)
                {
                    continue;
                }
                if (b < 0)
                {
                    break;
                }
                int from = Math.Min(a, b);
                int to = Math.Max(a, b);
                Cell keep = row[from];
                for (int i = to; i > from; i--)
                {
                    Cell gone = row[i];
                    keep.Width += gone.Width;
                    if (gone.Content.Text.Length > 0)
                    {
                        keep.Content.Text += (keep.Content.Text.Length > 0 ? "\r" : string.Empty) + gone.Content.Text;
                    }
                    keep.Content.Pictures.AddRange(gone.Content.Pictures);
                    row.RemoveAt(i);
                }
                return;
            }
            // Cells in different rows throw here. Word merges them into one taller cell.
            throw new COMException("The cells to merge are not in the same row.", unchecked((int)0x800A1735));
        }

        public void Select()
        {
            doc.SelPlace = Content;
        }
    }

    public class InlineShapes
    {
        private readonly Document doc;
        internal readonly List<InlineShape> Shapes = new List<InlineShape>();

        internal InlineShapes(Document doc)
        {
            this.doc = doc;
        }

        /// <summary>Shapes counted from 1, in the order they were added.</summary>
        public InlineShape this[int Index]
        {
            get
            {
                if (Index < 1 || Index > Shapes.Count)
                {
                    throw WordError.NoMember();
                }
                return Shapes[Index - 1];
            }
        }

        /// <summary>Reads the picture file now (it is kept in the document) and places it at
        /// Range, at its own size in points.</summary>
        public InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range)
        {
            // LinkToFile and SaveWithDocument are ignored, so the picture is always embedded. Word
            // can link to the file instead.
            Picture pic = new Picture();
            try
            {
                string name = Environment.OSVersion.Platform == PlatformID.Win32NT ? FileName : FileName.Replace('\\', '/');
                byte[] bytes = File.ReadAllBytes(name);
                using (MemoryStream ms = new MemoryStream(bytes))
                using (Image img = Image.FromStream(ms))
                {
                    pic.PixelWidth = img.Width;
                    pic.PixelHeight = img.Height;
                    pic.Width = img.Width * 72f / (img.HorizontalResolution > 0 ? img.HorizontalResolution : 96f);
                    pic.Height = img.Height * 72f / (img.VerticalResolution > 0 ? img.VerticalResolution : 96f);
                    pic.Jpeg = img.RawFormat.Equals(ImageFormat.Jpeg);
                    if (pic.Jpeg)
                    {
                        pic.Data = bytes;
                    }
                    else
                    {
                        using (MemoryStream png = new MemoryStream())
                        {
                            img.Save(png, ImageFormat.Png);
                            pic.Data = png.ToArray();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new COMException("Word cannot insert the picture " + FileName + ": " + e.Message, unchecked((int)0x800A13E9));
            }
            Range r = Range as Range;
            Place place = r != null && r.Place != null ? r.Place : doc.SelPlace;
            place.Pictures.Add(pic);
            InlineShape shape = new InlineShape(this, pic);
            Shapes.Add(shape);
            return shape;
        }
    }

    public class InlineShape
    {
        private readonly InlineShapes owner;
        private readonly Picture pic;

        internal InlineShape(InlineShapes owner, Picture pic)
        {
            this.owner = owner;
            this.pic = pic;
        }

        public float Width
        {
            get { return pic.Width; }
            set { pic.Width = value; }
        }

        public float Height
        {
            get { return pic.Height; }
            set { pic.Height = value; }
        }

        /// <summary>Makes the picture a floating shape at the same place; it leaves InlineShapes.
        /// (The RTF still shows it at its anchor, at its size.)</summary>
        public Shape ConvertToShape()
        {
            owner.Shapes.Remove(this);
            return new Shape(pic);
        }
    }

    public class Shape
    {
        private readonly WrapFormat wrap;

        internal Shape(Picture pic)
        {
            wrap = new WrapFormat(pic);
        }

        public WrapFormat WrapFormat
        {
            get { return wrap; }
        }
    }

    public class WrapFormat
    {
        private readonly Picture pic;

        internal WrapFormat(Picture pic)
        {
            this.pic = pic;
        }

        public WdWrapType Type
        {
            get { return pic.Wrap; }
            set { pic.Wrap = value; }
        }
    }

    internal static class WordError
    {
        /// <summary>Word's error 5941.</summary>
        public static COMException NoMember()
        {
            return new COMException("The requested member of the collection does not exist.", unchecked((int)0x800A1735));
        }

        /// <summary>Word's error 4248.</summary>
        public static COMException NoDocument()
        {
            return new COMException("This command is not available because no document is open.", unchecked((int)0x800A1098));
        }
    }

    /// <summary>The document as RTF: page size, paragraphs, the table with borders, widths,
    /// alignment and cell texts, and the pictures as PNG/JPEG data.</summary>
    internal static class RtfWriter
    {
        public static string Write(Document doc)
        {
            StringBuilder sb = new StringBuilder();
            PageSetup ps = doc.PageSetup;
            sb.Append(@"{\rtf1\ansi\ansicpg1252\deff0\uc1{\fonttbl{\f0\fswiss Arial;}}").Append("\r\n");
            sb.AppendFormat(CultureInfo.InvariantCulture, @"\paperw{0}\paperh{1}\margl1440\margr1440\margt1440\margb1440",
                Twips(ps.PageWidth), Twips(ps.PageHeight));
            if (ps.PageWidth > ps.PageHeight)
            {
                sb.Append(@"\landscape");
            }
            sb.Append(@"\f0\fs21").Append("\r\n");
            foreach (object block in doc.Body)
            {
                Table t = block as Table;
                if (t != null)
                {
                    WriteTable(sb, t);
                }
                else
                {
                    sb.Append(@"\pard\plain\f0\fs21");
                    WritePlace(sb, (Place)block);
                    sb.Append(@"\par").Append("\r\n");
                }
            }
            sb.Append("}\r\n");
            return sb.ToString();
        }

        private static void WriteTable(StringBuilder sb, Table t)
        {
            for (int r = 0; r < t.RowList.Count; r++)
            {
                List<Cell> row = t.RowList[r];
                sb.Append(@"\trowd\trgaph108\trleft0");
                float right = 0;
                for (int c = 0; c < row.Count; c++)
                {
                    Cell cell = row[c];
                    if (cell.VerticalAlignment == WdCellVerticalAlignment.wdCellAlignVerticalCenter)
                    {
                        sb.Append(@"\clvertalc");
                    }
                    sb.Append(@"\clbrdrt").Append(Border(r == 0 ? t.Outside : t.Inside));
                    sb.Append(@"\clbrdrl").Append(Border(c == 0 ? t.Outside : t.Inside));
                    sb.Append(@"\clbrdrb").Append(Border(r == t.RowList.Count - 1 ? t.Outside : t.Inside));
                    sb.Append(@"\clbrdrr").Append(Border(c == row.Count - 1 ? t.Outside : t.Inside));
                    right += cell.Width;
                    sb.Append(@"\cellx").Append(Twips(right));
                }
                sb.Append("\r\n");
                foreach (Cell cell in row)
                {
                    sb.Append(@"\pard\plain\intbl\f0\fs21");
                    WritePlace(sb, cell.Content);
                    sb.Append(@"\cell").Append("\r\n");
                }
                sb.Append(@"\row").Append("\r\n");
            }
            sb.Append(@"\pard").Append("\r\n");
        }

        private static string Border(WdLineStyle style)
        {
            switch (style)
            {
                case WdLineStyle.wdLineStyleSingle:
                    return @"\brdrs\brdrw10 ";
                case WdLineStyle.wdLineStyleThickThinLargeGap:
                    return @"\brdrthtnlg\brdrw30 ";
                default:
                    return @"\brdrnone ";
            }
        }

        private static void WritePlace(StringBuilder sb, Place p)
        {
            if (p.Alignment == (int)WdParagraphAlignment.wdAlignParagraphCenter)
            {
                sb.Append(@"\qc");
            }
            if (p.LineSpacing > 0)
            {
                sb.Append(@"\sl").Append(Twips(p.LineSpacing)).Append(@"\slmult0");
            }
            sb.Append(' ');
            foreach (char ch in p.Text)
            {
                switch (ch)
                {
                    case '\\':
                        sb.Append(@"\\");
                        break;
                    case '{':
                        sb.Append(@"\{");
                        break;
                    case '}':
                        sb.Append(@"\}");
                        break;
                    case '\r':
                        sb.Append(@"\par ");
                        break;
                    case '\n':
                    case '\a':
                        break;
                    case '\t':
                        sb.Append(@"\tab ");
                        break;
                    default:
                        if (ch < 0x80)
                        {
                            sb.Append(ch);
                        }
                        else
                        {
                            sb.Append(@"\u").Append(((int)(short)ch).ToString(CultureInfo.InvariantCulture)).Append('?');
                        }
                        break;
                }
            }
            foreach (Picture pic in p.Pictures)
            {
                sb.Append("\r\n{").Append(pic.Jpeg ? @"\pict\jpegblip" : @"\pict\pngblip");
                sb.AppendFormat(CultureInfo.InvariantCulture, @"\picw{0}\pich{1}\picwgoal{2}\pichgoal{3}",
                    pic.PixelWidth, pic.PixelHeight, Twips(pic.Width), Twips(pic.Height));
                for (int i = 0; i < pic.Data.Length; i++)
                {
                    if (i % 64 == 0)
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(pic.Data[i].ToString("x2"));
                }
                sb.Append("}\r\n");
            }
        }

        private static int Twips(float points)
        {
            return (int)Math.Round(points * 20f);
        }
    }
}
