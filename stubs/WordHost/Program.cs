// 宿主示例：代替 Word 和 VSTO 运行时。打开命令行给出的文档，像 Word 那样加载本加载项（ThisAddIn、Globals、
// 经 ThisRibbonCollection 的功能区和它的 Load 事件），在窗口中显示功能区的组和按钮（点击即引发按钮的 Click）
// 以及文档各段落的样式、文字和当前选区，每次点击后刷新。
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Word;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    public static class Program
    {
        /// <summary>打开文档并加载加载项，返回 Word 和加载项的工厂（其中有已创建的功能区）</summary>
        public static ApplicationFactory Load(string path, out Word.Application application)
        {
            application = new Word.Application();
            object fileName = path;
            application.Documents.Open(ref fileName);
            var factory = new ApplicationFactory(application);
            var addIn = (AddInBase)Activator.CreateInstance(Type.GetType("WordTools_2010.ThisAddIn, WordTools_2010"), factory, null);
            addIn.Start();
            // Word raises each ribbon's Load event when it shows the ribbon; this host calls
            // OnLoad once per ribbon right after Start, before any window exists.
            foreach (RibbonBase ribbon in factory.Ribbons) ribbon.OnLoad();
            return factory;
        }

        [STAThread]
        public static void Main(string[] args)
        {
            ApplicationFactory factory = Load(args[0], out Word.Application application);
            var form = new Form { Text = args[0], Size = new Size(1000, 700) };
            var document = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.None };
            var ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            Action refresh = () =>
            {
                Word.Document doc = application.ActiveDocument;
                document.Items.Clear();
                foreach (Word.Paragraph p in doc.Paragraphs)
                {
                    Word.Range r = p.Range;
                    bool selected = application.Selection.Ranges.Any(s => s.Start < r.End && s.End > r.Start || s.Start == r.Start);
                    document.Items.Add(string.Format("{0} [{1}] {2}{3}", selected ? "▶" : "  ", ((Word.Style)r.Style).NameLocal,
                        (bool)r.get_Information(Word.WdInformation.wdWithInTable) ? "| " : "", r.Text.TrimEnd('\r').Replace("\f", "[分页]")));
                }
            };
            foreach (RibbonGroup group in factory.Ribbons.SelectMany(r => r.Tabs).SelectMany(t => t.Groups))
            {
                var box = new GroupBox { Text = group.Label, Size = new Size(85 * ((group.Items.Count + 2) / 3) + 10, 130) };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
                foreach (RibbonButton button in group.Items.OfType<RibbonButton>())
                {
                    var b = new Button { Text = button.Label, Width = 78 };
                    b.Click += (s, e) => { button.PerformClick(); refresh(); };
                    buttons.Controls.Add(b);
                }
                box.Controls.Add(buttons);
                ribbon.Controls.Add(box);
            }
            form.Controls.Add(document);
            form.Controls.Add(ribbon);
            refresh();
            Application.Run(form);
        }
    }
}
