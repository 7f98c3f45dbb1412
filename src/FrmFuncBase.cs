using System.Windows.Forms;

namespace DataTrans
{
    /// <summary>
    /// 功能窗体基类
    /// </summary>
    public class FrmFuncBase : Form
    {
    }
}
