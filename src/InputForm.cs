/*
 * Builds a fixed-size dialog in code: one label and one input per label string, stacked 45 pixels
 * apart, with a single button underneath. Subclasses pass the title, button text and labels to the
 * protected constructor, reach each input by position through inputs, and override button1_Click
 * for their action; the base handler just closes with OK. StartOfWorkspace turns the stored
 * startPage into the document position where the workspace begins.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WordTools_2010
{
    /// <summary>
    /// 输入对话框：每行一个标签和一个输入框（文本框，或只能选择的下拉列表），下方一个按钮。
    /// 设置、激活、样式等对话框共用这一布局，按钮的动作由各自重写 button1_Click。
    /// </summary>
    public class InputForm : Form
    {
        /// <summary>
        /// 工作区起始页
        /// </summary>
        protected int startPage;

        private IContainer components;
        protected Control[] inputs;
        protected Button button1;

        protected InputForm(string title, string buttonText, bool lists, params string[] labels)
        {
            InitializeComponent(title, buttonText, lists, labels);
        }

        public void SetStartPage(int startPage)
        {
            this.startPage = startPage;
        }

        /// <summary>
        /// 起始页开头的位置
        /// </summary>
        protected int StartOfWorkspace(Microsoft.Office.Interop.Word.Document doc)
        {
            object Unit = Microsoft.Office.Interop.Word.WdGoToItem.wdGoToPage;
            object Direction = Microsoft.Office.Interop.Word.WdGoToDirection.wdGoToFirst;
            object move = startPage;
            object targetPagePar = System.Reflection.Missing.Value;
            return doc.GoTo(ref Unit, ref Direction, ref move, ref targetPagePar).Start;
        }

        protected virtual void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Row i sits at y = 30 + 45·i, so with two labels the button lands at y 120 and the client
        /// area is 400 × 175.
        /// </summary>
        private void InitializeComponent(string title, string buttonText, bool lists, string[] labels)
        {
            this.components = new Container();
            this.inputs = new Control[labels.Length];
            this.button1 = new Button();
            this.SuspendLayout();
            for (int i = 0; i < labels.Length; i++)
            {
                Label label = new Label();
                label.AutoSize = true;
                label.Location = new Point(30, 33 + 45 * i);
                label.Text = labels[i];
                this.inputs[i] = lists ? new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList } : (Control)new TextBox();
                this.inputs[i].Location = new Point(130, 30 + 45 * i);
                this.inputs[i].Size = new Size(240, 25);
                this.Controls.Add(label);
                this.Controls.Add(this.inputs[i]);
            }
            this.button1.Location = new Point(137, 30 + 45 * labels.Length);
            this.button1.Size = new Size(125, 35);
            this.button1.Text = buttonText;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.Controls.Add(this.button1);
            this.AutoScaleDimensions = new SizeF(9F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 85 + 45 * labels.Length);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = title;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
