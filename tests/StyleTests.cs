/*
 * Checks the style buttons on a sample thesis: each dialog applies the chosen styles only from the
 * start page on and reports how many paragraphs it styled. It also checks that an empty choice
 * changes nothing, that TitleLevel reads section numbers, and that the style filter narrows the
 * styles offered.
 */
using System.Linq;
using System.Windows.Forms;
using WordTools_2010;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    public class StyleTests
    {
        public StyleTests() { ThisAddIn.ActivationType = true; }

        /// <summary>
        /// Each table row splits into one paragraph per cell, and the page break is a paragraph of
        /// its own. So paragraphs 1 to 9 make up page 1, and page 2 runs from 2 设计 at paragraph 10
        /// to the empty paragraph at 20.
        /// </summary>
        private static readonly string[] Thesis = { "1 绪论", "1.1 研究背景", "1.1.1 现状", "正文一", "{图片}", "图 {SEQ 图} 结构", "|1 数据|类型|",
            "{分页}", "2 设计", "2.1 方法", "2.1.1 细节", "正文二", "{图片}", "表 {SEQ 表} 数据", "|3 数据|4|", "1.1.1.1 四级", "3.2方法", "" };

        /// <summary>段落序号:样式，正文以外的段落</summary>
        private static string Styled(Word.Document doc) => string.Join(",", doc.Paragraphs.Select((p, i) => (i + 1) + ":" + ((Word.Style)p.Range.Style).NameLocal).Where(s => !s.EndsWith(":正文")));

        /// <summary>
        /// On page 2, paragraphs 10 to 12 are headings, 13, 18 and 19 are body text, 14 is the
        /// picture, 15 is the caption and 16 to 17 are table cells.
        /// </summary>
        [Theory]
        [InlineData("章节标题", new[] { "标题 1", "标题 2", "标题 3" }, 3, "10:标题 1,11:标题 2,12:标题 3")]
        [InlineData("正文", new[] { "题注" }, 3, "13:题注,18:题注,19:题注")]
        [InlineData("正文图片", new[] { "题注" }, 1, "14:题注")]
        [InlineData("正文表格", new[] { "题注" }, 2, "16:题注,17:题注")]
        [InlineData("题注样式", new[] { "标题 3" }, 1, "15:标题 3")]
        public void StyleDialogStylesItsParagraphsFromStartPage(string button, string[] styles, int count, string expected)
        {
            Word.Document doc = Host.Open(Thesis);
            Host.Click("起始页", f => Host.Press(f, "确定", "2"));
            Assert.Equal(new[] { $"已设置{count}个段落的样式！" }, Host.Click(button, f => Host.Press(f, "确定", styles)));
            Assert.Equal(expected, Styled(doc));
        }

        [Fact]
        public void NoStyleChosenChangesNothing()
        {
            Word.Document doc = Host.Open(Thesis);
            Assert.Equal(new[] { "请选择样式！" }, Host.Click("正文", f => { Host.Press(f, "确定"); f.Close(); }));
            Assert.Equal("", Styled(doc));
        }

        [Fact]
        public void SectionTitleNeedsNumberWhiteSpaceAndNoTable()
        {
            // A space, a tab or an ideographic space after the number gives levels 1 to 3. Four
            // levels, no white space, no text after the number, or a table cell give 0.
            Word.Document doc = Host.Open("1 绪论", "1.1\t背景", "1.1.1　现状", "1.1.1.1 四级", "3.2方法", "12", "|1 数据|");
            Assert.Equal(new[] { 1, 2, 3, 0, 0, 0, 0 }, doc.Paragraphs.Select(StyleForm.TitleLevel));
        }

        [Fact]
        public void StyleFilterLimitsOfferedStyles()
        {
            Host.Open(Thesis);
            Host.Click("样式筛选", f => Host.Press(f, "确定", "标题", "1"));
            object[] offered = null;
            Host.Click("正文", f => { offered = f.Controls.OfType<ComboBox>().Single().Items.Cast<object>().ToArray(); f.Close(); });
            Assert.Equal(new[] { "标题 1", "标题 2", "标题 3" }, offered);
        }
    }
}
