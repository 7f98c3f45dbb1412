/*
 * Dialog for two settings in section CON of IniFile.FileName: the batch size and the IsDC flag.
 * Loading shows the stored batch size, or the constructor value when none is stored or it is not
 * positive. OK validates, writes both values and returns DialogResult.OK; Cancel only closes.
 */
using System;
using System.Windows.Forms;
using DataTrans.Com;

namespace DataTrans
{
    /// <summary>
    /// 更多设置：每批导入数量、同一服务器直接复制
    /// </summary>
    public partial class FrmMoreSet : Form
    {
        private int _iBatchNums;

        public FrmMoreSet(int batchNums)
        {
            InitializeComponent();
            _iBatchNums = batchNums;
        }

        private void FrmMoreSet_Load(object sender, EventArgs e)
        {
            // The default "0" fails the > 0 test, so a missing or invalid entry shows the value
            // passed to the constructor.
            int batchNums = SISString.TryInt(IniFile.GetLocalSysParam("CON", "batchNums", "0", IniFile.FileName));
            txtBatchNums.Text = (batchNums > 0 ? batchNums : _iBatchNums).ToString();
            chkIsDC.Checked = IniFile.GetLocalSysParam("CON", "IsDC", "0", IniFile.FileName) == "1";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int batchNums = SISString.TryInt(txtBatchNums.Text.Trim());
            // Empty, zero or unparsable input is refused; the designer's TextType 1 already limits
            // typing to digits.
            if (batchNums <= 0)
            {
                MessageBox.Show("请输入每批导入数量！");
                txtBatchNums.Focus();
                return;
            }
            IniFile.SetLocalSysParam("CON", "batchNums", batchNums.ToString(), IniFile.FileName);
            IniFile.SetLocalSysParam("CON", "IsDC", chkIsDC.Checked ? "1" : "0", IniFile.FileName);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing a modal dialog without a DialogResult makes ShowDialog return Cancel.
            this.Close();
        }
    }
}
