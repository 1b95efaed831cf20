/*
 * Table variants of SelectImageForm: SelectRanges yields one range per table that starts at or
 * after the given start, and TableRange decides which part is used, the whole table or, for the
 * caption dialog, its top row. The border and cell dialogs also override Mark to format a range:
 * borders on its first table, or centred cells and paragraphs.
 */
using System.Collections.Generic;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;

namespace WordTools_2010
{
    /// <summary>
    /// 选中起始页起的每个表格，做法同 SelectImageForm
    /// </summary>
    public class SelectTabelForm : SelectImageForm
    {
        public SelectTabelForm() : this("您接下来的操作，将选中工作区内所有的表格！", "已选中工作区内{0}个表格！")
        {
        }

        protected SelectTabelForm(string prompt, string message) : base(prompt, message)
        {
        }

        /// <summary>
        /// Tables come in document order; a table whose first character lies before startRange is
        /// skipped even if it runs past it.
        /// </summary>
        protected override IEnumerable<Word.Range> SelectRanges(Word.Document doc, Word.Range startRange)
        {
            return doc.Tables.Cast<Word.Table>().Where(table => table.Range.Start >= startRange.Start).Select(TableRange);
        }

        /// <summary>
        /// 表格中要处理的区域：整个表格
        /// </summary>
        protected virtual Word.Range TableRange(Word.Table table)
        {
            return table.Range;
        }
    }

    /// <summary>
    /// 选中起始页起每个表格的表题（第一行）
    /// </summary>
    public class SelectTabelCaptionForm : SelectTabelForm
    {
        public SelectTabelCaptionForm() : base("您接下来的操作，将选中工作区内所有表格的表题！", "已选中工作区内{0}个表格表题！")
        {
        }

        protected override Word.Range TableRange(Word.Table table)
        {
            // Rows is numbered from 1, so this is the top row.
            return table.Rows[1].Range;
        }
    }

    /// <summary>
    /// 表格边框：起始页起的每个表格设置单线的外框和内框
    /// </summary>
    public class SetTableBorderForm : SelectTabelForm
    {
        public SetTableBorderForm() : base("您接下来的操作，将为工作区内所有的表格设置边框！", "已为工作区内{0}个表格设置边框！")
        {
        }

        public void SetWordStyles(int startPage)
        {
            SetStartPage(startPage);
        }

        protected override void Mark(Word.Range range)
        {
            // With the whole-table range from TableRange, Tables[1] is that table itself.
            Word.Table table = range.Tables[1];
            table.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            table.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
        }
    }

    /// <summary>
    /// 单元格：起始页起每个表格的单元格水平、垂直居中
    /// </summary>
    public class SetCellStyeForm : SelectTabelForm
    {
        public SetCellStyeForm() : base("您接下来的操作，将使工作区内所有表格的单元格居中！", "已使工作区内{0}个表格的单元格居中！")
        {
        }

        public void SetWordStyles(int startPage)
        {
            SetStartPage(startPage);
        }

        protected override void Mark(Word.Range range)
        {
            // Word cells have no horizontal alignment of their own, so horizontal centring is set
            // on every paragraph in the range.
            range.Cells.VerticalAlignment = Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;
            range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
        }
    }
}
