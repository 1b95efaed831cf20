/*
 * Resizes every inline picture that starts at or after the workspace start to the typed width in
 * centimetres and reports how many it changed. Floating shapes are not in InlineShapes and stay as
 * they are; a width that does not parse or is not positive keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace WordTools_2010
{
    /// <summary>
    /// 调整图片：起始页起的每张内嵌图片锁定纵横比，宽度设为输入的厘米数，高度随之改变
    /// </summary>
    public class SetImageSizeForm : InputForm
    {
        public SetImageSizeForm() : base("调整图片", "确定", false, "宽度（厘米）")
        {
        }

        public void SetWordStyles(int startPage)
        {
            SetStartPage(startPage);
        }

        protected override void button1_Click(object sender, EventArgs e)
        {
            if (!float.TryParse(inputs[0].Text, out float width) || width <= 0)
            {
                MessageBox.Show("请输入正确的图片宽度！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Word.Application app = Globals.ThisAddIn.Application;
            Word.Document doc = app.ActiveDocument;
            int start = StartOfWorkspace(doc);
            int count = 0;
            foreach (Word.InlineShape shape in doc.InlineShapes)
            {
                if (shape.Range.Start >= start)
                {
                    // Set before Width: while unlocked, changing Width leaves Height as it was.
                    shape.LockAspectRatio = MsoTriState.msoTrue;
                    // Width is in points: 15 cm gives 15 × 72 / 2.54 ≈ 425.2.
                    shape.Width = app.CentimetersToPoints(width);
                    count++;
                }
            }
            MessageBox.Show(String.Format("已调整工作区内{0}张图片的大小！", count), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            this.Close();
        }
    }
}
