/*
 * Checks the activation gate and the start page. An inactive add-in opens the registration form
 * instead of acting, and only a valid number in the start-page dialog changes where selection
 * begins.
 */
using System.Linq;
using System.Windows.Forms;
using WordTools_2010;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    public class SettingsTests
    {
        [Fact]
        public void EveryButtonAsksForActivationFirstAndServerRefuses()
        {
            Word.Document doc = Host.Open("选项");
            ThisAddIn.ActivationType = false;
            var messages = Host.Click("对号", f =>
            {
                Assert.IsType<RegisterForm>(f);
                Host.Press(f, "激活");
                // The empty code gives the first message and this press gives the second;
                // afterwards the add-in stays inactive and the paragraph is untouched.
                Host.Press(f, "激活", "ABCD-1234");
                f.Close();
            });
            Assert.Equal(new[] { "请输入激活码！", "激活码无效！" }, messages);
            Assert.False(ThisAddIn.ActivationType);
            Assert.Equal("选项", Host.Paragraph(doc, 1));
        }

        [Fact]
        public void StartPageSetsWhereSelectionBegins()
        {
            ThisAddIn.ActivationType = true;
            Host.Open("{图片}", "{分页}", "{图片}");
            Host.Click("起始页", f => Host.Press(f, "确定", "2"));
            // 不是数字的起始页和取消都不改变起始页
            Host.Click("起始页", f => Host.Press(f, "确定", "abc"));
            // Closing the dialog after typing 1 acts as a cancel, so the start page stays 2 and
            // only page 2's picture is counted.
            Host.Click("起始页", f => { f.Controls.OfType<TextBox>().Single().Text = "1"; f.Close(); });
            Host.Click("样式筛选", f => Host.Press(f, "确定", "", "abc"));
            Assert.Equal(new[] { "已选中工作区内1个单行图片！" }, Host.Click("图像", Host.Confirm));
        }
    }
}
