/*
 * Applies chosen styles paragraph by paragraph: each subclass passes a rule mapping a paragraph to
 * the index of the drop-down whose style it gets, or -1 to leave it alone. SetWordStyles fills
 * every drop-down with the same names and stores the start page; the click handler asks the rule
 * only for paragraphs at or after the workspace start and skips those whose drop-down was left
 * empty. TitleLevel and InTable are the shared tests the rules use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace WordTools_2010
{
    /// <summary>
    /// 样式对话框：从下拉列表选择样式，确定后把样式套用到起始页起的段落。
    /// rule 给出段落所用列表的序号（-1 为不处理），各样式对话框只有列表和 rule 不同。
    /// </summary>
    public class StyleForm : InputForm
    {
        /// <summary>
        /// Must give -1 or an index below the label count, since the result indexes inputs.
        /// </summary>
        private readonly Func<Word.Paragraph, int> rule;

        protected StyleForm(string title, Func<Word.Paragraph, int> rule, params string[] labels) : base(title, "确定", true, labels)
        {
            this.rule = rule;
        }

        public void SetWordStyles(List<string> styles, int startPage)
        {
            foreach (ComboBox list in inputs)
            {
                list.Items.AddRange(styles.ToArray());
            }
            this.startPage = startPage;
        }

        protected override void button1_Click(object sender, EventArgs e)
        {
            // Only an all-empty choice is refused; with three lists, leaving one empty just skips
            // the paragraphs that map to it.
            if (inputs.All(list => list.Text == ""))
            {
                MessageBox.Show("请选择样式！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Word.Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            int start = StartOfWorkspace(doc);
            int count = 0;
            foreach (Word.Paragraph para in doc.Paragraphs)
            {
                int index = para.Range.Start >= start ? rule(para) : -1;
                if (index >= 0 && inputs[index].Text != "")
                {
                    para.Range.Style = inputs[index].Text;
                    count++;
                }
            }
            MessageBox.Show(String.Format("已设置{0}个段落的样式！", count), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            this.Close();
        }

        protected static bool InTable(Word.Paragraph para)
        {
            return (bool)para.Range.get_Information(Word.WdInformation.wdWithInTable);
        }

        /// <summary>
        /// 章节标题的级别：表格外、以章节编号和空白开头的段落，"1 绪论" 为 1，"1.1 研究背景" 为 2，"1.1.1 现状" 为 3；其他段落为 0
        /// </summary>
        public static int TitleLevel(Word.Paragraph para)
        {
            Match match = Regex.Match(para.Range.Text, @"^\d+(\.\d+){0,2}[ \t\u3000]");
            // Captures keeps every repetition of group 1, so "1.2.3 现状" captures ".2" and ".3" and
            // gives 2 + 1 = 3.
            return match.Success && !InTable(para) ? match.Groups[1].Captures.Count + 1 : 0;
        }
    }

    /// <summary>
    /// 章节标题样式
    /// </summary>
    public class SetTitileStyleForm : StyleForm
    {
        /// <summary>
        /// Levels 1 to 3 pick lists 0 to 2; a non-title's level 0 becomes -1.
        /// </summary>
        public SetTitileStyleForm() : base("章节标题样式", para => TitleLevel(para) - 1, "一级标题", "二级标题", "三级标题") { }
    }

    /// <summary>
    /// 正文样式：非空、表格外、不是单行图片、题注或章节标题的段落
    /// </summary>
    public class SetTextStyleForm : StyleForm
    {
        /// <summary>
        /// Trim drops the paragraph mark, so an empty paragraph has length 0 and keeps its style.
        /// </summary>
        public SetTextStyleForm() : base("正文样式", para => para.Range.Text.Trim().Length > 0 && !InTable(para) && TitleLevel(para) == 0
            && !Globals.Ribbons.Ribbon1.IsSingleLineImageParagraph(para) && !Globals.Ribbons.Ribbon1.IsNodeParagraph(para) ? 0 : -1, "正文") { }
    }

    /// <summary>
    /// 正文图片样式：单行图片段落
    /// </summary>
    public class SetImageStyleForm : StyleForm
    {
        public SetImageStyleForm() : base("正文图片样式", para => Globals.Ribbons.Ribbon1.IsSingleLineImageParagraph(para) ? 0 : -1, "正文图片") { }
    }

    /// <summary>
    /// 正文表格样式：表格中的段落
    /// </summary>
    public class SetTableStyleForm : StyleForm
    {
        public SetTableStyleForm() : base("正文表格样式", para => InTable(para) ? 0 : -1, "正文表格") { }
    }

    /// <summary>
    /// 题注样式：图片和表格的题注
    /// </summary>
    public class SetFormulaStyleForm : StyleForm
    {
        public SetFormulaStyleForm() : base("题注样式", para => Globals.Ribbons.Ribbon1.IsNodeParagraph(para) ? 0 : -1, "题注") { }
    }
}
