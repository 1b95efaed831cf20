/*
 * Passes the trimmed code to Licensing.LicenseServer.Activate and, only when it accepts, sets the
 * static ThisAddIn.ActivationType flag and closes; an empty or rejected code just shows a message
 * and leaves the dialog open.
 */
using System;
using System.Windows.Forms;

namespace WordTools_2010
{
    /// <summary>
    /// 激活：激活码交给授权服务器验证，通过后才可使用各项功能
    /// </summary>
    public class RegisterForm : InputForm
    {
        public RegisterForm() : base("激活", "激活", false, "激活码")
        {
        }

        protected override void button1_Click(object sender, EventArgs e)
        {
            // Trimming first makes a code of spaces only count as empty.
            string code = inputs[0].Text.Trim();
            if (code == "")
            {
                MessageBox.Show("请输入激活码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (Licensing.LicenseServer.Activate(code))
            {
                ThisAddIn.ActivationType = true;
                MessageBox.Show("激活成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            else
            {
                MessageBox.Show("激活码无效！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
