/*
 * Checks the select buttons for tables, table first rows, table captions and equation captions.
 * With the start page at 2, each button picks only the item after the page break, and in a
 * document without items each reports 0.
 */
using System.Linq;
using WordTools_2010;
using Xunit;

namespace Tests
{
    public class SelectTests
    {
        public SelectTests() { ThisAddIn.ActivationType = true; }

        [Theory]
        [InlineData("表格", "已选中工作区内1个表格！", "e\rf\rg\rh\r")]
        [InlineData("表格表题", "已选中工作区内1个表格表题！", "e\rf\r")]
        [InlineData("表格题注", "已选中工作区内1个表格题注！", "表 2 丙\r")]
        [InlineData("公式题注", "已选中工作区内1个公式题注！", "公式 2\r")]
        public void SelectDialogSelectsItsItemsFromStartPage(string button, string message, string selected)
        {
            // Everything from 丙 on lies on page 2. So 表格 selects rows e to h, 表格表题 selects only
            // the first row, and both captions show sequence number 2.
            Host.Open("表 {SEQ 表} 甲", "|a|b|", "|c|d|", "图 {SEQ 图} 乙", "公式 {SEQ 公式}", "{分页}",
                "表 {SEQ 表} 丙", "|e|f|", "|g|h|", "图 {SEQ 图} 丁", "公式 {SEQ 公式}");
            Host.Click("起始页", f => Host.Press(f, "确定", "2"));
            Assert.Equal(new[] { message }, Host.Click(button, Host.Confirm));
            Assert.Equal(new[] { selected }, Globals.ThisAddIn.Application.Selection.Ranges.Select(r => r.Text));
        }

        [Fact]
        public void SelectDialogsReportNoneInDocumentWithoutItems()
        {
            Host.Open("正文", "{图片}文字");
            foreach (string button in new[] { "表格", "表格表题", "表格题注", "公式题注" })
            {
                Assert.Contains("0个", Host.Click(button, Host.Confirm).Single());
            }
        }
    }
}
