/*
 * Selects, in one go, every paragraph that holds nothing but one inline picture, from a chosen
 * start page onward in the active Word document. The click handler finds the start range with GoTo
 * and clears existing everyone-editable ranges. It then takes each range from SelectRanges, passes
 * it to Mark and counts it. Afterwards all editable ranges are selected together and the marks are
 * removed, leaving a multi-part selection, and the count is reported. Subclasses change what gets
 * selected by overriding SelectRanges and Mark and by passing their own prompt and message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WordTools_2010
{
    public class SelectImageForm : Form
    {
        /// <summary>
        /// Page passed to GoTo as the start; it stays 0 unless SetStartPage runs before the click.
        /// </summary>
        private int startPage;

        private IContainer components;
        private Label LoadingLabel;
        private ProgressBar progressBar;
        private Label PromptLabel;
        private Button button1;
        private PictureBox pictureBox;

        /// <summary>
        /// 完成后的提示，{0} 为处理的数量
        /// </summary>
        private readonly string message;

        public SelectImageForm() : this("您接下来的操作，将选中工作区内所有的单行图片！", "已选中工作区内{0}个单行图片！")
        {
        }

        /// <summary>
        /// 子类（表格等）给出自己的说明和提示
        /// </summary>
        protected SelectImageForm(string prompt, string message)
        {
            InitializeComponent();
            LoadingLabel.Visible = false;
            PromptLabel.Text = prompt;
            this.message = message;
        }

        public void SetStartPage(int startPage)
        {
            this.startPage = startPage;
        }

        /// <summary>
        /// Returns true only when the paragraph's trimmed text is one character and it holds
        /// exactly one inline shape. A paragraph with just one picture and its paragraph mark trims
        /// to the picture's single character and passes, while a picture followed by caption text
        /// fails. Any error while reading returns false, so that paragraph is skipped.
        /// </summary>
        public bool IsSingleLineImageParagraph(Microsoft.Office.Interop.Word.Paragraph para)
        {
            try
            {
                if (para.Range.Text.Trim().Length == 1 && para.Range.InlineShapes.Count == 1)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 起始页起要处理的区域：每个单行图片段落
        /// </summary>
        protected virtual IEnumerable<Microsoft.Office.Interop.Word.Range> SelectRanges(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Range startRange)
        {
            // The method is lazy: shapes are read only as button1_Click enumerates them, so a Word
            // error here surfaces inside that loop's try and still reaches its finally. Each
            // paragraph is yielded at most once, because a paragraph with two shapes fails the
            // single-shape test.
            foreach (Microsoft.Office.Interop.Word.InlineShape iShape in doc.InlineShapes)
            {
                var paragraph = iShape.Range.Paragraphs[1];

                if (IsSingleLineImageParagraph(paragraph)) {
                    // Compares the shape's own start, not its paragraph's, with the start of the
                    // GoTo result.
                    if (iShape.Range.Start >= startRange.Start){
                        yield return paragraph.Range;
                    }
                }
            }
        }

        /// <summary>
        /// Marking the range editable for everyone adds it to the selection built after the loop.
        /// </summary>
        protected virtual void Mark(Microsoft.Office.Interop.Word.Range range)
        {
            object everyone = Microsoft.Office.Interop.Word.WdEditorType.wdEditorEveryone;
            range.Editors.Add(ref everyone);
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

                int count = 0;

                     
                var doc = Globals.ThisAddIn.Application.ActiveDocument;
                object Unit = Microsoft.Office.Interop.Word.WdGoToItem.wdGoToPage;//定位种类：页
                object Direction = Microsoft.Office.Interop.Word.WdGoToDirection.wdGoToFirst;//从第一页起算
                object move = startPage;//目标页
                object targetPagePar = System.Reflection.Missing.Value;
                var startRange = doc.GoTo(ref Unit, ref Direction, ref move, ref targetPagePar);

                object everyone = Microsoft.Office.Interop.Word.WdEditorType.wdEditorEveryone;
                // Clears editable ranges already in the document, so the select after the loop
                // holds only the ranges marked in this run.
                doc.DeleteAllEditableRanges(ref everyone); 

                try
                {
                    foreach (Microsoft.Office.Interop.Word.Range range in SelectRanges(doc, startRange))
                    {
                        Mark(range);
                        count++;
                    }
                }
                finally {
                    //选中文档中所有的编辑区域  wdEditorEveryone 为选择范围         
                    // In finally, so the marks are removed even if the loop throws. Must run before
                    // the delete below, which removes the ranges this selection is made from.
                    doc.SelectAllEditableRanges(ref everyone);

                    //删除全部的编辑区域
                    doc.DeleteAllEditableRanges(ref everyone);
                }
                // message fills {0} with count; for example, five pictures give 已选中工作区内5个单行图片！ in
                // the default form.
                MessageBox.Show(String.Format(message, count), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            catch (Exception ex)
            {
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectImageForm));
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
            this.PromptLabel.Location = new Point(78, 50);
            this.PromptLabel.Name = "PromptLabel";
            this.PromptLabel.Size = new Size(424, 24);
            this.PromptLabel.TabIndex = 25;
            this.PromptLabel.Text = "您接下来的操作，将选中工作区内所有的单行图片！";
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
            this.pictureBox.Location = new Point(17, 29);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(60, 60);
            this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox.TabIndex = 23;
            this.pictureBox.TabStop = false;
            // 
            // SelectImageForm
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
            this.Name = "SelectImageForm";
            this.Text = "确认操作";
            ((ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
