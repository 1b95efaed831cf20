/*
 * Checks the tool buttons for table borders, cell centring, picture size, batch captions and
 * circled numbers. The first four act only from page 2 on, which OpenFromPage2 sets through the
 * start-page dialog.
 */
using System.Linq;
using WordTools_2010;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    public class ToolTests
    {
        public ToolTests() { ThisAddIn.ActivationType = true; }

        private static Word.Document OpenFromPage2(params string[] lines)
        {
            Word.Document doc = Host.Open(lines);
            Host.Click("起始页", f => Host.Press(f, "确定", "2"));
            return doc;
        }

        [Fact]
        public void TableBorderSetsSingleLinesOnTablesFromStartPage()
        {
            // The last two rows form one table on page 2, so only Tables[2] gets single lines and
            // Tables[1] keeps no border.
            Word.Document doc = OpenFromPage2("|a|b|", "{分页}", "|c|d|", "|e|f|");
            Assert.Equal(new[] { "已为工作区内1个表格设置边框！" }, Host.Click("表格边框", Host.Confirm));
            Assert.Equal(new[] { Word.WdLineStyle.wdLineStyleNone, Word.WdLineStyle.wdLineStyleSingle, Word.WdLineStyle.wdLineStyleSingle },
                new[] { doc.Tables[1].Borders.OutsideLineStyle, doc.Tables[2].Borders.OutsideLineStyle, doc.Tables[2].Borders.InsideLineStyle });
        }

        [Fact]
        public void CellStyleCentresCellsOfTablesFromStartPage()
        {
            Word.Document doc = OpenFromPage2("|a|b|", "{分页}", "|c|d|", "正文");
            Assert.Equal(new[] { "已使工作区内1个表格的单元格居中！" }, Host.Click("单元格", Host.Confirm));
            // Compares cells a, b, c and d and the paragraph 正文; the Where call drops the
            // page-break paragraph at index 2.
            Assert.Equal(new[] { false, false, true, true, false }, doc.Paragraphs.Select(p => p.Range.ParagraphFormat.Alignment == Word.WdParagraphAlignment.wdAlignParagraphCenter
                && p.Range.Cells.VerticalAlignment == Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter).Where((c, i) => i != 2));
        }

        [Fact]
        public void ImageSizeSetsWidthAndKeepsAspectRatio()
        {
            Word.Document doc = OpenFromPage2("{图片}", "{分页}", "{图片}");
            // -1 is rejected, and the same dialog then takes 10.16, which is 4 inches or 288
            // points. The height follows at 216 to keep the 4:3 ratio, while the picture on page 1
            // stays 400 by 300.
            var messages = Host.Click("调整图片", f => { Host.Press(f, "确定", "-1"); Host.Press(f, "确定", "10.16"); });
            Assert.Equal(new[] { "请输入正确的图片宽度！", "已调整工作区内1张图片的大小！" }, messages);
            Assert.Equal(new[] { 400f, 300f, 288f, 216f }, new[] { doc.InlineShapes[1].Width, doc.InlineShapes[1].Height, doc.InlineShapes[2].Width, doc.InlineShapes[2].Height }.Select(x => (float)System.Math.Round(x, 2)));
        }

        [Fact]
        public void CaptionsAreAddedOnceInDocumentOrder()
        {
            // Captions go to the picture at paragraph 5 (the picture at 3 already has one) and
            // before both tables, numbered in document order, so the new figure caption is 图 2.
            // Only the three new paragraphs get 标题 3, and the picture on page 1 gets no caption.
            Word.Document doc = OpenFromPage2("{图片}", "{分页}", "{图片}", "图 {SEQ 图} 有题注", "{图片}", "|a|b|", "正文", "|c|d|");
            Assert.Equal(new[] { "已添加3个题注！" }, Host.Click("批量题注", f => Host.Press(f, "确定", "标题 3")));
            string[] expected = { "/", "\f", "/", "图 1 有题注", "/", "图 2", "表 1", "a", "b", "正文", "表 2", "c", "d" };
            Assert.Equal(expected, doc.Paragraphs.Select(p => p.Range.Text.TrimEnd('\r')));
            Assert.Equal(new[] { 6, 7, 11 }, doc.Paragraphs.Select((p, i) => ((Word.Style)p.Range.Style).NameLocal == "标题 3" ? i + 1 : 0).Where(i => i > 0));
            // A second run finds nothing left to caption and adds no paragraph.
            Assert.Equal(new[] { "已添加0个题注！" }, Host.Click("批量题注", f => Host.Press(f, "确定", "标题 3")));
            Assert.Equal(13, doc.Paragraphs.Count);
        }

        [Fact]
        public void SerialNumberInsertsCircledNumberAtSelection()
        {
            Word.Document doc = Host.Open("项");
            // 21 is out of range and gives a message, while 20 inserts ⑳ before the text.
            var messages = Host.Click("插入序号", f => { Host.Press(f, "确定", "21"); Host.Press(f, "确定", "20"); });
            Assert.Equal(new[] { "请输入1到20之间的数字！" }, messages);
            Assert.Equal("⑳项", Host.Paragraph(doc, 1));
        }
    }
}
