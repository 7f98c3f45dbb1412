namespace DataTrans
{
    partial class FrmMoreSet
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbBatchNums = new System.Windows.Forms.Label();
            this.txtBatchNums = new DataTrans.Com.TextBoxEx(this.components);
            this.chkIsDC = new System.Windows.Forms.CheckBox();
            this.btnOK = new DataTrans.Com.ButtonEx(this.components);
            this.btnCancel = new DataTrans.Com.ButtonEx(this.components);
            this.SuspendLayout();
            // 
            // lbBatchNums
            // 
            this.lbBatchNums.AutoSize = true;
            this.lbBatchNums.Location = new System.Drawing.Point(20, 23);
            this.lbBatchNums.Name = "lbBatchNums";
            this.lbBatchNums.Text = "每批导入数量：";
            // 
            // txtBatchNums
            // 
            this.txtBatchNums.Location = new System.Drawing.Point(120, 20);
            this.txtBatchNums.Name = "txtBatchNums";
            this.txtBatchNums.Size = new System.Drawing.Size(100, 21);
            this.txtBatchNums.TabIndex = 0;
            this.txtBatchNums.TextType = 1;
            // 
            // chkIsDC
            // 
            this.chkIsDC.AutoSize = true;
            this.chkIsDC.Location = new System.Drawing.Point(22, 55);
            this.chkIsDC.Name = "chkIsDC";
            this.chkIsDC.TabIndex = 1;
            this.chkIsDC.Text = "源库与目标库在同一服务器时直接复制";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(60, 92);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(150, 92);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmMoreSet
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(290, 135);
            this.Controls.Add(this.lbBatchNums);
            this.Controls.Add(this.txtBatchNums);
            this.Controls.Add(this.chkIsDC);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMoreSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "更多设置";
            this.Load += new System.EventHandler(this.FrmMoreSet_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label lbBatchNums;
        private DataTrans.Com.TextBoxEx txtBatchNums;
        private System.Windows.Forms.CheckBox chkIsDC;
        private DataTrans.Com.ButtonEx btnOK;
        private DataTrans.Com.ButtonEx btnCancel;
    }
}
