/*
 * Holds two text boxes, filter text then start page; callers fill them with SetFilterValue and
 * read them back in the same order from GetTextBoxValue, and the inherited button closes with OK.
 */
namespace WordTools_2010
{
    /// <summary>
    /// 样式筛选：筛选文本（以 '|' 分隔）和起始页
    /// </summary>
    public class SetFilterateForm : InputForm
    {
        public SetFilterateForm() : base("样式筛选", "确定", false, "样式筛选", "起始页")
        {
        }

        public void SetFilterValue(string filter, string startPage)
        {
            inputs[0].Text = filter;
            inputs[1].Text = startPage;
        }

        public string[] GetTextBoxValue()
        {
            return new string[] { inputs[0].Text, inputs[1].Text };
        }
    }
}
