// 代替品：Word 对象模型（Microsoft.Office.Interop.Word 与 Microsoft.Office.Core 的 MsoTriState）中本加载项调用的成员。
// 文档在内存中，按 Word 的方式保存为一串字符（每段以 '\r' 结尾，内嵌图片为 '/'，分页符为 '\f'），
// 段落、图片、域、可编辑区域和选区是随文字编辑移动的位置。由 UTF-8 文本文件打开，每行一段：
// {图片} 内嵌图片；{SEQ 图} 等 {代码} 为域（显示其结果，SEQ 域为同一标签的流水号）；|a|b| 为表格的一行；{分页} 为分页符。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
}

namespace Microsoft.Office.Interop.Word
{
    public enum WdGoToItem { wdGoToPage = 1 }
    public enum WdGoToDirection { wdGoToFirst = 1 }
    public enum WdEditorType { wdEditorEveryone = -1 }
    public enum WdFieldType { wdFieldEmpty = -1, wdFieldRef = 3, wdFieldSequence = 12 }
    public enum WdStyleType { wdStyleTypeParagraph = 1, wdStyleTypeTable = 3 }
    public enum WdInformation { wdWithInTable = 12 }
    public enum WdLineStyle { wdLineStyleNone = 0, wdLineStyleSingle = 1 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1 }
    public enum WdCellVerticalAlignment { wdCellAlignVerticalTop = 0, wdCellAlignVerticalCenter = 1 }
    public enum WdCaptionPosition { wdCaptionPositionAbove = 0, wdCaptionPositionBelow = 1 }

    /// <summary>Word 的集合：从 1 开始编号，可枚举</summary>
    public class WordCollection<T> : IEnumerable<T>
    {
        internal readonly List<T> items;
        internal WordCollection(IEnumerable<T> items) { this.items = items.ToList(); }
        public int Count => items.Count;
        public T this[int index] => items[index - 1];
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
    public class Paragraphs : WordCollection<Paragraph> { internal Paragraphs(IEnumerable<Paragraph> p) : base(p) { } }
    public class InlineShapes : WordCollection<InlineShape> { internal InlineShapes(IEnumerable<InlineShape> p) : base(p) { } }
    public class Fields : WordCollection<Field> { internal Fields(IEnumerable<Field> p) : base(p) { } }
    public class Styles : WordCollection<Style> { internal Styles(IEnumerable<Style> p) : base(p) { } }
    public class Tables : WordCollection<Table> { internal Tables(IEnumerable<Table> p) : base(p) { } }
    public class Rows : WordCollection<Row> { internal Rows(IEnumerable<Row> p) : base(p) { } }

    public class Application
    {
        public Application() { Documents = new Documents(this); }
        public Documents Documents { get; }
        public Document ActiveDocument { get; internal set; }
        public Selection Selection => ActiveDocument.selection;
        /// <summary>
        /// Only stored; setting it to false changes nothing in this stub, while Word then stops
        /// redrawing the screen.
        /// </summary>
        public bool ScreenUpdating { get; set; } = true;
        public float CentimetersToPoints(float Centimeters) => Centimeters * 72 / 2.54f;
    }

    public class Documents
    {
        private readonly Application application;
        internal Documents(Application application) { this.application = application; }
        /// <summary>打开文本文件（格式见文件开头），并使它成为活动文档</summary>
        public Document Open(ref object FileName) => application.ActiveDocument = new Document(File.ReadAllLines((string)FileName, Encoding.UTF8));
    }

    public class Document
    {
        internal readonly StringBuilder text = new StringBuilder();
        internal readonly List<Paragraph> paragraphs = new List<Paragraph>();
        internal readonly List<InlineShape> shapes = new List<InlineShape>();
        internal readonly List<Field> fields = new List<Field>();
        internal readonly List<Range> editable = new List<Range>();
        internal readonly List<Table> tables = new List<Table>();
        internal readonly Selection selection;
        /// <summary>
        /// Each document has only these six styles, so setting Range.Style to any other name throws
        /// from First, where a Word document offers all its built-in and added styles.
        /// </summary>
        private readonly List<Style> styles = new[] { "正文", "标题 1", "标题 2", "标题 3", "题注" }
            .Select(n => new Style(n, WdStyleType.wdStyleTypeParagraph)).Append(new Style("普通表格", WdStyleType.wdStyleTypeTable)).ToList();

        internal Document(IEnumerable<string> lines)
        {
            Table table = null;
            foreach (string line in lines)
            {
                bool row = line.Length > 1 && line.StartsWith("|") && line.EndsWith("|");
                if (!row) table = null;
                else if (table == null) tables.Add(table = new Table(this));
                foreach (string cell in row ? line.Substring(1, line.Length - 2).Split('|') : new[] { line })
                {
                    foreach (Match m in Regex.Matches(cell, @"\{([^}]*)\}|[^{]+"))
                    {
                        string code = m.Groups[1].Value;
                        int at = text.Length;
                        if (!m.Groups[1].Success) text.Append(m.Value);
                        else if (code == "图片") { text.Append('/'); shapes.Add(new InlineShape(new Range(this, at, at + 1))); }
                        else if (code == "分页") text.Append('\f');
                        else fields.Add(new Field(new Range(this, at, at), code));
                    }
                    text.Append('\r');
                    paragraphs.Add(new Paragraph(new Range(this, text.Length - 1, text.Length), styles[0]) { table = table, row = table?.rows ?? 0 });
                }
                if (row) table.rows++;
            }
            selection = new Selection(new Range(this, 0, 0));
            UpdateFields();
        }

        public Paragraphs Paragraphs => new Paragraphs(paragraphs);
        public InlineShapes InlineShapes => new InlineShapes(shapes);
        public Fields Fields => new Fields(fields);
        public Styles Styles => new Styles(styles);
        public Tables Tables => new Tables(tables);
        public Range Range(ref object Start, ref object End) => new Range(this, (int)Start, (int)End);

        /// <summary>按页定位：返回第 Count 页开头处的空区域（页码超出时为最后一页）</summary>
        public Range GoTo(ref object What, ref object Which, ref object Count, ref object Name)
        {
            int at = 0;
            for (int page = 1; page < Convert.ToInt32(Count); page++)
            {
                int next = text.ToString().IndexOf('\f', at);
                if (next < 0) break;
                at = next + 1;
            }
            return new Range(this, at, at);
        }

        /// <summary>
        /// EditorID is ignored here and in DeleteAllEditableRanges, so every range added through
        /// Editors.Add is selected or removed, where Word acts only on the ranges of the given
        /// editor.
        /// </summary>
        public void SelectAllEditableRanges(ref object EditorID)
        {
            if (editable.Count > 0) selection.ranges = editable.OrderBy(r => r.Start).Select(r => new Range(this, r.Start, r.End)).ToList();
        }
        public void DeleteAllEditableRanges(ref object EditorID) => editable.Clear();

        /// <summary>用 value 替换 [start, end) 的文字，其后的各个位置随之移动</summary>
        internal void Replace(int start, int end, string value)
        {
            Paragraph host = ParagraphAt(start);
            paragraphs.RemoveAll(p => p.mark.Start >= start && p.mark.Start < end);
            shapes.RemoveAll(s => s.Range.Start >= start && s.Range.Start < end);
            text.Remove(start, end - start).Insert(start, value);
            int shift = value.Length - (end - start);
            foreach (Range r in Positions())
            {
                // 区域结尾恰在插入处时不随之扩大
                r.Start = Move(r.Start, start, end, shift);
                r.End = Math.Max(r.Start, r.End > start ? Move(r.End, start, end, shift) : r.End);
            }
            for (int i = value.IndexOf('\r'); i >= 0; i = value.IndexOf('\r', i + 1))
                paragraphs.Add(new Paragraph(new Range(this, start + i, start + i + 1), host.style));
            paragraphs.Sort((a, b) => a.mark.Start - b.mark.Start);
        }

        private static int Move(int at, int start, int end, int shift) => at >= end ? at + shift : at > start ? start : at;

        private IEnumerable<Range> Positions() => paragraphs.Select(p => p.mark).Concat(shapes.Select(s => s.Range))
            .Concat(fields.Select(f => f.result)).Concat(editable).Concat(selection.ranges);

        /// <summary>更新 SEQ 域：每个标签按文档顺序编号</summary>
        internal void UpdateFields()
        {
            var counters = new Dictionary<string, int>();
            foreach (Field field in fields.OrderBy(f => f.result.Start).Where(f => f.Type == WdFieldType.wdFieldSequence))
            {
                // Only the word after SEQ is taken as the label; switches that Word honours are
                // ignored here, so each label simply counts 1, 2, 3 in text order.
                string label = field.code.Split(' ')[1];
                counters[label] = counters.TryGetValue(label, out int n) ? n + 1 : 1;
                field.result.Text = counters[label].ToString();
            }
        }

        internal Paragraph ParagraphAt(int at) => paragraphs.FirstOrDefault(p => p.mark.Start >= at) ?? paragraphs.Last();
        internal int StartOf(Paragraph p) { int i = paragraphs.IndexOf(p); return i == 0 ? 0 : paragraphs[i - 1].mark.End; }
    }

    public class Range
    {
        internal readonly Document document;
        internal string code;
        internal Range(Document document, int start, int end) { this.document = document; Start = start; End = end; }
        public int Start { get; set; }
        public int End { get; set; }

        public string Text
        {
            get => code ?? document.text.ToString(Start, End - Start);
            set { int at = Start; document.Replace(Start, End, value); Start = at; End = at + value.Length; }
        }

        public Paragraphs Paragraphs => new Paragraphs(document.paragraphs.Where(p => p.mark.End > Start && (document.StartOf(p) < End || document.StartOf(p) <= Start)));
        public InlineShapes InlineShapes => new InlineShapes(document.shapes.Where(s => s.Range.Start >= Start && s.Range.Start < End));
        public Fields Fields => new Fields(document.fields.Where(f => f.result.Start >= Start && f.result.Start < End));
        public Editors Editors => new Editors(this);

        /// <summary>
        /// Type is ignored: every WdInformation value answers whether the paragraph holding Start
        /// is in a table, whereas Word returns different information for each value.
        /// </summary>
        public object get_Information(WdInformation Type) => document.ParagraphAt(Start).table != null;
        public Tables Tables => new Tables(Paragraphs.Select(p => p.table).Where(t => t != null).Distinct());
        public Cells Cells => new Cells(this);
        public ParagraphFormat ParagraphFormat => new ParagraphFormat(this);

        /// <summary>在区域之上或之下插入题注段落：标签、空格、该标签的 SEQ 域和 Title，样式为“题注”</summary>
        public void InsertCaption(ref object Label, ref object Title, ref object TitleAutoText, ref object Position, ref object ExcludeLabel)
        {
            bool above = (WdCaptionPosition)Position == WdCaptionPosition.wdCaptionPositionAbove;
            int at = above ? document.StartOf(document.ParagraphAt(Start)) : document.ParagraphAt(Math.Max(Start, End - 1)).mark.End;
            string label = Label + " ";
            document.Replace(at, at, label + Title + "\r");
            document.fields.Add(new Field(new Range(document, at + label.Length, at + label.Length), "SEQ " + Label));
            document.ParagraphAt(at).style = document.Styles.First(s => s.NameLocal == "题注");
            document.UpdateFields();
        }

        /// <summary>段落样式：读取时为第一段的样式，设置时可给样式名或 Style</summary>
        public object Style
        {
            get => document.ParagraphAt(Start).style;
            set { foreach (Paragraph p in Paragraphs) p.style = value as Style ?? document.Styles.First(s => s.NameLocal == (string)value); }
        }
    }

    public class Paragraph
    {
        internal readonly Range mark;
        internal Style style;
        internal Table table;
        internal int row;
        internal WdParagraphAlignment alignment;
        internal WdCellVerticalAlignment verticalAlignment;
        internal Paragraph(Range mark, Style style) { this.mark = mark; this.style = style; }
        public Range Range => new Range(mark.document, mark.document.StartOf(this), mark.End);
    }

    /// <summary>表格：由各单元格的段落组成，每个单元格一段</summary>
    public class Table
    {
        private readonly Document document;
        internal int rows;
        internal Table(Document document) { this.document = document; }
        private IEnumerable<Paragraph> Cells => document.paragraphs.Where(p => p.table == this);
        private Range Span(IEnumerable<Paragraph> cells) => new Range(document, cells.First().Range.Start, cells.Last().mark.End);
        public Range Range => Span(Cells);
        public Borders Borders { get; } = new Borders();
        public Rows Rows => new Rows(Enumerable.Range(0, rows).Select(i => new Row(Span(Cells.Where(p => p.row == i)))));
    }

    public class Row
    {
        internal Row(Range range) { Range = range; }
        public Range Range { get; }
    }

    public class Borders
    {
        public WdLineStyle OutsideLineStyle { get; set; }
        public WdLineStyle InsideLineStyle { get; set; }
    }

    public class Cells
    {
        private readonly Range range;
        internal Cells(Range range) { this.range = range; }
        public WdCellVerticalAlignment VerticalAlignment
        {
            get => range.Paragraphs[1].verticalAlignment;
            set { foreach (Paragraph p in range.Paragraphs.Where(p => p.table != null)) p.verticalAlignment = value; }
        }
    }

    public class ParagraphFormat
    {
        private readonly Range range;
        internal ParagraphFormat(Range range) { this.range = range; }
        public WdParagraphAlignment Alignment
        {
            get => range.Paragraphs[1].alignment;
            set { foreach (Paragraph p in range.Paragraphs) p.alignment = value; }
        }
    }

    /// <summary>内嵌图片：打开时为 400 × 300 磅；锁定纵横比时改变宽度，高度随之按比例改变</summary>
    public class InlineShape
    {
        /// <summary>
        /// Every picture starts at these sizes whatever its content, where Word reports each
        /// picture's own size.
        /// </summary>
        private float width = 400, height = 300;
        internal InlineShape(Range range) { Range = range; }
        public Range Range { get; }
        public MsoTriState LockAspectRatio { get; set; }
        public float Height => height;
        public float Width
        {
            get => width;
            set { if (LockAspectRatio == MsoTriState.msoTrue) height *= value / width; width = value; }
        }
    }

    public class Field
    {
        internal readonly Range result;
        internal readonly string code;
        internal Field(Range result, string code) { this.result = result; this.code = code.Trim(); }
        /// <summary>
        /// Codes other than SEQ and REF all report wdFieldEmpty, where Word gives each field its
        /// own type.
        /// </summary>
        public WdFieldType Type => code.StartsWith("SEQ ") ? WdFieldType.wdFieldSequence : code.StartsWith("REF ") ? WdFieldType.wdFieldRef : WdFieldType.wdFieldEmpty;
        /// <summary>域代码：Text 为代码本身，位置在域所在之处</summary>
        public Range Code => new Range(result.document, result.Start, result.Start) { code = " " + code + " " };
    }

    public class Style
    {
        internal Style(string name, WdStyleType type) { NameLocal = name; Type = type; }
        public string NameLocal { get; }
        public WdStyleType Type { get; }
    }

    public class Editors
    {
        private readonly Range range;
        internal Editors(Range range) { this.range = range; }
        public void Add(ref object EditorID) => range.document.editable.Add(new Range(range.document, range.Start, range.End));
    }

    public class Selection
    {
        internal List<Range> ranges;
        internal Selection(Range range) { ranges = new List<Range> { range }; }
        /// <summary>选区（多处选择时为第一处）</summary>
        public Range Range => ranges[0];
        /// <summary>宿主显示选区用：各处选择的区域</summary>
        public IList<Range> Ranges => ranges;
    }
}
