/*
 * Test helper for driving the add-in: Open writes the given lines to a temporary file and loads it
 * through the host sample. OnUi runs work on one shared STA thread that has its own message loop.
 * Click presses a ribbon button on that thread while a timer thread answers the forms it opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using WordTools_2010;
using Word = Microsoft.Office.Interop.Word;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// 测试辅助：用宿主示例打开文档并加载加载项，点击功能区按钮，回答弹出的对话框
    /// </summary>
    static class Host
    {
        public static Word.Document Open(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            WordHost.Program.Load(path, out Word.Application application);
            return application.ActiveDocument;
        }

        // 与 Word 一样，功能区和对话框都在同一个界面线程上运行
        private static readonly Control ui = StartUi();

        /// <summary>
        /// Creates the control on a background STA thread and forces its handle into existence
        /// before signalling ready, so Invoke has a handle to marshal to. The thread then runs a
        /// message loop that has no main form.
        /// </summary>
        private static Control StartUi()
        {
            Control control = null;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() => { control = new Control(); control.CreateControl(); ready.Set(); Application.Run(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            return control;
        }

        /// <summary>在界面线程上运行</summary>
        public static T OnUi<T>(Func<T> action) => (T)ui.Invoke(action);

        /// <summary>
        /// 点击标签为 label 的按钮；每个弹出的窗体依次交给 answers（没有时关闭它），消息框记下文字后关闭。返回消息框的文字。
        /// 窗体由另一个线程每 50 毫秒查看一次，显示两个周期后（模态循环已经开始）在窗体自己的线程上处理。
        /// </summary>
        public static List<string> Click(string label, params Action<Form>[] answers)
        {
            var messages = new List<string>();
            // Counts the timer ticks in which each visible form was seen. It is also the lock
            // shared by overlapping callbacks and by the final return.
            var ticks = new Dictionary<Form, int>();
            var queue = new Queue<Action<Form>>(answers);
            using (new System.Threading.Timer(_ =>
            {
                lock (ticks)
                try
                {
                    // Takes a snapshot of the visible forms, because they close on other threads;
                    // a change during enumeration throws InvalidOperationException, which is
                    // caught below.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        ticks[form] = ticks.TryGetValue(form, out int n) ? n + 1 : 1;
                        // Acting only on the second sighting handles each form once, and later
                        // ticks skip it.
                        if (ticks[form] != 2) continue;
                        // Forms that have this private field are treated as message boxes, and all
                        // other forms as dialogs.
                        var text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        if (text != null)
                        {
                            // Mono 不关闭已禁用的窗体：对话框在消息框之后调用 Close，先让它可用
                            messages.Add((string)text.GetValue(form));
                            foreach (Form owner in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) owner.BeginInvoke((Action)(() => owner.Enabled = true));
                            form.BeginInvoke((Action)form.Close);
                        }
                        else form.BeginInvoke(queue.Count > 0 ? queue.Dequeue() : f => f.Close(), form);
                    }
                }
                catch (InvalidOperationException)
                {
                    // 窗体在查看时已关闭，下一个周期再看
                }
            }, null, 50, 50))
            {
                // Single throws unless exactly one button has the label. Invoke blocks until the
                // handler returns, together with any modal dialogs it opens, and only then is the
                // timer disposed.
                OnUi(() => { Globals.Ribbons.Ribbon1.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<RibbonButton>().Single(b => b.Label == label).PerformClick(); return 0; });
            }
            lock (ticks) return messages;
        }

        /// <summary>点击“确定”</summary>
        public static void Confirm(Form form) => Press(form, "确定");

        /// <summary>依次填写窗体的输入框（下拉列表选中该项），再点击文字为 button 的按钮</summary>
        public static void Press(Form form, string button, params string[] values)
        {
            // Inputs are filled by position, in the order of the form's Controls collection;
            // passing more values than there are inputs throws.
            var inputs = form.Controls.Cast<Control>().Where(c => c is TextBox || c is ComboBox).ToList();
            for (int i = 0; i < values.Length; i++)
            {
                if (inputs[i] is ComboBox list) list.SelectedItem = values[i]; else inputs[i].Text = values[i];
            }
            form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
        }

        /// <summary>
        /// index is 1-based, as in Word's Paragraphs collection.
        /// </summary>
        public static string Paragraph(Word.Document doc, int index) => doc.Paragraphs[index].Range.Text.TrimEnd('\r');
    }
}
