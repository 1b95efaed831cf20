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
            return table.Rows[1].Range;
        }
    }
}
