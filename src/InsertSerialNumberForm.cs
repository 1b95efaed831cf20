/*
 * Checks the typed number and writes its circled digit over the current selection; invalid input
 * keeps the dialog open.
 */
using System;
using System.Windows.Forms;

namespace WordTools_2010
{
    /// <summary>
    /// 插入序号：在选区处插入带圈的数字 ① 至 ⑳
    /// </summary>
    public class InsertSerialNumberForm : InputForm
    {
        public InsertSerialNumberForm() : base("插入序号", "确定", false, "序号（1-20）")
        {
        }

        protected override void button1_Click(object sender, EventArgs e)
        {
            // The circled digits are consecutive characters, so 3 gives '①' + 2 = '③'; the 1–20
            // check keeps the result inside ① to ⑳.
            if (!int.TryParse(inputs[0].Text, out int number) || number < 1 || number > 20)
            {
                MessageBox.Show("请输入1到20之间的数字！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // 将带圈数字赋值到文档当前位置
            Globals.ThisAddIn.Application.Selection.Range.Text = ((char)('①' + number - 1)).ToString();
            this.Close();
        }
    }
}
