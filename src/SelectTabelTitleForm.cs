namespace WordTools_2010
{
    /// <summary>
    /// 选中起始页起的表格题注（SEQ 表），做法同 SelectImageCaptionForm
    /// </summary>
    public class SelectTabelTitleForm : SelectImageCaptionForm
    {
        public SelectTabelTitleForm() : base("表", "表格")
        {
        }
    }

    /// <summary>
    /// 选中起始页起的公式题注（SEQ 公式）
    /// </summary>
    public class SelectFormulaForm : SelectImageCaptionForm
    {
        public SelectFormulaForm() : base("公式", "公式")
        {
        }
    }
}
