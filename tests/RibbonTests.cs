/*
 * Checks the ribbon: the sample file loads with five groups, and the select buttons pick
 * single-image paragraphs and figure captions. The pinyin button rewrites the clipboard, the
 * symbol buttons insert at the selection, and the caption, style and pinyin rules give the listed
 * results. The constructor sets ActivationType to true so that buttons run without the activation
 * dialog; private helpers are reached through Call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WordTools_2010;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    public class RibbonTests
    {
        public RibbonTests() { ThisAddIn.ActivationType = true; }

        /// <summary>
        /// Finds the method by name whatever its access or binding and invokes it on the loaded
        /// Ribbon1; the instance is ignored when the method is static.
        /// </summary>
        private static object Call(string method, params object[] args) =>
            typeof(Ribbon1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .Invoke(Globals.Ribbons.Ribbon1, args);

        [Fact]
        public void HostOpensSampleAndShowsRibbon()
        {
            WordHost.Program.Load(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "sample.txt"), out Word.Application application);
            var groups = Globals.Ribbons.Ribbon1.Tabs.Single().Groups;
            Assert.Equal(new[] { "工作区", "选择", "样式", "工具", "插入" }, groups.Select(g => g.Label));
            Assert.Equal(25, groups.SelectMany(g => g.Items).Count());
            Assert.Equal("1 绪论\r", application.ActiveDocument.Paragraphs[1].Range.Text);
        }

        [Fact]
        public void SelectImageSelectsSingleImageParagraphs()
        {
            // Paragraphs 1 and 5 hold only a picture, while 2 has text, 3 has two pictures and 4
            // is a page break, so two paragraphs are selected.
            Word.Document doc = Host.Open("{图片}", "文字{图片}", "{图片}{图片}", "{分页}", "{图片}");
            Assert.Equal(new[] { "已选中工作区内2个单行图片！" }, Host.Click("图像", Host.Confirm));
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            Assert.Equal(new[] { doc.Paragraphs[1].Range.Start, doc.Paragraphs[5].Range.Start }, new[] { selection.Ranges[0].Start, selection.Ranges[1].Start });
        }

        [Fact]
        public void SelectImageCaptionSelectsFigureCaptions()
        {
            // Only paragraphs 1 and 4 start with 图 and a SEQ 图 field, and the second of them shows
            // sequence number 2.
            Word.Document doc = Host.Open("图 {SEQ 图} 一", "表 {SEQ 表} 二", "正文", "图 {SEQ 图} 三");
            Assert.Equal(new[] { "已选中工作区内2个图片题注！" }, Host.Click("图像题注", Host.Confirm));
            Assert.Equal("图 2 三\r", Globals.ThisAddIn.Application.Selection.Ranges[1].Text);
        }

        [Fact]
        public void SimplifiedSpellingTurnsClipboardIntoInitials()
        {
            Host.Open("");
            Host.OnUi(() => { Clipboard.SetText("3.1 数据库设计"); return 0; });
            Host.Click("拼音简化");
            // The leading "3.1 " is dropped and 数据库设计 becomes its initials.
            Assert.Equal("SJKSJ", Host.OnUi(Clipboard.GetText));
            Host.OnUi(() => { Clipboard.SetText("3.1 abc"); return 0; });
            Host.Click("拼音简化");
            Assert.Equal("3.1 abc", Host.OnUi(Clipboard.GetText));
        }

        [Fact]
        public void SymbolButtonsReplaceSelection()
        {
            Word.Document doc = Host.Open("选项");
            foreach (var (label, symbol) in new[] { ("方框", "☐"), ("方框对", "☑"), ("叉方框", "☒"), ("空圆", "○"), ("对号", "√"), ("叉号", "☓") })
            {
                // Each click leaves exactly one symbol before 选项, so a new symbol replaces the
                // previous one instead of adding to it.
                Host.Click(label);
                Assert.Equal(symbol + "选项", Host.Paragraph(doc, 1));
            }
        }

        [Fact]
        public void CaptionRulesNeedPrefixSingleLineAndSequenceField()
        {
            // Expected results per paragraph: 1 counts as a figure caption, 2 as a table caption
            // and 5 as a single-line image. Paragraph 3 starts with a space, 4 has no field, and 6
            // adds text to its picture.
            Word.Document doc = Host.Open("图 {SEQ 图} 一", "表 {REF _Ref1}", " 图 {SEQ 图}", "图 一", "{图片}", "{图片}文字");
            Ribbon1 ribbon = Globals.Ribbons.Ribbon1;
            Assert.Equal(new[] { true, false, false, false, false, false }, Map(doc, ribbon.IsImageNodeParagraph));
            Assert.Equal(new[] { false, true, false, false, false, false }, Map(doc, ribbon.IsTableNodeParagraph));
            Assert.Equal(new[] { true, true, false, false, false, false }, Map(doc, ribbon.IsNodeParagraph));
            Assert.Equal(new[] { false, false, false, false, true, false }, Map(doc, ribbon.IsSingleLineImageParagraph));
        }

        private static bool[] Map(Word.Document doc, System.Func<Word.Paragraph, bool> rule)
        {
            var result = new List<bool>();
            foreach (Word.Paragraph p in doc.Paragraphs) result.Add(rule(p));
            return result.ToArray();
        }

        [Fact]
        public void StyleFilterKeepsMatchingParagraphStyles()
        {
            Word.Document doc = Host.Open("");
            Assert.Equal(new[] { "正文", "标题 1", "标题 2", "标题 3", "题注" }, Call("GetStyles", doc, new string[0]));
            Assert.Equal(new[] { "标题 1", "标题 2", "标题 3", "题注" }, Call("GetStyles", doc, new[] { "标题", "题注" }));
            // "标题|" splits into 标题 and an empty string, and the empty filter keeps all five
            // styles.
            Assert.Equal(5, ((List<string>)Call("GetStyles", doc, "标题|".Split('|'))).Count);
        }

        [Fact]
        public void PinyinRulesDropLeadingNonChineseAndKeepOthers()
        {
            Assert.Equal("概述", Call("RemoveNonChineseAtStart", "1.2 概述"));
            Assert.Equal("", Call("RemoveNonChineseAtStart", "abc"));
            // Chinese becomes upper-case initials, while the space, the digit and the Latin
            // letters stay, with the letters upper-cased.
            Assert.Equal("SJ K1ABC", Call("ConvertToPinyin", "数据 库1abc"));
        }
    }
}
