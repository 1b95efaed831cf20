/*
 * One text box for the start page: callers put the current value in with SetFilterValue and read
 * the typed text back, unparsed, with GetTextBoxValue.
 */
namespace WordTools_2010
{
    /// <summary>
    /// 设置工作区起始页
    /// </summary>
    public class SetWorkspaceForm : InputForm
    {
        public SetWorkspaceForm() : base("设置起始页", "确定", false, "起始页")
        {
        }

        public void SetFilterValue(string value)
        {
            inputs[0].Text = value;
        }

        public string GetTextBoxValue()
        {
            return inputs[0].Text;
        }
    }
}
