/*
 * Selects, in one go, every caption of one kind from a chosen start page onward in the active Word
 * document. The constructor stores the SEQ label to match and the name used in messages, and
 * SetStartPage sets the start page before the click. The click handler marks each matching caption
 * paragraph as editable by everyone and then selects all editable ranges at once. It then removes
 * the marks, so only the multi-part selection remains, reports the count and closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WordTools_2010
{
    public class SelectImageCaptionForm : Form
    {
        /// <summary>
        /// Page handed to GoTo as the start; it stays 0 unless SetStartPage runs before the click.
        /// </summary>
        private int startPage;

        private IContainer components;
        private Label LoadingLabel;
        private ProgressBar progressBar;
        private Label PromptLabel;
        private Button button1;
        private PictureBox pictureBox;

        /// <summary>
        /// 题注的标签（SEQ 域的标签：图、表、公式）和它的名称
        /// </summary>
        private readonly string label;
        private readonly string name;

        /// <summary>
        /// The default form matches the SEQ label 图 and calls it 图片 in its messages.
        /// </summary>
        public SelectImageCaptionForm() : this("图", "图片")
        {
        }

        protected SelectImageCaptionForm(string label, string name)
        {
            InitializeComponent();
            LoadingLabel.Visible = false;
            PromptLabel.Text = String.Format("您接下来的操作，将选中工作区内所有{0}的题注！", name);
            this.label = label;
            this.name = name;
        }

        public void SetStartPage(int startPage)
        {
            this.startPage = startPage;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Disabling the form blocks a second click while Word is being walked.
            this.Enabled = false;
            //设定进度条表现形式，
            this.progressBar.Style = ProgressBarStyle.Marquee;                     //Marquee表现为滚动 
            //滚动速度
            this.progressBar.MarqueeAnimationSpeed = 30;                           //滚动速度
            //显示加载提示
            this.pictureBox.Visible = false;
            this.PromptLabel.Visible = false;
            this.LoadingLabel.Visible = true;
            // Word's objects belong to this UI thread, so the work runs here; the loading text is
            // painted first.
            this.Refresh();
            try
            {
                var doc = Globals.ThisAddIn.Application.ActiveDocument;
                object Unit = Microsoft.Office.Interop.Word.WdGoToItem.wdGoToPage;//定位种类：页
                object Direction = Microsoft.Office.Interop.Word.WdGoToDirection.wdGoToFirst;//从第一页起算
                object move = startPage;//目标页
                object targetPagePar = System.Reflection.Missing.Value;
                var startRange = doc.GoTo(ref Unit, ref Direction, ref move, ref targetPagePar);
                var app = Globals.ThisAddIn.Application;
                // Screen updating is turned back on in the finally and also in the catch, which
                // covers a failure in the delete just below, before the inner try begins.
                app.ScreenUpdating = false;
                int count = 0;

                object everyone = Microsoft.Office.Interop.Word.WdEditorType.wdEditorEveryone;
                // Clears editable ranges already in the document, so the select after the loop
                // picks up only the paragraphs marked in this run.
                doc.DeleteAllEditableRanges(ref everyone);

                try
                {
                    foreach (Microsoft.Office.Interop.Word.Field item in doc.Fields) {
                        if (item.Type == Microsoft.Office.Interop.Word.WdFieldType.wdFieldSequence) {
                            // Fields whose code paragraph starts before the range returned by GoTo
                            // are skipped.
                            if (item.Code.Paragraphs[1].Range.Start >= startRange.Start) {
                                var FieldContent = item.Code.Text.Trim();

                                // Only sequence fields with this form's label count as its captions;
                                // other SEQ labels are skipped.
                                if (FieldContent.StartsWith("SEQ " + label))
                                {
                                    // The label test is a prefix match on the trimmed code: with
                                    // label 图, SEQ 图 \* ARABIC passes and SEQ 表 \* ARABIC fails.
                                    // The whole paragraph is marked, so the caption text is
                                    // selected along with its number.
                                    Microsoft.Office.Interop.Word.Paragraph paragraph = item.Code.Paragraphs[1];
                                    paragraph.Range.Editors.Add(ref everyone);
                                    count++;
                                }
                            }
                        }
                    }
                }
                finally {

                    //选中文档中所有的编辑区域  wdEditorEveryone 为选择范围         
                    // In finally, so selecting, removing the marks and restoring screen updating
                    // happen even if the loop throws. The select must come before the delete.
                    doc.SelectAllEditableRanges(ref everyone);

                    //删除全部的编辑区域
                    doc.DeleteAllEditableRanges(ref everyone);
                    app.ScreenUpdating = true;
                } 

                // count is the number of matching fields; for example, three matches give
                // 已选中工作区内3个图片题注！ in the default form.
                MessageBox.Show(String.Format("已选中工作区内{0}个{1}题注！", count, name), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                Globals.ThisAddIn.Application.ScreenUpdating = true;
                MessageBox.Show("操作失败：" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after either message, so the form closes whether the run succeeded or failed.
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

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectImageCaptionForm));
            this.LoadingLabel = new Label();
            this.progressBar = new ProgressBar();
            this.PromptLabel = new Label();
            this.button1 = new Button();
            this.pictureBox = new PictureBox();
            ((ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // LoadingLabel
            // 
            this.LoadingLabel.AutoSize = true;
            this.LoadingLabel.Font = new Font("微软雅黑", 20F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.LoadingLabel.Location = new Point(153, 50);
            this.LoadingLabel.Name = "LoadingLabel";
            this.LoadingLabel.Size = new Size(192, 52);
            this.LoadingLabel.TabIndex = 0;
            this.LoadingLabel.Text = "加载中·····";
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(-1, 201);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(500, 13);
            this.progressBar.TabIndex = 20;
            // 
            // PromptLabel
            // 
            this.PromptLabel.AutoSize = true;
            this.PromptLabel.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.PromptLabel.Location = new Point(73, 50);
            this.PromptLabel.Name = "PromptLabel";
            this.PromptLabel.Size = new Size(424, 24);
            this.PromptLabel.TabIndex = 25;
            this.PromptLabel.Text = "您接下来的操作，将选中工作区内所有图片的题注！";
            // 
            // button1
            // 
            this.button1.Location = new Point(187, 161);
            this.button1.Name = "button1";
            this.button1.Size = new Size(125, 35);
            this.button1.TabIndex = 22;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // pictureBox
            // 
            this.pictureBox.Image = ((Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.InitialImage = null;
            this.pictureBox.Location = new Point(12, 29);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(60, 60);
            this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox.TabIndex = 23;
            this.pictureBox.TabStop = false;
            // 
            // SelectImageCaptionForm
            // 
            this.AutoScaleDimensions = new SizeF(9F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(498, 214);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.PromptLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.LoadingLabel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectImageCaptionForm";
            this.Text = "确认操作";
            ((ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
