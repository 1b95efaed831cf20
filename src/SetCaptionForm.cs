/*
 * Adds missing captions after the workspace start: a single-line image paragraph gets one below
 * unless the paragraph under it passes IsImageNodeParagraph, and a table gets one above unless the
 * paragraph over it passes IsTableNodeParagraph. ToList fixes both sets before anything is
 * inserted, so the new caption paragraphs are never examined themselves. Each new caption then
 * takes the style chosen in the one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace WordTools_2010
{
    /// <summary>
    /// 批量题注：起始页起，没有图片题注的单行图片下方插入“图 ”题注，没有表格题注的表格上方插入“表 ”题注，题注套用所选样式
    /// </summary>
    public class SetCaptionForm : StyleForm
    {
        /// <summary>
        /// rule can stay null because this dialog replaces the click handler that would call it.
        /// </summary>
        public SetCaptionForm() : base("批量题注", null, "题注样式")
        {
        }

        /// <summary>
        /// 位置 position 所在的段落
        /// </summary>
        private static Word.Paragraph ParagraphAt(Word.Document doc, int position)
        {
            object at = position;
            return doc.Range(ref at, ref at).Paragraphs[1];
        }

        private void InsertCaption(Word.Range range, string label, Word.WdCaptionPosition position)
        {
            object Label = label;
            object Title = "";
            object TitleAutoText = Type.Missing;
            object Position = position;
            object ExcludeLabel = false;
            range.InsertCaption(ref Label, ref Title, ref TitleAutoText, ref Position, ref ExcludeLabel);
        }

        protected override void button1_Click(object sender, EventArgs e)
        {
            if (inputs[0].Text == "")
            {
                MessageBox.Show("请选择样式！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Ribbon1 ribbon = Globals.Ribbons.Ribbon1;
            Word.Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            int start = StartOfWorkspace(doc);
            // An image paragraph ending at end is the last paragraph, with nothing below it to
            // test.
            int end = doc.Paragraphs[doc.Paragraphs.Count].Range.End;
            List<Word.Paragraph> images = doc.Paragraphs.Cast<Word.Paragraph>().Where(para => para.Range.Start >= start && ribbon.IsSingleLineImageParagraph(para)
                && (para.Range.End == end || !ribbon.IsImageNodeParagraph(ParagraphAt(doc, para.Range.End)))).ToList();
            // Start - 1 is the last character before the table, inside the paragraph above it; a
            // table at position 0 has no such paragraph and always gets a caption.
            List<Word.Table> tables = doc.Tables.Cast<Word.Table>().Where(table => table.Range.Start >= start
                && (table.Range.Start == 0 || !ribbon.IsTableNodeParagraph(ParagraphAt(doc, table.Range.Start - 1)))).ToList();
            foreach (Word.Paragraph para in images)
            {
                InsertCaption(para.Range, "图", Word.WdCaptionPosition.wdCaptionPositionBelow);
                // The insertion leaves the image paragraph's end where it was, so the paragraph
                // starting there is the new caption.
                ParagraphAt(doc, para.Range.End).Range.Style = inputs[0].Text;
            }
            foreach (Word.Table table in tables)
            {
                InsertCaption(table.Range, "表", Word.WdCaptionPosition.wdCaptionPositionAbove);
                ParagraphAt(doc, table.Range.Start - 1).Range.Style = inputs[0].Text;
            }
            MessageBox.Show(String.Format("已添加{0}个题注！", images.Count + tables.Count), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            this.Close();
        }
    }
}
