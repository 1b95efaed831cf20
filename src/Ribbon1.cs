/**
 * 工具栏
 */

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using Pinyin4net.Format;
using Pinyin4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;
using System.ComponentModel;

namespace WordTools_2010
{
    public partial class Ribbon1
    {
        /// <summary>
        /// 工作区起始页
        /// </summary>
        private int startPage = 1;

        /// <summary>
        /// 样式筛选文本，以及由它拆分出的筛选列表（为空时不筛选）
        /// </summary>
        private string filterValue = "";
        /// <summary>
        /// Read by GetStyles when style lists are built, and an empty array means no filtering.
        /// SetStyleFilterClosed fills it by splitting the filter text on '|', so "标题|正文" gives two
        /// entries. A cleared filter text splits to one empty entry, and that entry matches every
        /// style name in RelatedStyle. So after the filter is cleared, the list shows all non-table
        /// styles, as it does when no filter is set.
        /// </summary>
        private string[] filterList = new string[0];

        /// <summary>
        /// Win32 lookup of a top-level window by class name; a null window name matches any title.
        /// Each dialog-opening handler uses the returned handle only to pick the screen it centres
        /// its form on.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Nothing is set up on load; startPage, filterValue and filterList begin from their field
        /// initializers.
        /// </summary>
        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {

        }

        /// <summary>
        /// 判断Paragraph对象是否为单行的图片段落
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public bool IsSingleLineImageParagraph(Word.Paragraph para)
        {
            // Trim strips the paragraph mark, so only one character may remain. It must come with
            // exactly one inline shape, so the paragraph holds a lone inline picture and no other
            // text. Floating shapes are not in InlineShapes and do not count here.
            if(para.Range.Text.Trim().Length == 1 && para.Range.InlineShapes.Count == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断Paragraph对象是否为单行段落
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        private bool IsSingleLine(Word.Paragraph para)
        {
            // Trim removes the trailing paragraph mark, so only breaks inside the text count. A
            // paragraph with no inner "\r", "\n" or "\v" (Word's manual line break) counts as
            // single-line.
            string text = para.Range.Text.Trim();
            // Trim also drops leading and trailing "\v" and "\n". A break counts only when text
            // follows it, so "图1\v说明" is multi-line but "图1\v" is single-line.
            return !text.Contains("\r") && !text.Contains("\n") && !text.Contains("\v");
        }

        /// <summary>
        /// 判断是否以交叉索引引用开始
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        private bool StartsWithCrossReference(Word.Paragraph para)
        {
            // The whole paragraph range is scanned, so a matching field anywhere in the paragraph
            // counts, not only one at its start.
            var range = para.Range;
            var fields = range.Fields;
            // The loop stops at the first matching field. A paragraph with no fields returns false
            // without any type checks.
            foreach (Field field in fields)
            {
                // SEQ fields are what Word inserts for caption numbers, and REF fields are
                // cross-references. Either type alone is enough for a true result.
                if(field.Type == WdFieldType.wdFieldSequence || field.Type == WdFieldType.wdFieldRef)
                {
                    return true;
                }
            }
            // Reached when the paragraph has no fields, or only fields of other types such as PAGE
            // or TOC.
            return false;
        }

        /// <summary>
        /// 判断Paragraph对象是否为表格解释说明
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public bool IsTableNodeParagraph(Word.Paragraph para)
        {
            // The && chain short-circuits, so the field scan runs only for paragraphs that already
            // start with "表" and have no inner break. Example: "表3-1 参数" with a SEQ field returns
            // true, and the same text without any field returns false.
            if (para.Range.Text.StartsWith("表") && IsSingleLine(para) && StartsWithCrossReference(para))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断Paragraph对象是否为图片解释说明
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public bool IsImageNodeParagraph(Word.Paragraph para)
        {
            // The same three tests as IsTableNodeParagraph, with "图" as the prefix. For example,
            // "图2-4 流程" with a SEQ field is an image caption.
            if (para.Range.Text.StartsWith("图") && IsSingleLine(para) && StartsWithCrossReference(para))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断Paragraph对象是否为图片解释或者为表格解释
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public bool IsNodeParagraph(Word.Paragraph para)
        {
            // The checks are the same as IsTableNodeParagraph and IsImageNodeParagraph combined. The
            // field scan runs before the prefix test, so a paragraph with fields is scanned even
            // if its prefix fails.
            if (IsSingleLine(para) && StartsWithCrossReference(para))
            {
                // Either prefix passes, so a paragraph beginning with "图" or "表" that passed both
                // earlier checks is a caption of some kind.
                if (para.Range.Text.StartsWith("图") || para.Range.Text.StartsWith("表"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否存在相关样式的方法
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="name_list"></param>
        /// <returns></returns>
        private Boolean RelatedStyle(String styleName, String[] name_list)
        {
            // An empty name_list never enters the loop and returns false. GetStyles avoids that
            // case by taking its unfiltered branch when the list is empty.
            foreach (String name in name_list)
            {
                // This is an ordinal, case-insensitive substring test. "heading" matches "Heading
                // 1" and "My HEADING", and an empty entry matches any name because IndexOf("")
                // returns 0.
                if (styleName.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 返回Word中的样式名称列表的方法
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="filterList">筛选列表</param>
        /// <returns></returns>
        private List<String> GetStyles(Word.Document doc,String[] filterList)
        {
            // A fresh list is built on each call, so it reflects the document's styles and the
            // filter at the moment of the click.
            List<String> stylelist = new List<String>();

            // With no filter entries every non-table style is listed; otherwise a style is kept
            // only if one entry occurs in its local name.
            if (filterList.Length != 0)
            {
                foreach(Word.Style style in doc.Styles)
                {
                    // Table styles are skipped here and in the unfiltered branch, so no returned
                    // list ever holds a table style.
                    if (style.Type == Word.WdStyleType.wdStyleTypeTable) continue;

                    // NameLocal is the name in the UI language, so filter text must match the
                    // names the user sees. For example, on a Chinese UI "标题" matches "标题 1" but
                    // not "Heading 1".
                    if (RelatedStyle(style.NameLocal, filterList))
                    {
                        stylelist.Add(style.NameLocal);
                    }
                }
            }
            else
            {
                foreach (Word.Style style in doc.Styles)
                {
                    if (style.Type == Word.WdStyleType.wdStyleTypeTable) continue;

                    // The order of the list follows Word's enumeration of doc.Styles.
                    stylelist.Add(style.NameLocal);
                }
            }
            return stylelist;
        }

        /// <summary>
        /// 设置起始页后关闭窗体后发生的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetSelectFilterClosed(object sender, FormClosedEventArgs e)
        {
            // startPage takes the text box's value only when the form was closed with 确定 and
            // the value is a whole number; otherwise the start page stays as it was.
            SetWorkspaceForm form = (SetWorkspaceForm)sender;
            if (form.DialogResult != DialogResult.OK) return;
            string value = form.GetTextBoxValue();
            // TryParse accepts any whole number in Int32 range, including 0 or negative values.
            // "12" sets 12, while "", "1.5" or "三" keep the previous value.
            if (int.TryParse(value, out int page)) startPage = page;
        }

        /// <summary>
        /// 去除字符串开头的非汉字字符
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static string RemoveNonChineseAtStart(string input)
        {
            // i is declared outside the loop so its final value survives. If no character is
            // Chinese, i ends equal to input.Length.
            int i = 0;

            for (i = 0; i < input.Length; i++)
            {
                if (IsChinese(input[i]))
                {
                    break;
                }
            }

            // When no Chinese character exists, Substring(input.Length) returns "". Only the start
            // is trimmed, so "1.2 数据A库" becomes "数据A库" and the "A" stays.
            return input.Substring(i);
        }

        /// <summary>
        /// 将字符串转换为大写拼音首字母
        /// </summary>
        /// <param name="input">中文字符串</param>
        /// <returns>返回大写拼音首字母字符串</returns>
        private static string ConvertToPinyin(string input)
        {
            // The tone is dropped so each reading is plain letters, and its first character is the
            // initial letter.
            HanyuPinyinOutputFormat format = new HanyuPinyinOutputFormat();
            format.ToneType = HanyuPinyinToneType.WITHOUT_TONE;

            string result = "";
            foreach (char c in input)
            {
                // A character with several readings yields several strings, and only the first of
                // them is used. If no reading comes back (null or an empty array), the else branch
                // keeps the character itself.
                var pinyinArray = PinyinHelper.ToHanyuPinyinStringArray(c, format);
                if (pinyinArray != null && pinyinArray.Length > 0)
                {
                    // pinyinArray[0][0] is the first letter of the first reading; "数" gives 's'.
                    result += pinyinArray[0][0].ToString();
                }
                else
                {
                    result += c.ToString(); // 如果没有拼音，则保留原字符
                }
            }

            // Upper-casing runs last, so kept Latin letters are raised too. "数据a库" becomes "sjak"
            // and then "SJAK".
            return result.ToUpper(); // 转换为大写
        }

        /// <summary>
        /// 判断一个字符是否是中文
        /// </summary>
        /// <param name="c">要判断的字符</param>
        /// <returns>如果是中文则返回true</returns>
        private static bool IsChinese(char c)
        {
            // The test covers only the basic CJK Unified Ideographs block, U+4E00 to U+9FFF.
            // Extension characters and Chinese punctuation such as '，' or '。' do not count as
            // Chinese.
            return c >= 0x4E00 && c <= 0x9FFF;
        }

        /// <summary>
        /// 设置样式筛选后的业务逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetStyleFilterClosed(object sender, FormClosedEventArgs e)
        {
            // This runs on every close of the filter dialog, including cancel; only an OK close
            // changes any state.
            SetFilterateForm form = (SetFilterateForm)sender;
            if (form.DialogResult != DialogResult.OK) return;
            // The array is read at indexes 0 and 1: the first is the filter text and the second is
            // the start page text.
            string[] formdata = form.GetTextBoxValue();
            string value1 = formdata[0];
            string value2 = formdata[1];

            // The raw text is kept so ClickStyleFilter can prefill the dialog with it next time.
            // filterList is the split form that GetStyles uses.
            filterValue = value1;
            // Split keeps empty entries, so "标题||正文" gives three entries, and the empty middle one
            // matches every style.
            filterList = value1.Split('|');

            // This is the same conversion as in SetSelectFilterClosed, so either dialog can change
            // the start page passed to every other form.
            if (int.TryParse(value2, out int page)) startPage = page;
        }

        /// <summary>
        /// 检查程序是否注册
        /// </summary>
        /// <returns>true注册，false未注册</returns>
        private Boolean CheckRegistration()
        {
            // When the static flag is set, no dialog appears and the caller's action goes ahead.
            if (ThisAddIn.ActivationType)
            {
                return true;
            }
            else
            {
                // Only unregistered use reaches here; the register dialog is built fresh on each
                // blocked click.
                RegisterForm register_form = new RegisterForm();

                // 获取当前激活的文档
                Document document = Globals.ThisAddIn.Application.ActiveDocument;

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                // This centres the form in the working area of the screen that holds the found
                // window. For example, a 1920x1040 area at Left 0 and a 400x300 form give X =
                // (1920-400)/2 + 0 = 760 and Y = (1040-300)/2 + 0 = 370.
                int formX = (screenBounds.Width - register_form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - register_form.Height) / 2 + screenBounds.Top;

                // Manual is needed, otherwise the Location set below is ignored and Windows places
                // the form by its own rule.
                register_form.StartPosition = FormStartPosition.Manual;
                register_form.Location = new Point(formX, formY);

                // 显示窗体
                register_form.ShowDialog();
                // false is returned whatever the register dialog's outcome. The button that called
                // this does nothing on this click and has to be clicked again.
                return false;
            }
        }

        /// <summary>
        /// 添加表格节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void select_table_button_Click(object sender, RibbonControlEventArgs e)
        {
            // Every action button follows this order: registration check, placement on the Word
            // window's screen, handing over state, then a modal ShowDialog.
            if (CheckRegistration())
            {
                SelectTabelForm form_instance = new SelectTabelForm();

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                // On a second monitor whose working area starts at Left 1920, the same 400-wide
                // form in a 1920-wide area lands at X = 760 + 1920 = 2680.
                int formX = (screenBounds.Width - form_instance.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form_instance.Height) / 2 + screenBounds.Top;

                form_instance.StartPosition = FormStartPosition.Manual;
                form_instance.Location = new Point(formX, formY);

                // The current workspace start page is passed before the form is shown, so the form
                // starts with the value last set by either settings dialog.
                form_instance.SetStartPage(startPage);

                // 显示窗体
                form_instance.ShowDialog();
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Result is expected to be a TaskResult carrying the loading form to close and the
            // message to show.
            TaskResult result = e.Result as TaskResult;
            // The loading form is closed before screen updating resumes and before the message box
            // appears, so the box is not hidden behind it.
            result.LoadingForm.Close();
            string tip = result.Tip;

            // 打开屏幕更新
            Globals.ThisAddIn.Application.ScreenUpdating = true;

            // A null Tip is shown as an empty message rather than being passed on as null.
            MessageBox.Show(tip ?? "", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 表格题注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void select_table_title_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // This handler opens a different form, but placement and the start-page hand-over
                // are the same as for the table button.
                SelectTabelTitleForm form_instance = new SelectTabelTitleForm();

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form_instance.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form_instance.Height) / 2 + screenBounds.Top;

                form_instance.StartPosition = FormStartPosition.Manual;
                form_instance.Location = new Point(formX, formY);

                // The form gets only the start page here, not the style list that the
                // style-setting buttons pass.
                form_instance.SetStartPage(startPage);

                // 显示窗体
                form_instance.ShowDialog();
            }
        }

        /// <summary>
        /// 表格表题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void select_table_caption_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // Same flow as the other table buttons; only the form type differs.
                SelectTabelCaptionForm form_instance = new SelectTabelCaptionForm();

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form_instance.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form_instance.Height) / 2 + screenBounds.Top;

                form_instance.StartPosition = FormStartPosition.Manual;
                form_instance.Location = new Point(formX, formY);

                form_instance.SetStartPage(startPage);

                // 显示窗体
                form_instance.ShowDialog();
            }
        }

        /// <summary>
        /// 添加图像节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void select_image_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // Image buttons follow the same flow and pass only the start page.
                SelectImageForm form_instance = new SelectImageForm();

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form_instance.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form_instance.Height) / 2 + screenBounds.Top;

                form_instance.StartPosition = FormStartPosition.Manual;
                form_instance.Location = new Point(formX, formY);

                form_instance.SetStartPage(startPage);

                // 显示窗体
                form_instance.ShowDialog();
            }
        }

        /// <summary>
        /// 图像题注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void select_image_caption_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // Same centring and start-page hand-over as the other image button.
                SelectImageCaptionForm form_instance = new SelectImageCaptionForm();

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form_instance.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form_instance.Height) / 2 + screenBounds.Top;

                form_instance.StartPosition = FormStartPosition.Manual;
                form_instance.Location = new Point(formX, formY);

                form_instance.SetStartPage(startPage);

                // 显示窗体
                form_instance.ShowDialog();
            }
        }

        /// <summary>
        /// 公式题注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void select_formula_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // Same flow as the caption buttons; the form type decides what happens after it
                // opens.
                SelectFormulaForm form_instance = new SelectFormulaForm();

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form_instance.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form_instance.Height) / 2 + screenBounds.Top;

                form_instance.StartPosition = FormStartPosition.Manual;
                form_instance.Location = new Point(formX, formY);

                form_instance.SetStartPage(startPage);

                // 显示窗体
                form_instance.ShowDialog();
            }
        }

        /// <summary>
        /// 设置起始页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void set_workspace_start_page(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                SetWorkspaceForm form = new SetWorkspaceForm();
                // The text box is prefilled with the current value, "1" until the user changes it.
                form.SetFilterValue(startPage.ToString());

                // 获取当前激活的文档
                Document document = Globals.ThisAddIn.Application.ActiveDocument;

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form.Height) / 2 + screenBounds.Top;

                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(formX, formY);

                // The handler is attached before ShowDialog, which blocks. startPage is therefore
                // updated by the time this click handler returns. The handler runs on every close,
                // including cancel, and then leaves startPage as it was.
                form.FormClosed += new FormClosedEventHandler(SetSelectFilterClosed);

                // 显示窗体
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 设置章节标题样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void set_title_style_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // The style-setting buttons differ from the caption buttons by also passing a
                // style list built from the active document.
                SetTitileStyleForm form = new SetTitileStyleForm();

                // 获取当前激活的文档
                Document document = Globals.ThisAddIn.Application.ActiveDocument;

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form.Height) / 2 + screenBounds.Top;

                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(formX, formY);

                // GetStyles applies the current filterList, so the styles offered here depend on
                // the last OK close of the style filter dialog.
                List<string> styleList = GetStyles(document, filterList);

                // The style list and start page are both passed before ShowDialog, because the
                // form is modal and cannot be fed afterwards.
                form.SetWordStyles(styleList, startPage);

                // 显示窗体
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 设置正文样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void set_text_style_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // Same flow as the title style button: the filtered style list plus the start
                // page.
                SetTextStyleForm form = new SetTextStyleForm();

                // 获取当前激活的文档
                Document document = Globals.ThisAddIn.Application.ActiveDocument;

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form.Height) / 2 + screenBounds.Top;

                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(formX, formY);

                // The list is built again on each click, so styles added to the document since the
                // last click appear.
                List<string> styleList = GetStyles(document, filterList);

                form.SetWordStyles(styleList, startPage);

                // 显示窗体
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 设置正文图片样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void set_image_style_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // Same flow as the other style buttons, with the image style form.
                SetImageStyleForm form = new SetImageStyleForm();

                // 获取当前激活的文档
                Document document = Globals.ThisAddIn.Application.ActiveDocument;

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form.Height) / 2 + screenBounds.Top;

                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(formX, formY);

                List<string> styleList = GetStyles(document, filterList);

                form.SetWordStyles(styleList, startPage);

                // 显示窗体
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 设置正文表格样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void set_table_style_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // Table styles are never in styleList, so this form gets paragraph and character
                // styles like the others.
                SetTableStyleForm form = new SetTableStyleForm();

                // 获取当前激活的文档
                Document document = Globals.ThisAddIn.Application.ActiveDocument;

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form.Height) / 2 + screenBounds.Top;

                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(formX, formY);

                List<string> styleList = GetStyles(document, filterList);

                form.SetWordStyles(styleList, startPage);

                // 显示窗体
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 设置表格边框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void set_table_border_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // Only the start page is passed here; unlike the style buttons, no style list is
                // built.
                SetTableBorderForm form = new SetTableBorderForm();

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form.Height) / 2 + screenBounds.Top;

                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(formX, formY);

                // This overload receives the start page alone.
                form.SetWordStyles(startPage);

                // 显示窗体
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 设置表格单元格样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void set_cell_style_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // Same flow as the table border button: no style list, start page only.
                SetCellStyeForm form = new SetCellStyeForm();

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form.Height) / 2 + screenBounds.Top;

                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(formX, formY);

                form.SetWordStyles(startPage);

                // 显示窗体
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 设置题注样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void set_caption_style_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // The form type here is SetFormulaStyleForm; it receives the filtered style list
                // and the start page.
                SetFormulaStyleForm form = new SetFormulaStyleForm();

                // 获取当前激活的文档
                Document document = Globals.ThisAddIn.Application.ActiveDocument;

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form.Height) / 2 + screenBounds.Top;

                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(formX, formY);

                // The same filter applies here as to the other style buttons, so one filter
                // setting narrows every style list.
                List<string> styleList = GetStyles(document, filterList);

                form.SetWordStyles(styleList, startPage);

                // 显示窗体
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 拼音简化助手
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplified_spelling_button_Click(object sender, RibbonControlEventArgs e)
        {
            // Clipboard.GetText gives an empty string when the clipboard holds no text. If no
            // Chinese character is found, the trimmed text is empty too, and the clipboard is left
            // as it is. Example: "3.1 数据库设计" trims to "数据库设计" and becomes "SJKSJ".
            if (CheckRegistration())
            {
                // Clipboard calls can throw, for example when another process holds the clipboard
                // open.
                try
                {
                    // 从剪贴板获取文本
                    string chineseText = Clipboard.GetText();

                    // 对文本进行预处理，确保相关逻辑正常进行
                    chineseText = RemoveNonChineseAtStart(chineseText);

                    // 将获取的中文文本转换为大写拼音
                    string pinyinText = ConvertToPinyin(chineseText);

                    // 将拼音文本覆盖粘贴至剪贴板
                    if (pinyinText.Length > 0) Clipboard.SetText(pinyinText);
                }
                catch
                {
                    // Any failure leaves the clipboard empty.
                    Clipboard.Clear();
                }
            }
        }

        /// <summary>
        /// 方框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void insert_box_button_Click(object sender, RibbonControlEventArgs e)
        {
            // Each symbol button writes one character at the selection; the form-based steps are
            // not used.
            if (CheckRegistration())
            {
                Word.Application wordApp = Globals.ThisAddIn.Application;

                Word.Document wordDoc = wordApp.ActiveDocument;

                // Setting Text on the selection's range replaces any selected text, or inserts at
                // the cursor when nothing is selected.
                Word.Range range = wordApp.Selection.Range;

                // 空白方框
                char emptyCheckBox = '☐';

                // 将空白方框赋值到文档当前位置
                range.Text = emptyCheckBox.ToString();
            }
        }

        /// <summary>
        /// 方框对
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void insert_box_yes_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                Word.Application wordApp = Globals.ThisAddIn.Application;

                Word.Document wordDoc = wordApp.ActiveDocument;

                // Same insertion as the empty box button, with the checked box character.
                Word.Range range = wordApp.Selection.Range;

                // 打勾方框
                char checkedCheckBox = '☑';

                // 将打勾方框赋值到文档当前位置
                range.Text = checkedCheckBox.ToString();
            }
        }

        /// <summary>
        /// 叉方框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void insert_box_no_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                Word.Application wordApp = Globals.ThisAddIn.Application;

                Word.Document wordDoc = wordApp.ActiveDocument;

                // Same insertion, with the crossed box character.
                Word.Range range = wordApp.Selection.Range;

                // 打叉方框
                char crossedCheckBox = '☒';

                // 将打叉方框赋值到文档当前位置
                range.Text = crossedCheckBox.ToString();
            }
        }

        /// <summary>
        /// 空圆
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void insert_zero_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                Word.Application wordApp = Globals.ThisAddIn.Application;

                Word.Document wordDoc = wordApp.ActiveDocument;

                // Same insertion, with the hollow circle character.
                Word.Range range = wordApp.Selection.Range;

                // 空心圆
                char emptyCircle = '○';

                // 将空心圆赋值到文档当前位置
                range.Text = emptyCircle.ToString();
            }
        }

        /// <summary>
        /// 对号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void insert_yes_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                Word.Application wordApp = Globals.ThisAddIn.Application;

                Word.Document wordDoc = wordApp.ActiveDocument;

                // Same insertion, with the check mark character.
                Word.Range range = wordApp.Selection.Range;

                // 对号
                char checkMark = '√';

                // 将对号赋值到文档当前位置
                range.Text = checkMark.ToString();
            }
        }

        /// <summary>
        /// 叉号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void insert_no_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                Word.Application wordApp = Globals.ThisAddIn.Application;

                Word.Document wordDoc = wordApp.ActiveDocument;

                // Same insertion, with the cross character.
                Word.Range range = wordApp.Selection.Range;

                // 叉号
                char xMark = '☓';

                // 将叉号赋值到文档当前位置
                range.Text = xMark.ToString();
            }
        }

        /// <summary>
        /// 插入序号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void insert_serial_number_button_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // This button follows the dialog flow and passes only the start page.
                InsertSerialNumberForm form_instance = new InsertSerialNumberForm();

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form_instance.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form_instance.Height) / 2 + screenBounds.Top;

                form_instance.StartPosition = FormStartPosition.Manual;
                form_instance.Location = new Point(formX, formY);

                form_instance.SetStartPage(startPage);

                // 显示窗体
                form_instance.ShowDialog();
            }
        }

        /// <summary>
        /// 样式筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickStyleFilter(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                SetFilterateForm form = new SetFilterateForm();
                // Both text boxes are prefilled: the last filter text (empty at first) and the
                // current start page.
                form.SetFilterValue(filterValue,startPage.ToString());

                // 获取当前激活的文档
                Document document = Globals.ThisAddIn.Application.ActiveDocument;

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form.Height) / 2 + screenBounds.Top;

                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(formX, formY);

                // The handler is attached before the modal ShowDialog, so filterList and startPage
                // are updated by the time this click handler returns.
                form.FormClosed += new FormClosedEventHandler(SetStyleFilterClosed);

                // 显示窗体
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 调整图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageSizeButton_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // Only the start page is passed, as with the other table and image layout forms.
                SetImageSizeForm form = new SetImageSizeForm();

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form.Height) / 2 + screenBounds.Top;

                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(formX, formY);

                form.SetWordStyles(startPage);

                // 显示窗体
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 批量题注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CaptionButton_Click(object sender, RibbonControlEventArgs e)
        {
            if (CheckRegistration())
            {
                // Batch captions are also offered the filtered style list, like the style-setting
                // buttons.
                SetCaptionForm form = new SetCaptionForm();

                // 获取当前激活的文档
                Document document = Globals.ThisAddIn.Application.ActiveDocument;

                // 获取Word应用程序实例的句柄 
                IntPtr hwnd = FindWindow("OpusApp", null);

                Screen currentScreen = Screen.FromHandle(hwnd);
                Rectangle screenBounds = currentScreen.WorkingArea;

                int formX = (screenBounds.Width - form.Width) / 2 + screenBounds.Left;
                int formY = (screenBounds.Height - form.Height) / 2 + screenBounds.Top;

                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(formX, formY);

                // Table styles are excluded and the current filter is applied, as for every other
                // style list.
                List<string> styleList = GetStyles(document, filterList);

                form.SetWordStyles(styleList, startPage);

                // 显示窗体
                form.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose; the base call runs in
            // both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 后台任务的执行结果
        /// </summary>
        public class TaskResult
        {
            /// <summary>
            /// Worker_RunWorkerCompleted closes this form when the background task ends.
            /// </summary>
            public Form LoadingForm { get; set; }

            /// <summary>
            /// The text shown in the information box; null is shown as an empty message.
            /// </summary>
            public string Tip { get; set; }
        }
    }
}
