namespace DataTrans
{
    partial class FrmMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lbVersion = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.picMin = new System.Windows.Forms.PictureBox();
            this.lbBuildDate = new System.Windows.Forms.Label();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.lbTitle = new System.Windows.Forms.Label();
            this.pnlFrame = new System.Windows.Forms.Panel();
            this.tabMain = new DataTrans.Com.TabControlNav();
            this.tp2 = new System.Windows.Forms.TabPage();
            this.lbPromTip = new System.Windows.Forms.Label();
            this.buttonEx1 = new DataTrans.Com.ButtonEx(this.components);
            this.btnMore = new DataTrans.Com.ButtonEx(this.components);
            this.lbs5 = new System.Windows.Forms.Label();
            this.gbData = new System.Windows.Forms.GroupBox();
            this.chkbu14 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd19 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu13 = new DataTrans.Com.CheckBoxEx(this.components);
            this.btnSBuss = new DataTrans.Com.ButtonEx(this.components);
            this.chkbu12 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd18 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd17 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd16 = new DataTrans.Com.CheckBoxEx(this.components);
            this.btnSBaseCode = new DataTrans.Com.ButtonEx(this.components);
            this.chkbd9 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd8 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd7 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu11 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu10 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd14 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu5 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu9 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu8 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu7 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd15 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu6 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu4 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu3 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu2 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbu1 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd13 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd10 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd2 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd12 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd11 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd6 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd5 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd4 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd3 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkbd1 = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkBaseInfo = new DataTrans.Com.CheckBoxEx(this.components);
            this.chkBussData = new DataTrans.Com.CheckBoxEx(this.components);
            this.gbBuss = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.txtBDays = new DataTrans.Com.TextBoxEx(this.components);
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.lbs4_1 = new System.Windows.Forms.Label();
            this.btnConnect = new DataTrans.Com.ButtonEx(this.components);
            this.lbs3 = new System.Windows.Forms.Label();
            this.lbs4 = new System.Windows.Forms.Label();
            this.lbs2 = new System.Windows.Forms.Label();
            this.lbs1 = new System.Windows.Forms.Label();
            this.btnTrans = new DataTrans.Com.ButtonEx(this.components);
            this.gbConSet = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtDDB = new DataTrans.Com.TextBoxEx(this.components);
            this.label17 = new System.Windows.Forms.Label();
            this.txtDPwd = new DataTrans.Com.TextBoxEx(this.components);
            this.label8 = new System.Windows.Forms.Label();
            this.txtDLogin = new DataTrans.Com.TextBoxEx(this.components);
            this.label11 = new System.Windows.Forms.Label();
            this.txtDPort = new DataTrans.Com.TextBoxEx(this.components);
            this.label12 = new System.Windows.Forms.Label();
            this.cbbDPro = new System.Windows.Forms.ComboBox();
            this.txtDServer = new DataTrans.Com.TextBoxEx(this.components);
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtSDB = new DataTrans.Com.TextBoxEx(this.components);
            this.label16 = new System.Windows.Forms.Label();
            this.txtSPwd = new DataTrans.Com.TextBoxEx(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.txtSLogin = new DataTrans.Com.TextBoxEx(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.txtSPort = new DataTrans.Com.TextBoxEx(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.cbbSPro = new System.Windows.Forms.ComboBox();
            this.txtSServer = new DataTrans.Com.TextBoxEx(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tpTrans = new System.Windows.Forms.TabPage();
            this.btnReTransError = new DataTrans.Com.ButtonEx(this.components);
            this.btnExportLog = new DataTrans.Com.ButtonEx(this.components);
            this.label10 = new System.Windows.Forms.Label();
            this.lbl1 = new System.Windows.Forms.ListBox();
            this.pnlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            this.pnlFrame.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tp2.SuspendLayout();
            this.gbData.SuspendLayout();
            this.gbBuss.SuspendLayout();
            this.gbConSet.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tpTrans.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackgroundImage = global::DataTrans.Properties.Resources.Title_bar;
            this.pnlTitle.Controls.Add(this.lbVersion);
            this.pnlTitle.Controls.Add(this.label1);
            this.pnlTitle.Controls.Add(this.picMin);
            this.pnlTitle.Controls.Add(this.lbBuildDate);
            this.pnlTitle.Controls.Add(this.picClose);
            this.pnlTitle.Controls.Add(this.lbTitle);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(763, 72);
            this.pnlTitle.TabIndex = 0;
            this.pnlTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlTitle_MouseDown);
            this.pnlTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlTitle_MouseMove);
            // 
            // lbVersion
            // 
            this.lbVersion.AutoSize = true;
            this.lbVersion.BackColor = System.Drawing.Color.Transparent;
            this.lbVersion.ForeColor = System.Drawing.Color.White;
            this.lbVersion.Location = new System.Drawing.Point(549, 26);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(53, 12);
            this.lbVersion.TabIndex = 6;
            this.lbVersion.Text = "版本号：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(251, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 39);
            this.label1.TabIndex = 5;
            // 
            // picMin
            // 
            this.picMin.BackColor = System.Drawing.Color.Transparent;
            this.picMin.Cursor = System.Windows.Forms.Cursors.Default;
            this.picMin.Image = global::DataTrans.Properties.Resources.FromMin2;
            this.picMin.Location = new System.Drawing.Point(704, 1);
            this.picMin.Name = "picMin";
            this.picMin.Size = new System.Drawing.Size(26, 24);
            this.picMin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picMin.TabIndex = 4;
            this.picMin.TabStop = false;
            this.picMin.Click += new System.EventHandler(this.picMin_Click);
            this.picMin.MouseLeave += new System.EventHandler(this.picbtn_MouseLeave);
            this.picMin.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picbtn_MouseMove);
            // 
            // lbBuildDate
            // 
            this.lbBuildDate.AutoSize = true;
            this.lbBuildDate.BackColor = System.Drawing.Color.Transparent;
            this.lbBuildDate.ForeColor = System.Drawing.Color.White;
            this.lbBuildDate.Location = new System.Drawing.Point(537, 49);
            this.lbBuildDate.Name = "lbBuildDate";
            this.lbBuildDate.Size = new System.Drawing.Size(65, 12);
            this.lbBuildDate.TabIndex = 3;
            this.lbBuildDate.Text = "编译日期：";
            // 
            // picClose
            // 
            this.picClose.BackColor = System.Drawing.Color.Transparent;
            this.picClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.picClose.Image = global::DataTrans.Properties.Resources.FromClose2;
            this.picClose.Location = new System.Drawing.Point(734, 1);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(26, 24);
            this.picClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picClose.TabIndex = 1;
            this.picClose.TabStop = false;
            this.picClose.Click += new System.EventHandler(this.picClose_Click);
            this.picClose.MouseLeave += new System.EventHandler(this.picbtn_MouseLeave);
            this.picClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picbtn_MouseMove);
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = System.Drawing.Color.Transparent;
            this.lbTitle.Font = new System.Drawing.Font("微软雅黑", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(5, 13);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(474, 39);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "思迅专卖产品数据(含业务)转换工具";
            // 
            // pnlFrame
            // 
            this.pnlFrame.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlFrame.Controls.Add(this.tabMain);
            this.pnlFrame.Location = new System.Drawing.Point(0, 70);
            this.pnlFrame.Name = "pnlFrame";
            this.pnlFrame.Size = new System.Drawing.Size(763, 589);
            this.pnlFrame.TabIndex = 1;
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tp2);
            this.tabMain.Controls.Add(this.tpTrans);
            this.tabMain.DisplayStyle = DataTrans.Com.TabStyle.VisualStudio;
            this.tabMain.DisplayStyleProvider.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.tabMain.DisplayStyleProvider.BorderColorHot = System.Drawing.SystemColors.ControlDark;
            this.tabMain.DisplayStyleProvider.BorderColorSelected = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.tabMain.DisplayStyleProvider.CloserColor = System.Drawing.Color.DarkGray;
            this.tabMain.DisplayStyleProvider.FocusTrack = false;
            this.tabMain.DisplayStyleProvider.HotTrack = true;
            this.tabMain.DisplayStyleProvider.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tabMain.DisplayStyleProvider.Opacity = 1F;
            this.tabMain.DisplayStyleProvider.Overlap = 7;
            this.tabMain.DisplayStyleProvider.Padding = new System.Drawing.Point(14, 1);
            this.tabMain.DisplayStyleProvider.ShowTabCloser = false;
            this.tabMain.DisplayStyleProvider.TextColor = System.Drawing.SystemColors.ControlText;
            this.tabMain.DisplayStyleProvider.TextColorDisabled = System.Drawing.SystemColors.ControlDark;
            this.tabMain.DisplayStyleProvider.TextColorSelected = System.Drawing.SystemColors.ControlText;
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tabMain.HotTrack = true;
            this.tabMain.ItemSize = new System.Drawing.Size(86, 18);
            this.tabMain.Location = new System.Drawing.Point(0, 7);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(761, 580);
            this.tabMain.TabIndex = 5;
            // 
            // tp2
            // 
            this.tp2.Controls.Add(this.lbPromTip);
            this.tp2.Controls.Add(this.buttonEx1);
            this.tp2.Controls.Add(this.btnMore);
            this.tp2.Controls.Add(this.lbs5);
            this.tp2.Controls.Add(this.gbData);
            this.tp2.Controls.Add(this.lbs4_1);
            this.tp2.Controls.Add(this.btnConnect);
            this.tp2.Controls.Add(this.lbs3);
            this.tp2.Controls.Add(this.lbs4);
            this.tp2.Controls.Add(this.lbs2);
            this.tp2.Controls.Add(this.lbs1);
            this.tp2.Controls.Add(this.btnTrans);
            this.tp2.Controls.Add(this.gbConSet);
            this.tp2.Location = new System.Drawing.Point(4, 23);
            this.tp2.Name = "tp2";
            this.tp2.Padding = new System.Windows.Forms.Padding(3);
            this.tp2.Size = new System.Drawing.Size(753, 553);
            this.tp2.TabIndex = 1;
            this.tp2.Text = "导入设置";
            this.tp2.UseVisualStyleBackColor = true;
            // 
            // lbPromTip
            // 
            this.lbPromTip.ForeColor = System.Drawing.Color.Maroon;
            this.lbPromTip.Location = new System.Drawing.Point(95, 443);
            this.lbPromTip.Name = "lbPromTip";
            this.lbPromTip.Size = new System.Drawing.Size(490, 51);
            this.lbPromTip.TabIndex = 33;
            this.lbPromTip.Text = "注意：1).买满N元加M元送赠品、累计买满N个数量赠送M个商品/礼券、买满N元加M元送赠品（混合）、买满N个商品加M元送赠品/礼券（混合），如有设置参与（或不参与）商品，此部分促销将不做导入；2) N件商品M元（混合），爱贝7中不支持，也不做导入";
            // 
            // buttonEx1
            // 
            this.buttonEx1.ForeColor = System.Drawing.Color.Transparent;
            this.buttonEx1.Location = new System.Drawing.Point(541, 183);
            this.buttonEx1.Name = "buttonEx1";
            this.buttonEx1.Size = new System.Drawing.Size(81, 25);
            this.buttonEx1.TabIndex = 32;
            this.buttonEx1.Text = "Test RU";
            this.buttonEx1.UseVisualStyleBackColor = true;
            this.buttonEx1.Visible = false;
            this.buttonEx1.Click += new System.EventHandler(this.buttonEx1_Click_2);
            // 
            // btnMore
            // 
            this.btnMore.ForeColor = System.Drawing.Color.Transparent;
            this.btnMore.Location = new System.Drawing.Point(609, 417);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new System.Drawing.Size(81, 25);
            this.btnMore.TabIndex = 31;
            this.btnMore.Text = "更多设置(&M)";
            this.btnMore.UseVisualStyleBackColor = true;
            this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
            // 
            // lbs5
            // 
            this.lbs5.AutoSize = true;
            this.lbs5.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbs5.Location = new System.Drawing.Point(83, 533);
            this.lbs5.Name = "lbs5";
            this.lbs5.Size = new System.Drawing.Size(347, 12);
            this.lbs5.TabIndex = 28;
            this.lbs5.Text = "5.操作员功能权限将不做导入，请导入完成后在爱贝7中重新设置";
            // 
            // gbData
            // 
            this.gbData.Controls.Add(this.chkbu14);
            this.gbData.Controls.Add(this.chkbd19);
            this.gbData.Controls.Add(this.chkbu13);
            this.gbData.Controls.Add(this.btnSBuss);
            this.gbData.Controls.Add(this.chkbu12);
            this.gbData.Controls.Add(this.chkbd18);
            this.gbData.Controls.Add(this.chkbd17);
            this.gbData.Controls.Add(this.chkbd16);
            this.gbData.Controls.Add(this.btnSBaseCode);
            this.gbData.Controls.Add(this.chkbd9);
            this.gbData.Controls.Add(this.chkbd8);
            this.gbData.Controls.Add(this.chkbd7);
            this.gbData.Controls.Add(this.chkbu11);
            this.gbData.Controls.Add(this.chkbu10);
            this.gbData.Controls.Add(this.chkbd14);
            this.gbData.Controls.Add(this.chkbu5);
            this.gbData.Controls.Add(this.chkbu9);
            this.gbData.Controls.Add(this.chkbu8);
            this.gbData.Controls.Add(this.chkbu7);
            this.gbData.Controls.Add(this.chkbd15);
            this.gbData.Controls.Add(this.chkbu6);
            this.gbData.Controls.Add(this.chkbu4);
            this.gbData.Controls.Add(this.chkbu3);
            this.gbData.Controls.Add(this.chkbu2);
            this.gbData.Controls.Add(this.chkbu1);
            this.gbData.Controls.Add(this.chkbd13);
            this.gbData.Controls.Add(this.chkbd10);
            this.gbData.Controls.Add(this.chkbd2);
            this.gbData.Controls.Add(this.chkbd12);
            this.gbData.Controls.Add(this.chkbd11);
            this.gbData.Controls.Add(this.chkbd6);
            this.gbData.Controls.Add(this.chkbd5);
            this.gbData.Controls.Add(this.chkbd4);
            this.gbData.Controls.Add(this.chkbd3);
            this.gbData.Controls.Add(this.chkbd1);
            this.gbData.Controls.Add(this.chkBaseInfo);
            this.gbData.Controls.Add(this.chkBussData);
            this.gbData.Controls.Add(this.gbBuss);
            this.gbData.Location = new System.Drawing.Point(11, 207);
            this.gbData.Name = "gbData";
            this.gbData.Size = new System.Drawing.Size(720, 177);
            this.gbData.TabIndex = 27;
            this.gbData.TabStop = false;
            this.gbData.Text = "导入数据范围（全选表示导入全部）";
            // 
            // chkbu14
            // 
            this.chkbu14.AutoSize = true;
            this.chkbu14.BackColor = System.Drawing.Color.Transparent;
            this.chkbu14.dataType = DataTrans.DataType.BussCheck;
            this.chkbu14.Location = new System.Drawing.Point(23, 155);
            this.chkbu14.Name = "chkbu14";
            this.chkbu14.Size = new System.Drawing.Size(72, 16);
            this.chkbu14.TabIndex = 55;
            this.chkbu14.Text = "盘点数据";
            this.chkbu14.UseVisualStyleBackColor = true;
            // 
            // chkbd19
            // 
            this.chkbd19.AutoSize = true;
            this.chkbd19.BackColor = System.Drawing.Color.Transparent;
            this.chkbd19.Checked = true;
            this.chkbd19.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd19.dataType = DataTrans.DataType.itemPcPrice;
            this.chkbd19.Location = new System.Drawing.Point(518, 41);
            this.chkbd19.Name = "chkbd19";
            this.chkbd19.Size = new System.Drawing.Size(108, 16);
            this.chkbd19.TabIndex = 54;
            this.chkbd19.Text = "商品机构价格表";
            this.chkbd19.UseVisualStyleBackColor = true;
            // 
            // chkbu13
            // 
            this.chkbu13.AutoSize = true;
            this.chkbu13.BackColor = System.Drawing.Color.Transparent;
            this.chkbu13.dataType = DataTrans.DataType.BussSaveList;
            this.chkbu13.Location = new System.Drawing.Point(435, 155);
            this.chkbu13.Name = "chkbu13";
            this.chkbu13.Size = new System.Drawing.Size(72, 16);
            this.chkbu13.TabIndex = 53;
            this.chkbu13.Text = "储值流水";
            this.chkbu13.UseVisualStyleBackColor = true;
            // 
            // btnSBuss
            // 
            this.btnSBuss.ForeColor = System.Drawing.Color.Transparent;
            this.btnSBuss.Location = new System.Drawing.Point(513, 103);
            this.btnSBuss.Name = "btnSBuss";
            this.btnSBuss.Size = new System.Drawing.Size(64, 22);
            this.btnSBuss.TabIndex = 51;
            this.btnSBuss.Text = "反选";
            this.btnSBuss.UseVisualStyleBackColor = true;
            this.btnSBuss.Click += new System.EventHandler(this.btnSBuss_Click);
            // 
            // chkbu12
            // 
            this.chkbu12.AutoSize = true;
            this.chkbu12.BackColor = System.Drawing.Color.Transparent;
            this.chkbu12.dataType = DataTrans.DataType.bussAccList;
            this.chkbu12.Location = new System.Drawing.Point(349, 155);
            this.chkbu12.Name = "chkbu12";
            this.chkbu12.Size = new System.Drawing.Size(72, 16);
            this.chkbu12.TabIndex = 52;
            this.chkbu12.Text = "积分流水";
            this.chkbu12.UseVisualStyleBackColor = true;
            // 
            // chkbd18
            // 
            this.chkbd18.AutoSize = true;
            this.chkbd18.BackColor = System.Drawing.Color.Transparent;
            this.chkbd18.Checked = true;
            this.chkbd18.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd18.dataType = DataTrans.DataType.systemVar;
            this.chkbd18.Location = new System.Drawing.Point(102, 79);
            this.chkbd18.Name = "chkbd18";
            this.chkbd18.Size = new System.Drawing.Size(72, 16);
            this.chkbd18.TabIndex = 32;
            this.chkbd18.Text = "系统参数";
            this.chkbd18.UseVisualStyleBackColor = true;
            // 
            // chkbd17
            // 
            this.chkbd17.AutoSize = true;
            this.chkbd17.BackColor = System.Drawing.Color.Transparent;
            this.chkbd17.Checked = true;
            this.chkbd17.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd17.dataType = DataTrans.DataType.bdOther;
            this.chkbd17.Location = new System.Drawing.Point(180, 79);
            this.chkbd17.Name = "chkbd17";
            this.chkbd17.Size = new System.Drawing.Size(48, 16);
            this.chkbd17.TabIndex = 48;
            this.chkbd17.Text = "其他";
            this.chkbd17.UseVisualStyleBackColor = true;
            // 
            // chkbd16
            // 
            this.chkbd16.AutoSize = true;
            this.chkbd16.BackColor = System.Drawing.Color.Transparent;
            this.chkbd16.Checked = true;
            this.chkbd16.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd16.dataType = DataTrans.DataType.promSheet;
            this.chkbd16.Location = new System.Drawing.Point(632, 60);
            this.chkbd16.Name = "chkbd16";
            this.chkbd16.Size = new System.Drawing.Size(72, 16);
            this.chkbd16.TabIndex = 50;
            this.chkbd16.Text = "促销方案";
            this.chkbd16.UseVisualStyleBackColor = true;
            // 
            // btnSBaseCode
            // 
            this.btnSBaseCode.ForeColor = System.Drawing.Color.Transparent;
            this.btnSBaseCode.Location = new System.Drawing.Point(116, 16);
            this.btnSBaseCode.Name = "btnSBaseCode";
            this.btnSBaseCode.Size = new System.Drawing.Size(64, 22);
            this.btnSBaseCode.TabIndex = 28;
            this.btnSBaseCode.Text = "反选";
            this.btnSBaseCode.UseVisualStyleBackColor = true;
            this.btnSBaseCode.Click += new System.EventHandler(this.btnSBaseCode_Click);
            // 
            // chkbd9
            // 
            this.chkbd9.AutoSize = true;
            this.chkbd9.BackColor = System.Drawing.Color.Transparent;
            this.chkbd9.Checked = true;
            this.chkbd9.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd9.dataType = DataTrans.DataType.giftInfo;
            this.chkbd9.Location = new System.Drawing.Point(518, 60);
            this.chkbd9.Name = "chkbd9";
            this.chkbd9.Size = new System.Drawing.Size(48, 16);
            this.chkbd9.TabIndex = 49;
            this.chkbd9.Text = "礼券";
            this.chkbd9.UseVisualStyleBackColor = true;
            // 
            // chkbd8
            // 
            this.chkbd8.AutoSize = true;
            this.chkbd8.BackColor = System.Drawing.Color.Transparent;
            this.chkbd8.Checked = true;
            this.chkbd8.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd8.dataType = DataTrans.DataType.itemJc;
            this.chkbd8.Location = new System.Drawing.Point(23, 60);
            this.chkbd8.Name = "chkbd8";
            this.chkbd8.Size = new System.Drawing.Size(72, 16);
            this.chkbd8.TabIndex = 47;
            this.chkbd8.Text = "寄存记录";
            this.chkbd8.UseVisualStyleBackColor = true;
            // 
            // chkbd7
            // 
            this.chkbd7.AutoSize = true;
            this.chkbd7.BackColor = System.Drawing.Color.Transparent;
            this.chkbd7.Checked = true;
            this.chkbd7.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd7.dataType = DataTrans.DataType.itemStock;
            this.chkbd7.Location = new System.Drawing.Point(632, 41);
            this.chkbd7.Name = "chkbd7";
            this.chkbd7.Size = new System.Drawing.Size(72, 16);
            this.chkbd7.TabIndex = 46;
            this.chkbd7.Text = "商品库存";
            this.chkbd7.UseVisualStyleBackColor = true;
            // 
            // chkbu11
            // 
            this.chkbu11.AutoSize = true;
            this.chkbu11.BackColor = System.Drawing.Color.Transparent;
            this.chkbu11.dataType = DataTrans.DataType.bussOther;
            this.chkbu11.Location = new System.Drawing.Point(518, 155);
            this.chkbu11.Name = "chkbu11";
            this.chkbu11.Size = new System.Drawing.Size(48, 16);
            this.chkbu11.TabIndex = 45;
            this.chkbu11.Text = "其他";
            this.chkbu11.UseVisualStyleBackColor = true;
            // 
            // chkbu10
            // 
            this.chkbu10.AutoSize = true;
            this.chkbu10.BackColor = System.Drawing.Color.Transparent;
            this.chkbu10.dataType = DataTrans.DataType.jxcSum;
            this.chkbu10.Location = new System.Drawing.Point(197, 155);
            this.chkbu10.Name = "chkbu10";
            this.chkbu10.Size = new System.Drawing.Size(138, 16);
            this.chkbu10.TabIndex = 44;
            this.chkbu10.Text = "进销存日结/月结记录";
            this.chkbu10.UseVisualStyleBackColor = true;
            // 
            // chkbd14
            // 
            this.chkbd14.AutoSize = true;
            this.chkbd14.BackColor = System.Drawing.Color.Transparent;
            this.chkbd14.Checked = true;
            this.chkbd14.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd14.dataType = DataTrans.DataType.recPayInfo;
            this.chkbd14.Location = new System.Drawing.Point(262, 60);
            this.chkbd14.Name = "chkbd14";
            this.chkbd14.Size = new System.Drawing.Size(72, 16);
            this.chkbd14.TabIndex = 42;
            this.chkbd14.Text = "财务账款";
            this.chkbd14.UseVisualStyleBackColor = true;
            // 
            // chkbu5
            // 
            this.chkbu5.AutoSize = true;
            this.chkbu5.BackColor = System.Drawing.Color.Transparent;
            this.chkbu5.dataType = DataTrans.DataType.fmSheet;
            this.chkbu5.Location = new System.Drawing.Point(349, 135);
            this.chkbu5.Name = "chkbu5";
            this.chkbu5.Size = new System.Drawing.Size(84, 16);
            this.chkbu5.TabIndex = 41;
            this.chkbu5.Text = "财务类单据";
            this.chkbu5.UseVisualStyleBackColor = true;
            this.chkbu5.CheckedChanged += new System.EventHandler(this.chkbu5_CheckedChanged);
            // 
            // chkbu9
            // 
            this.chkbu9.AutoSize = true;
            this.chkbu9.BackColor = System.Drawing.Color.Transparent;
            this.chkbu9.dataType = DataTrans.DataType.imFlow;
            this.chkbu9.Location = new System.Drawing.Point(104, 155);
            this.chkbu9.Name = "chkbu9";
            this.chkbu9.Size = new System.Drawing.Size(84, 16);
            this.chkbu9.TabIndex = 40;
            this.chkbu9.Text = "出入库流水";
            this.chkbu9.UseVisualStyleBackColor = true;
            // 
            // chkbu8
            // 
            this.chkbu8.AutoSize = true;
            this.chkbu8.BackColor = System.Drawing.Color.Transparent;
            this.chkbu8.dataType = DataTrans.DataType.saleSum;
            this.chkbu8.Location = new System.Drawing.Point(600, 135);
            this.chkbu8.Name = "chkbu8";
            this.chkbu8.Size = new System.Drawing.Size(72, 16);
            this.chkbu8.TabIndex = 39;
            this.chkbu8.Text = "销售汇总";
            this.chkbu8.UseVisualStyleBackColor = true;
            // 
            // chkbu7
            // 
            this.chkbu7.AutoSize = true;
            this.chkbu7.BackColor = System.Drawing.Color.Transparent;
            this.chkbu7.dataType = DataTrans.DataType.saleFlow;
            this.chkbu7.Location = new System.Drawing.Point(518, 135);
            this.chkbu7.Name = "chkbu7";
            this.chkbu7.Size = new System.Drawing.Size(72, 16);
            this.chkbu7.TabIndex = 38;
            this.chkbu7.Text = "销售流水";
            this.chkbu7.UseVisualStyleBackColor = true;
            // 
            // chkbd15
            // 
            this.chkbd15.AutoSize = true;
            this.chkbd15.BackColor = System.Drawing.Color.Transparent;
            this.chkbd15.Checked = true;
            this.chkbd15.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd15.dataType = DataTrans.DataType.itemStore;
            this.chkbd15.Location = new System.Drawing.Point(435, 60);
            this.chkbd15.Name = "chkbd15";
            this.chkbd15.Size = new System.Drawing.Size(72, 16);
            this.chkbd15.TabIndex = 37;
            this.chkbd15.Text = "计次信息";
            this.chkbd15.UseVisualStyleBackColor = true;
            // 
            // chkbu6
            // 
            this.chkbu6.AutoSize = true;
            this.chkbu6.BackColor = System.Drawing.Color.Transparent;
            this.chkbu6.dataType = DataTrans.DataType.vmSheet;
            this.chkbu6.Location = new System.Drawing.Point(435, 135);
            this.chkbu6.Name = "chkbu6";
            this.chkbu6.Size = new System.Drawing.Size(72, 16);
            this.chkbu6.TabIndex = 36;
            this.chkbu6.Text = "营销方案";
            this.chkbu6.UseVisualStyleBackColor = true;
            // 
            // chkbu4
            // 
            this.chkbu4.AutoSize = true;
            this.chkbu4.BackColor = System.Drawing.Color.Transparent;
            this.chkbu4.dataType = DataTrans.DataType.pcSheet;
            this.chkbu4.Location = new System.Drawing.Point(262, 135);
            this.chkbu4.Name = "chkbu4";
            this.chkbu4.Size = new System.Drawing.Size(60, 16);
            this.chkbu4.TabIndex = 35;
            this.chkbu4.Text = "调价单";
            this.chkbu4.UseVisualStyleBackColor = true;
            // 
            // chkbu3
            // 
            this.chkbu3.AutoSize = true;
            this.chkbu3.BackColor = System.Drawing.Color.Transparent;
            this.chkbu3.dataType = DataTrans.DataType.imSheet;
            this.chkbu3.Location = new System.Drawing.Point(197, 135);
            this.chkbu3.Name = "chkbu3";
            this.chkbu3.Size = new System.Drawing.Size(48, 16);
            this.chkbu3.TabIndex = 34;
            this.chkbu3.Text = "调拨";
            this.chkbu3.UseVisualStyleBackColor = true;
            // 
            // chkbu2
            // 
            this.chkbu2.AutoSize = true;
            this.chkbu2.BackColor = System.Drawing.Color.Transparent;
            this.chkbu2.dataType = DataTrans.DataType.wmSheet;
            this.chkbu2.Location = new System.Drawing.Point(104, 135);
            this.chkbu2.Name = "chkbu2";
            this.chkbu2.Size = new System.Drawing.Size(48, 16);
            this.chkbu2.TabIndex = 33;
            this.chkbu2.Text = "批发";
            this.chkbu2.UseVisualStyleBackColor = true;
            // 
            // chkbu1
            // 
            this.chkbu1.AutoSize = true;
            this.chkbu1.BackColor = System.Drawing.Color.Transparent;
            this.chkbu1.dataType = DataTrans.DataType.pmSheet;
            this.chkbu1.Location = new System.Drawing.Point(23, 135);
            this.chkbu1.Name = "chkbu1";
            this.chkbu1.Size = new System.Drawing.Size(48, 16);
            this.chkbu1.TabIndex = 31;
            this.chkbu1.Text = "采购";
            this.chkbu1.UseVisualStyleBackColor = true;
            // 
            // chkbd13
            // 
            this.chkbd13.AutoSize = true;
            this.chkbd13.BackColor = System.Drawing.Color.Transparent;
            this.chkbd13.Checked = true;
            this.chkbd13.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd13.dataType = DataTrans.DataType.operInfo;
            this.chkbd13.Location = new System.Drawing.Point(23, 79);
            this.chkbd13.Name = "chkbd13";
            this.chkbd13.Size = new System.Drawing.Size(60, 16);
            this.chkbd13.TabIndex = 30;
            this.chkbd13.Text = "操作员";
            this.chkbd13.UseVisualStyleBackColor = true;
            // 
            // chkbd10
            // 
            this.chkbd10.AutoSize = true;
            this.chkbd10.BackColor = System.Drawing.Color.Transparent;
            this.chkbd10.Checked = true;
            this.chkbd10.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd10.dataType = DataTrans.DataType.supcustArea;
            this.chkbd10.Location = new System.Drawing.Point(102, 60);
            this.chkbd10.Name = "chkbd10";
            this.chkbd10.Size = new System.Drawing.Size(72, 16);
            this.chkbd10.TabIndex = 29;
            this.chkbd10.Text = "客户区域";
            this.chkbd10.UseVisualStyleBackColor = true;
            // 
            // chkbd2
            // 
            this.chkbd2.AutoSize = true;
            this.chkbd2.BackColor = System.Drawing.Color.Transparent;
            this.chkbd2.Checked = true;
            this.chkbd2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd2.dataType = DataTrans.DataType.branchArea;
            this.chkbd2.Location = new System.Drawing.Point(102, 41);
            this.chkbd2.Name = "chkbd2";
            this.chkbd2.Size = new System.Drawing.Size(72, 16);
            this.chkbd2.TabIndex = 28;
            this.chkbd2.Text = "分店区域";
            this.chkbd2.UseVisualStyleBackColor = true;
            // 
            // chkbd12
            // 
            this.chkbd12.AutoSize = true;
            this.chkbd12.BackColor = System.Drawing.Color.Transparent;
            this.chkbd12.Checked = true;
            this.chkbd12.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd12.dataType = DataTrans.DataType.vipInfo;
            this.chkbd12.Location = new System.Drawing.Point(349, 60);
            this.chkbd12.Name = "chkbd12";
            this.chkbd12.Size = new System.Drawing.Size(72, 16);
            this.chkbd12.TabIndex = 27;
            this.chkbd12.Text = "会员相关";
            this.chkbd12.UseVisualStyleBackColor = true;
            // 
            // chkbd11
            // 
            this.chkbd11.AutoSize = true;
            this.chkbd11.BackColor = System.Drawing.Color.Transparent;
            this.chkbd11.Checked = true;
            this.chkbd11.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd11.dataType = DataTrans.DataType.supcustInfo;
            this.chkbd11.Location = new System.Drawing.Point(180, 60);
            this.chkbd11.Name = "chkbd11";
            this.chkbd11.Size = new System.Drawing.Size(84, 16);
            this.chkbd11.TabIndex = 26;
            this.chkbd11.Text = "供应商客户";
            this.chkbd11.UseVisualStyleBackColor = true;
            // 
            // chkbd6
            // 
            this.chkbd6.AutoSize = true;
            this.chkbd6.BackColor = System.Drawing.Color.Transparent;
            this.chkbd6.Checked = true;
            this.chkbd6.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd6.dataType = DataTrans.DataType.itemInfo;
            this.chkbd6.Location = new System.Drawing.Point(435, 41);
            this.chkbd6.Name = "chkbd6";
            this.chkbd6.Size = new System.Drawing.Size(72, 16);
            this.chkbd6.TabIndex = 25;
            this.chkbd6.Text = "商品信息";
            this.chkbd6.UseVisualStyleBackColor = true;
            // 
            // chkbd5
            // 
            this.chkbd5.AutoSize = true;
            this.chkbd5.BackColor = System.Drawing.Color.Transparent;
            this.chkbd5.Checked = true;
            this.chkbd5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd5.dataType = DataTrans.DataType.itemBand;
            this.chkbd5.Location = new System.Drawing.Point(349, 41);
            this.chkbd5.Name = "chkbd5";
            this.chkbd5.Size = new System.Drawing.Size(72, 16);
            this.chkbd5.TabIndex = 24;
            this.chkbd5.Text = "商品品牌";
            this.chkbd5.UseVisualStyleBackColor = true;
            // 
            // chkbd4
            // 
            this.chkbd4.AutoSize = true;
            this.chkbd4.BackColor = System.Drawing.Color.Transparent;
            this.chkbd4.Checked = true;
            this.chkbd4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd4.dataType = DataTrans.DataType.itemCls;
            this.chkbd4.Location = new System.Drawing.Point(262, 41);
            this.chkbd4.Name = "chkbd4";
            this.chkbd4.Size = new System.Drawing.Size(72, 16);
            this.chkbd4.TabIndex = 23;
            this.chkbd4.Text = "商品类别";
            this.chkbd4.UseVisualStyleBackColor = true;
            // 
            // chkbd3
            // 
            this.chkbd3.AutoSize = true;
            this.chkbd3.BackColor = System.Drawing.Color.Transparent;
            this.chkbd3.Checked = true;
            this.chkbd3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd3.dataType = DataTrans.DataType.branchInfo;
            this.chkbd3.Location = new System.Drawing.Point(180, 41);
            this.chkbd3.Name = "chkbd3";
            this.chkbd3.Size = new System.Drawing.Size(72, 16);
            this.chkbd3.TabIndex = 22;
            this.chkbd3.Text = "分店信息";
            this.chkbd3.UseVisualStyleBackColor = true;
            // 
            // chkbd1
            // 
            this.chkbd1.AutoSize = true;
            this.chkbd1.BackColor = System.Drawing.Color.Transparent;
            this.chkbd1.Checked = true;
            this.chkbd1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbd1.dataType = DataTrans.DataType.baseCode;
            this.chkbd1.Location = new System.Drawing.Point(23, 41);
            this.chkbd1.Name = "chkbd1";
            this.chkbd1.Size = new System.Drawing.Size(72, 16);
            this.chkbd1.TabIndex = 21;
            this.chkbd1.Text = "基础代码";
            this.chkbd1.UseVisualStyleBackColor = true;
            // 
            // chkBaseInfo
            // 
            this.chkBaseInfo.AutoSize = true;
            this.chkBaseInfo.BackColor = System.Drawing.Color.Transparent;
            this.chkBaseInfo.Checked = true;
            this.chkBaseInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBaseInfo.dataType = DataTrans.DataType.baseCode;
            this.chkBaseInfo.Location = new System.Drawing.Point(13, 20);
            this.chkBaseInfo.Name = "chkBaseInfo";
            this.chkBaseInfo.Size = new System.Drawing.Size(96, 16);
            this.chkBaseInfo.TabIndex = 15;
            this.chkBaseInfo.Text = "导入基础资料";
            this.chkBaseInfo.UseVisualStyleBackColor = true;
            this.chkBaseInfo.CheckedChanged += new System.EventHandler(this.chkBaseInfo_CheckedChanged);
            // 
            // chkBussData
            // 
            this.chkBussData.AutoSize = true;
            this.chkBussData.BackColor = System.Drawing.Color.Transparent;
            this.chkBussData.dataType = DataTrans.DataType.baseCode;
            this.chkBussData.Location = new System.Drawing.Point(13, 108);
            this.chkBussData.Name = "chkBussData";
            this.chkBussData.Size = new System.Drawing.Size(96, 16);
            this.chkBussData.TabIndex = 16;
            this.chkBussData.Text = "导入业务数据";
            this.chkBussData.UseVisualStyleBackColor = true;
            this.chkBussData.CheckedChanged += new System.EventHandler(this.chkBussData_CheckedChanged);
            // 
            // gbBuss
            // 
            this.gbBuss.Controls.Add(this.label18);
            this.gbBuss.Controls.Add(this.rb2);
            this.gbBuss.Controls.Add(this.txtBDays);
            this.gbBuss.Controls.Add(this.rb1);
            this.gbBuss.Location = new System.Drawing.Point(116, 94);
            this.gbBuss.Name = "gbBuss";
            this.gbBuss.Size = new System.Drawing.Size(382, 36);
            this.gbBuss.TabIndex = 20;
            this.gbBuss.TabStop = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(265, 14);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(65, 12);
            this.label18.TabIndex = 20;
            this.label18.Text = "天业务数据";
            // 
            // rb2
            // 
            this.rb2.AutoSize = true;
            this.rb2.Checked = true;
            this.rb2.Location = new System.Drawing.Point(143, 12);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(71, 16);
            this.rb2.TabIndex = 18;
            this.rb2.TabStop = true;
            this.rb2.Text = "导入最近";
            this.rb2.UseVisualStyleBackColor = true;
            this.rb2.CheckedChanged += new System.EventHandler(this.rb2_CheckedChanged);
            // 
            // txtBDays
            // 
            this.txtBDays.Location = new System.Drawing.Point(217, 10);
            this.txtBDays.Name = "txtBDays";
            this.txtBDays.Size = new System.Drawing.Size(43, 21);
            this.txtBDays.TabIndex = 19;
            this.txtBDays.Text = "365";
            this.txtBDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBDays.TextType = 1;
            // 
            // rb1
            // 
            this.rb1.AutoSize = true;
            this.rb1.Location = new System.Drawing.Point(15, 12);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(119, 16);
            this.rb1.TabIndex = 17;
            this.rb1.Text = "导入全部业务数据";
            this.rb1.UseVisualStyleBackColor = true;
            this.rb1.CheckedChanged += new System.EventHandler(this.rb2_CheckedChanged);
            // 
            // lbs4_1
            // 
            this.lbs4_1.AutoSize = true;
            this.lbs4_1.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbs4_1.Location = new System.Drawing.Point(94, 514);
            this.lbs4_1.Name = "lbs4_1";
            this.lbs4_1.Size = new System.Drawing.Size(305, 12);
            this.lbs4_1.TabIndex = 26;
            this.lbs4_1.Text = "务器上非营业期间运行，且源库、目标库需在此服务器上";
            // 
            // btnConnect
            // 
            this.btnConnect.ForeColor = System.Drawing.Color.Transparent;
            this.btnConnect.Location = new System.Drawing.Point(331, 183);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(81, 25);
            this.btnConnect.TabIndex = 13;
            this.btnConnect.Text = "连接(&C)";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lbs3
            // 
            this.lbs3.AutoSize = true;
            this.lbs3.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbs3.Location = new System.Drawing.Point(83, 427);
            this.lbs3.Name = "lbs3";
            this.lbs3.Size = new System.Drawing.Size(221, 12);
            this.lbs3.TabIndex = 24;
            this.lbs3.Text = "3.导入促销时，只导入未过期的促销方案";
            // 
            // lbs4
            // 
            this.lbs4.AutoSize = true;
            this.lbs4.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbs4.Location = new System.Drawing.Point(83, 497);
            this.lbs4.Name = "lbs4";
            this.lbs4.Size = new System.Drawing.Size(485, 12);
            this.lbs4.TabIndex = 23;
            this.lbs4.Text = "4.因涉及大批量数据操作，如选择导入业务数据，可能非常占用系统资源，建议此工具在服";
            // 
            // lbs2
            // 
            this.lbs2.AutoSize = true;
            this.lbs2.ForeColor = System.Drawing.Color.Maroon;
            this.lbs2.Location = new System.Drawing.Point(83, 409);
            this.lbs2.Name = "lbs2";
            this.lbs2.Size = new System.Drawing.Size(401, 12);
            this.lbs2.TabIndex = 22;
            this.lbs2.Text = "2.导入会员资料后，需要在爱贝7-【期初积分储值转换】中转换后方可使用";
            // 
            // lbs1
            // 
            this.lbs1.AutoSize = true;
            this.lbs1.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbs1.Location = new System.Drawing.Point(47, 392);
            this.lbs1.Name = "lbs1";
            this.lbs1.Size = new System.Drawing.Size(341, 12);
            this.lbs1.TabIndex = 21;
            this.lbs1.Text = "注意：1.此工具导入时，将删除目标数据库对应数据，覆盖导入";
            // 
            // btnTrans
            // 
            this.btnTrans.ForeColor = System.Drawing.Color.Transparent;
            this.btnTrans.Location = new System.Drawing.Point(609, 476);
            this.btnTrans.Name = "btnTrans";
            this.btnTrans.Size = new System.Drawing.Size(81, 25);
            this.btnTrans.TabIndex = 14;
            this.btnTrans.Text = "开始导入(&I)";
            this.btnTrans.UseVisualStyleBackColor = true;
            this.btnTrans.Click += new System.EventHandler(this.btnTrans_Click);
            // 
            // gbConSet
            // 
            this.gbConSet.Controls.Add(this.groupBox3);
            this.gbConSet.Controls.Add(this.groupBox2);
            this.gbConSet.Location = new System.Drawing.Point(11, 6);
            this.gbConSet.Name = "gbConSet";
            this.gbConSet.Size = new System.Drawing.Size(720, 173);
            this.gbConSet.TabIndex = 0;
            this.gbConSet.TabStop = false;
            this.gbConSet.Text = "数据库设置";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtDDB);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.txtDPwd);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.txtDLogin);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.txtDPort);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.cbbDPro);
            this.groupBox3.Controls.Add(this.txtDServer);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Location = new System.Drawing.Point(377, 20);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(326, 149);
            this.groupBox3.TabIndex = 12;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "目标数据库";
            // 
            // txtDDB
            // 
            this.txtDDB.Location = new System.Drawing.Point(62, 66);
            this.txtDDB.Name = "txtDDB";
            this.txtDDB.Size = new System.Drawing.Size(247, 21);
            this.txtDDB.TabIndex = 3;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 70);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 14;
            this.label17.Text = "数据库：";
            // 
            // txtDPwd
            // 
            this.txtDPwd.Location = new System.Drawing.Point(62, 118);
            this.txtDPwd.Name = "txtDPwd";
            this.txtDPwd.PasswordChar = '*';
            this.txtDPwd.Size = new System.Drawing.Size(247, 21);
            this.txtDPwd.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(19, 122);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 10;
            this.label8.Text = "密码：";
            // 
            // txtDLogin
            // 
            this.txtDLogin.Location = new System.Drawing.Point(62, 92);
            this.txtDLogin.Name = "txtDLogin";
            this.txtDLogin.Size = new System.Drawing.Size(247, 21);
            this.txtDLogin.TabIndex = 4;
            this.txtDLogin.Text = "sa";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(18, 96);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 12);
            this.label11.TabIndex = 8;
            this.label11.Text = "用户：";
            // 
            // txtDPort
            // 
            this.txtDPort.Location = new System.Drawing.Point(264, 41);
            this.txtDPort.Name = "txtDPort";
            this.txtDPort.Size = new System.Drawing.Size(45, 21);
            this.txtDPort.TabIndex = 2;
            this.txtDPort.Text = "1433";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(220, 45);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 12);
            this.label12.TabIndex = 2;
            this.label12.Text = "端口：";
            // 
            // cbbDPro
            // 
            this.cbbDPro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbDPro.FormattingEnabled = true;
            this.cbbDPro.Items.AddRange(new object[] {
            "爱贝母婴7",
            "专卖10"});
            this.cbbDPro.Location = new System.Drawing.Point(62, 16);
            this.cbbDPro.Name = "cbbDPro";
            this.cbbDPro.Size = new System.Drawing.Size(247, 20);
            this.cbbDPro.TabIndex = 0;
            this.cbbDPro.SelectedIndexChanged += new System.EventHandler(this.cbbPro_SelectedIndexChanged);
            // 
            // txtDServer
            // 
            this.txtDServer.Location = new System.Drawing.Point(62, 41);
            this.txtDServer.Name = "txtDServer";
            this.txtDServer.Size = new System.Drawing.Size(153, 21);
            this.txtDServer.TabIndex = 1;
            this.txtDServer.Text = "127.0.0.1";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(17, 20);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(41, 12);
            this.label13.TabIndex = 0;
            this.label13.Text = "产品：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(18, 45);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(41, 12);
            this.label14.TabIndex = 4;
            this.label14.Text = "地址：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtSDB);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.txtSPwd);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.txtSLogin);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.txtSPort);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.cbbSPro);
            this.groupBox2.Controls.Add(this.txtSServer);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(21, 20);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(315, 149);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "源数据库";
            // 
            // txtSDB
            // 
            this.txtSDB.Location = new System.Drawing.Point(61, 66);
            this.txtSDB.Name = "txtSDB";
            this.txtSDB.Size = new System.Drawing.Size(247, 21);
            this.txtSDB.TabIndex = 3;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(5, 70);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 12);
            this.label16.TabIndex = 12;
            this.label16.Text = "数据库：";
            // 
            // txtSPwd
            // 
            this.txtSPwd.Location = new System.Drawing.Point(61, 118);
            this.txtSPwd.Name = "txtSPwd";
            this.txtSPwd.PasswordChar = '*';
            this.txtSPwd.Size = new System.Drawing.Size(247, 21);
            this.txtSPwd.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(19, 122);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "密码：";
            // 
            // txtSLogin
            // 
            this.txtSLogin.Location = new System.Drawing.Point(61, 92);
            this.txtSLogin.Name = "txtSLogin";
            this.txtSLogin.Size = new System.Drawing.Size(247, 21);
            this.txtSLogin.TabIndex = 4;
            this.txtSLogin.Text = "sa";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 96);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 8;
            this.label6.Text = "用户：";
            // 
            // txtSPort
            // 
            this.txtSPort.Location = new System.Drawing.Point(263, 41);
            this.txtSPort.Name = "txtSPort";
            this.txtSPort.Size = new System.Drawing.Size(45, 21);
            this.txtSPort.TabIndex = 2;
            this.txtSPort.Text = "1433";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(221, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "端口：";
            // 
            // cbbSPro
            // 
            this.cbbSPro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbSPro.FormattingEnabled = true;
            this.cbbSPro.Items.AddRange(new object[] {
            "孕婴童3",
            "专卖9"});
            this.cbbSPro.Location = new System.Drawing.Point(61, 16);
            this.cbbSPro.Name = "cbbSPro";
            this.cbbSPro.Size = new System.Drawing.Size(247, 20);
            this.cbbSPro.TabIndex = 0;
            this.cbbSPro.SelectedIndexChanged += new System.EventHandler(this.cbbPro_SelectedIndexChanged);
            // 
            // txtSServer
            // 
            this.txtSServer.Location = new System.Drawing.Point(62, 41);
            this.txtSServer.Name = "txtSServer";
            this.txtSServer.Size = new System.Drawing.Size(153, 21);
            this.txtSServer.TabIndex = 1;
            this.txtSServer.Text = "127.0.0.1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "产品：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 45);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "地址：";
            // 
            // tpTrans
            // 
            this.tpTrans.Controls.Add(this.btnReTransError);
            this.tpTrans.Controls.Add(this.btnExportLog);
            this.tpTrans.Controls.Add(this.label10);
            this.tpTrans.Controls.Add(this.lbl1);
            this.tpTrans.Location = new System.Drawing.Point(4, 23);
            this.tpTrans.Name = "tpTrans";
            this.tpTrans.Padding = new System.Windows.Forms.Padding(3);
            this.tpTrans.Size = new System.Drawing.Size(753, 553);
            this.tpTrans.TabIndex = 2;
            this.tpTrans.Text = "导入结果";
            this.tpTrans.UseVisualStyleBackColor = true;
            // 
            // btnReTransError
            // 
            this.btnReTransError.Enabled = false;
            this.btnReTransError.ForeColor = System.Drawing.Color.Transparent;
            this.btnReTransError.Location = new System.Drawing.Point(258, 506);
            this.btnReTransError.Name = "btnReTransError";
            this.btnReTransError.Size = new System.Drawing.Size(120, 25);
            this.btnReTransError.TabIndex = 16;
            this.btnReTransError.Text = "重新导入失败数据";
            this.btnReTransError.UseVisualStyleBackColor = true;
            this.btnReTransError.Click += new System.EventHandler(this.btnReTransError_Click);
            // 
            // btnExportLog
            // 
            this.btnExportLog.Enabled = false;
            this.btnExportLog.ForeColor = System.Drawing.Color.Transparent;
            this.btnExportLog.Location = new System.Drawing.Point(403, 506);
            this.btnExportLog.Name = "btnExportLog";
            this.btnExportLog.Size = new System.Drawing.Size(81, 25);
            this.btnExportLog.TabIndex = 15;
            this.btnExportLog.Text = "另存日志";
            this.btnExportLog.UseVisualStyleBackColor = true;
            this.btnExportLog.Click += new System.EventHandler(this.btnExportLog_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(13, 12);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 8;
            this.label10.Text = "导入日志：";
            // 
            // lbl1
            // 
            this.lbl1.FormattingEnabled = true;
            this.lbl1.HorizontalScrollbar = true;
            this.lbl1.ItemHeight = 12;
            this.lbl1.Location = new System.Drawing.Point(8, 28);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(738, 460);
            this.lbl1.TabIndex = 7;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(763, 659);
            this.Controls.Add(this.pnlFrame);
            this.Controls.Add(this.pnlTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DataTrans";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmBase_Load);
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            this.pnlFrame.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tp2.ResumeLayout(false);
            this.tp2.PerformLayout();
            this.gbData.ResumeLayout(false);
            this.gbData.PerformLayout();
            this.gbBuss.ResumeLayout(false);
            this.gbBuss.PerformLayout();
            this.gbConSet.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tpTrans.ResumeLayout(false);
            this.tpTrans.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.PictureBox picClose;
        private System.Windows.Forms.Label lbBuildDate;
        private System.Windows.Forms.PictureBox picMin;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlFrame;
        private DataTrans.Com.TabControlNav tabMain;
        private System.Windows.Forms.TabPage tp2;
        private System.Windows.Forms.TabPage tpTrans;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ListBox lbl1;
        private System.Windows.Forms.GroupBox gbConSet;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbbSPro;
        private System.Windows.Forms.GroupBox groupBox3;
        private DataTrans.Com.TextBoxEx txtDPwd;
        private System.Windows.Forms.Label label8;
        private DataTrans.Com.TextBoxEx txtDLogin;
        private System.Windows.Forms.Label label11;
        private DataTrans.Com.TextBoxEx txtDPort;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cbbDPro;
        private DataTrans.Com.TextBoxEx txtDServer;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.GroupBox groupBox2;
        private DataTrans.Com.TextBoxEx txtSPwd;
        private System.Windows.Forms.Label label7;
        private DataTrans.Com.TextBoxEx txtSLogin;
        private System.Windows.Forms.Label label6;
        private DataTrans.Com.TextBoxEx txtSPort;
        private System.Windows.Forms.Label label3;
        private DataTrans.Com.TextBoxEx txtSServer;
        private System.Windows.Forms.Label label5;
        private DataTrans.Com.ButtonEx btnConnect;
        private DataTrans.Com.ButtonEx btnTrans;
        private DataTrans.Com.TextBoxEx txtDDB;
        private System.Windows.Forms.Label label17;
        private DataTrans.Com.TextBoxEx txtSDB;
        private System.Windows.Forms.Label label16;
        private DataTrans.Com.TextBoxEx txtBDays;
        private System.Windows.Forms.RadioButton rb2;
        private System.Windows.Forms.RadioButton rb1;
        private System.Windows.Forms.GroupBox gbBuss;
        private System.Windows.Forms.Label label18;
        private DataTrans.Com.ButtonEx btnExportLog;
        private System.Windows.Forms.Label lbs1;
        private System.Windows.Forms.Label lbs2;
        private System.Windows.Forms.Label lbs4;
        private System.Windows.Forms.Label lbs3;
        private System.Windows.Forms.Label lbs4_1;
        private DataTrans.Com.ButtonEx btnReTransError;
        private System.Windows.Forms.GroupBox gbData;
        private DataTrans.Com.CheckBoxEx chkBussData;
        private DataTrans.Com.CheckBoxEx chkBaseInfo;
        private DataTrans.Com.CheckBoxEx chkbd11;
        private DataTrans.Com.CheckBoxEx chkbd6;
        private DataTrans.Com.CheckBoxEx chkbd5;
        private DataTrans.Com.CheckBoxEx chkbd4;
        private DataTrans.Com.CheckBoxEx chkbd3;
        private DataTrans.Com.CheckBoxEx chkbd1;
        private DataTrans.Com.CheckBoxEx chkbd10;
        private DataTrans.Com.CheckBoxEx chkbd2;
        private DataTrans.Com.CheckBoxEx chkbd12;
        private DataTrans.Com.CheckBoxEx chkbd13;
        private DataTrans.Com.CheckBoxEx chkbd18;
        private DataTrans.Com.CheckBoxEx chkbu1;
        private DataTrans.Com.CheckBoxEx chkbu6;
        private DataTrans.Com.CheckBoxEx chkbu4;
        private DataTrans.Com.CheckBoxEx chkbu3;
        private DataTrans.Com.CheckBoxEx chkbu2;
        private DataTrans.Com.CheckBoxEx chkbd15;
        private DataTrans.Com.CheckBoxEx chkbu7;
        private DataTrans.Com.CheckBoxEx chkbu9;
        private DataTrans.Com.CheckBoxEx chkbu8;
        private DataTrans.Com.CheckBoxEx chkbu5;
        private DataTrans.Com.CheckBoxEx chkbd14;
        private DataTrans.Com.CheckBoxEx chkbu10;
        private DataTrans.Com.CheckBoxEx chkbu11;
        private DataTrans.Com.CheckBoxEx chkbd8;
        private DataTrans.Com.CheckBoxEx chkbd7;
        private DataTrans.Com.CheckBoxEx chkbd17;
        private DataTrans.Com.CheckBoxEx chkbd9;
        private DataTrans.Com.CheckBoxEx chkbd16;
        private DataTrans.Com.ButtonEx btnSBaseCode;
        private DataTrans.Com.ButtonEx btnSBuss;
        private System.Windows.Forms.Label lbs5;
        private DataTrans.Com.CheckBoxEx chkbu13;
        private DataTrans.Com.CheckBoxEx chkbu12;
        private System.Windows.Forms.Label lbVersion;
        private DataTrans.Com.CheckBoxEx chkbd19;
        private DataTrans.Com.ButtonEx btnMore;
        private DataTrans.Com.ButtonEx buttonEx1;
        private DataTrans.Com.CheckBoxEx chkbu14;
        private System.Windows.Forms.Label lbPromTip;
    }
}
