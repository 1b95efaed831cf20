using Microsoft.Office.Tools.Ribbon;

namespace WordTools_2010
{
    public partial class Ribbon1 : RibbonBase
    {
        private System.ComponentModel.IContainer components = null;

        internal RibbonTab tab1;

        public Ribbon1() : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tab1 = this.Factory.CreateRibbonTab();
            this.tab1.Name = "tab1";
            this.tab1.Label = "WordTools";
            this.tab1.Groups.Add(CreateGroup("工作区", ("起始页", this.set_workspace_start_page), ("样式筛选", this.ClickStyleFilter)));
            this.tab1.Groups.Add(CreateGroup("选择", ("表格", this.select_table_button_Click), ("表格题注", this.select_table_title_button_Click),
                ("表格表题", this.select_table_caption_button_Click), ("图像", this.select_image_button_Click),
                ("图像题注", this.select_image_caption_button_Click), ("公式题注", this.select_formula_button_Click)));
            this.tab1.Groups.Add(CreateGroup("样式", ("章节标题", this.set_title_style_button_Click), ("正文", this.set_text_style_button_Click),
                ("正文图片", this.set_image_style_button_Click), ("正文表格", this.set_table_style_button_Click),
                ("表格边框", this.set_table_border_button_Click), ("单元格", this.set_cell_style_button_Click),
                ("题注样式", this.set_caption_style_button_Click)));
            this.tab1.Groups.Add(CreateGroup("工具", ("调整图片", this.ImageSizeButton_Click), ("批量题注", this.CaptionButton_Click),
                ("拼音简化", this.simplified_spelling_button_Click)));
            this.tab1.Groups.Add(CreateGroup("插入", ("方框", this.insert_box_button_Click), ("方框对", this.insert_box_yes_button_Click),
                ("叉方框", this.insert_box_no_button_Click), ("空圆", this.insert_zero_button_Click), ("对号", this.insert_yes_button_Click),
                ("叉号", this.insert_no_button_Click), ("插入序号", this.insert_serial_number_button_Click)));
            this.Name = "Ribbon1";
            this.Tabs.Add(this.tab1);
            this.Load += new RibbonUIEventHandler(this.Ribbon1_Load);
        }

        /// <summary>
        /// 创建功能区组，每个按钮的 Click 连接到其处理方法
        /// </summary>
        private RibbonGroup CreateGroup(string label, params (string label, RibbonControlEventHandler click)[] buttons)
        {
            RibbonGroup group = this.Factory.CreateRibbonGroup();
            group.Label = label;
            foreach (var (text, click) in buttons)
            {
                RibbonButton button = this.Factory.CreateRibbonButton();
                button.Label = text;
                button.Click += click;
                group.Items.Add(button);
            }
            return group;
        }
    }
}
