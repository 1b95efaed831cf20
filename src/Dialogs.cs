using System.Collections.Generic;
using System.Windows.Forms;

namespace WordTools_2010
{
    // 尚未实现的对话框（见各自的 issue）
    public class InsertSerialNumberForm : Form { public void SetStartPage(int startPage) { } }
    public class SetCaptionForm : Form { public void SetWordStyles(List<string> styles, int startPage) { } }
    public class SetTableBorderForm : Form { public void SetWordStyles(int startPage) { } }
    public class SetCellStyeForm : Form { public void SetWordStyles(int startPage) { } }
    public class SetImageSizeForm : Form { public void SetWordStyles(int startPage) { } }
}
