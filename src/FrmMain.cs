/*
 * Runs the main window of a database transfer tool. It checks and opens source and target
 * connections through GVar.SourceHelper and GVar.DesHelper, then enables the selection area. There
 * the user ticks numbered checkboxes whose dataType values are gathered into GVar.tranDataList.
 * Starting an import runs CDataTransPro or CDataTransProZm10 on a new thread. That worker's
 * OnMessage lines are marshalled into the log ListBox by OnTransMessage1, and OnComplete restores
 * the controls and saves the log once GVar.pWArray shows no busy entries. Connection settings are
 * read from and written to the ini file named by IniFile.FileName, which Init sets before
 * LoadParam runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataTrans.Com;
using DataTrans.Properties;

namespace DataTrans
{
    public partial class FrmMain : Form
    {
        public Thread ThreadAuto;
        /// <summary>
        /// A single slot that every import or retry overwrites with the newly started worker
        /// thread; this class never joins the thread through it.
        /// </summary>
        private Thread[] thread = new Thread[1];
        /// <summary>
        /// Set true only around SetStatus(true) in OnComplete, so the group handlers re-enable the
        /// child checkboxes without resetting their checked state and the user's selection survives
        /// a run.
        /// </summary>
        private bool _isFinshTrans = false;//防止导入完成进入
        /// <summary>
        /// Holds the negated cursor offset inside the title panel at mouse-down, so adding it to
        /// the screen cursor position gives the new window top-left.
        /// </summary>
        private Point CPoint = new Point();
        /// <summary>
        /// Batch size used when the ini key batchNums is missing or not above zero; it is also
        /// handed to the more-settings dialog.
        /// </summary>
        public int IbatchNums = 200000;//自动判断每批数据量，每批超此数据量则分批转换
        /// <summary>
        /// The loops build names chkbd1 up to this count; a name with no matching control is
        /// skipped because Find returns an empty array, so a new checkbox beyond the count is
        /// silently ignored.
        /// </summary>
        private int _bdChkControlNums = 19;//基础资料选择控件数量
        /// <summary>
        /// Same rule for the business checkboxes chkbu1 up to this count.
        /// </summary>
        private int _buChkContrlNums = 14;//业务数据选择控件数量
        /// <summary>
        /// Set true only on connect, when the source product is issyytv3 and its system variable
        /// reads exactly "1"; it is cleared on disconnect and drives the chkbd16 caption.
        /// </summary>
        private bool _bUsePubProm = false;//采用爱贝7通用促销支持模式

        public Dictionary<String, Object> _dicForm = new Dictionary<string, object>();

        public FrmFuncBase frmFunc;

        public FrmMain()
        {
            InitializeComponent();
        }

        private void picClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FrmBase_Load(object sender, EventArgs e)
        {
            // The build date shown is the last-write time of the running assembly file, so copying
            // or touching the file changes what is displayed.
            lbBuildDate.Text = "编译日期：" + System.IO.File.GetLastWriteTime(this.GetType().Assembly.Location).ToString("yyyy-MM-dd HH:mm:ss");
            lbVersion.Text = "版本号：" + GVar.Version;
            // Init runs on Load rather than in the constructor, so the ini path and saved settings
            // are applied after all controls exist.
            Init();
        }

        private void picMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void picbtn_MouseLeave(object sender, EventArgs e)
        {
            // Shared by both title-bar picture buttons; the sender identifies which one to
            // restore.
            PictureBox p = sender as PictureBox;
            p.BackColor = Color.Transparent;
        }

        private void picbtn_MouseMove(object sender, MouseEventArgs e)
        {
            PictureBox p = sender as PictureBox;
            // Hover colour for whichever picture button the cursor is over; MouseLeave puts the
            // transparent background back.
            p.BackColor = Color.FromArgb(105, 210, 236);
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            string errMsg = "";
            // Closing is vetoed while GFunc.isProcessWorking reports work in progress; its message
            // is shown and e.Cancel keeps the form open.
            if (GFunc.isProcessWorking(out errMsg))
            {
                MessageBox.Show(errMsg);
                e.Cancel = true;
                return;
            }
        }

        private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.Activate();
            this.ShowInTaskbar = true;
        }

        private void pnlTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // The form has no border and the panel sits at the form origin, so the panel
            // coordinates equal the offset of the cursor from the window corner.
            CPoint.X = -e.X;
            CPoint.Y = -e.Y;
        }

        private void pnlTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Point MyPoint = System.Windows.Forms.Control.MousePosition;
                // Example: pressing at (100, 20) inside the panel and dragging to screen (600,
                // 300) puts the window corner at (500, 280).
                MyPoint.Offset(CPoint.X, CPoint.Y);
                this.DesktopLocation = MyPoint;
            }
        }

        #region 初始化，功能模块
        private void Init()
        {
            // This default target selection is overridden by LoadParam a few lines later when the
            // ini holds a valid saved product.
            cbbDPro.SelectedItem = ("爱贝母婴7");
            // Keeps the selection area and import buttons disabled until a connection succeeds.
            this.SetStatus(false);

            GVar.AppDir = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            // LogWriter gets the same base directory, so logs and the ini file live beside the
            // executable.
            LogWriter.appDir = GVar.AppDir;

            // Every later Get/SetLocalSysParam call passes IniFile.FileName, so the path must be
            // made absolute here before LoadParam reads it.
            IniFile.FileName = Path.Combine(GVar.AppDir, IniFile.FileName);
            LoadParam();
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            string errMsg = "";
            // Connecting or disconnecting is refused while a transfer reports work in progress.
            if (GFunc.isProcessWorking(out errMsg))
            {
                MessageBox.Show(errMsg);
                return;
            }
            // The button caption doubles as the connection state: the connect caption means
            // disconnected, and any other caption takes the disconnect branch, so both this test
            // and the caption restored on disconnect must change together.
            if (btnConnect.Text == "连接(&C)")
            {
                try
                {
                    string sServer = SISString.Str2Str(txtSServer.Text).Trim();
                    // A blank port is allowed and becomes 1433 below; server, database and login
                    // are required, and each missing one focuses its box and stops.
                    string sPort = SISString.Str2Str(txtSPort.Text).Trim();//暂时非必输
                    string sDB, sLogin, sPwd;
                    sDB = SISString.Str2Str(txtSDB.Text).Trim();
                    sLogin = SISString.Str2Str(txtSLogin.Text).Trim();
                    sPwd = SISString.Str2Str(txtSPwd.Text).Trim();
                    if (sServer == "")
                    {
                        MessageBox.Show("请输入源数据库地址！");
                        txtSServer.Focus();
                        return;
                    }
                    if (sPort == "")
                    {
                        sPort = "1433";
                    }
                    if (sDB == "")
                    {
                        MessageBox.Show("请输入源数据库名称！");
                        txtSDB.Focus();
                        return;
                    }
                    if (sLogin == "")
                    {
                        MessageBox.Show("请输入源数据库用户名！");
                        txtSLogin.Focus();
                        return;
                    }
                    string dServer = SISString.Str2Str(txtDServer.Text).Trim();
                    string dPort = SISString.Str2Str(txtDPort.Text).Trim();
                    string dDB, dLogin, dPwd;
                    dDB = SISString.Str2Str(txtDDB.Text).Trim();
                    dLogin = SISString.Str2Str(txtDLogin.Text).Trim();
                    dPwd = SISString.Str2Str(txtDPwd.Text).Trim();
                    if (dServer == "")
                    {
                        MessageBox.Show("请输入目标数据库地址！");
                        txtDServer.Focus();
                        return;
                    }
                    if (dPort == "")
                    {
                        dPort = "1433";
                    }
                    if (dDB == "")
                    {
                        MessageBox.Show("请输入目标数据库名称！");
                        txtDDB.Focus();
                        return;
                    }
                    if (dLogin == "")
                    {
                        MessageBox.Show("请输入目标数据库用户名！");
                        txtDLogin.Focus();
                        return;
                    }
                    // Disabled while the connection attempts run; every failure path below
                    // re-enables it so the user can retry.
                    btnConnect.Enabled = false;

                    //如果源数据库无法连接，试用返回，不能再连接目标数据库，否则connectionstring会设为目标库，导致后续调用错误
                    if (GVar.SourceHelper.SetSqlConn(sServer, sPort, sDB, sLogin, sPwd, GVar.Appid) == false)
                    {
                        MessageBox.Show("源数据库连接失败!");
                        btnConnect.Enabled = true;
                        return;
                    }

                    // GVar.SProduct comes from the source combo text and must be set before
                    // CheckDB, which matches it against the source database file name.
                    string strSProd = cbbSPro.Text.Trim();
                    GVar.SProduct = GFunc.GetProductID(strSProd);

                    if (GVar.DesHelper.SetSqlConn(dServer, dPort, dDB, dLogin, dPwd, GVar.Appid) == false)
                    {
                        MessageBox.Show("目标数据库连接失败!");
                        btnConnect.Enabled = true;
                        return;
                    }

                    // CheckDB closes both connections itself when either database does not match
                    // its product, so only the button needs restoring here.
                    if (!CheckDB())
                    {
                        btnConnect.Enabled = true;
                        return;
                    }

                    GVar.IsOneServer = false;
                    // Compared as lower-cased text only, so the same machine written as a
                    // different host name or address counts as a different server.
                    if (sServer.ToLower() == dServer.ToLower() && sPort.ToLower() == dPort.ToLower())
                    {//源数据库和目标数据库在同一台服务器上
                        GVar.IsOneServer = true;
                    }

                    //record source database
                    GVar.sourceDb = sDB;

                    string sql = "";
                    //需首先确定是否在用商品爱贝7通用促销接口
                    if (GVar.SProduct == ProductEnum.issyytv3)
                    {
                        // Read from the source system table; only a value of exactly "1" turns on
                        // the shared-promotion mode.
                        sql = "select sys_var_value from t_sys_system where sys_var_id='use_Pub_PromIF'";
                        object valUsePubProm = GVar.SourceHelper.GetSingle(sql);
                        _bUsePubProm = SISString.TryStr(valUsePubProm) == "1" ? true : false;
                    }
                    else
                    {
                        _bUsePubProm = false;
                    }
                    
                    //load proc p_deal_sys_sheet_flow
                    sql = @"if exists(select 1 from sysobjects where name='p_deal_sys_sheet_flow' and type='P')
                    drop proc p_deal_sys_sheet_flow";
                    // The procedure is dropped and recreated on the target at every connect, so
                    // the target always runs the body held in ProcSql.Sql.
                    GVar.DesHelper.ExecuteSql(sql);
                    GVar.DesHelper.ExecuteSql(ProcSql.Sql);//加载处理流水单据的存储过程
                    //get database version
                    sql = "select @@version";
                    GVar.SourceDBVersion = SISString.TryStr(GVar.SourceHelper.GetSingle(sql));
                    GVar.DesDBVersion = SISString.TryStr(GVar.DesHelper.GetSingle(sql));
                    // The @@version text is reduced to "2000" when " 2000 " is found after
                    // position 0, otherwise to "N2000"; the same rule is applied to the target
                    // right after.
                    if (GVar.SourceDBVersion.IndexOf(" 2000 ") > 0)
                    {
                        GVar.SourceDBVersion = "2000";
                    }
                    else
                    {
                        GVar.SourceDBVersion = "N2000";
                    }

                    if (GVar.DesDBVersion.IndexOf(" 2000 ") > 0)
                    {
                        GVar.DesDBVersion = "2000";
                    }
                    else
                    {
                        GVar.DesDBVersion = "N2000";
                    }

                    // Must follow the _bUsePubProm assignment above, because it only reads that
                    // flag to set the promotion checkbox caption.
                    ChangedObjInfo();

                    btnConnect.Text = "断开连接";
                    btnConnect.Enabled = true;
                    // Connection fields are locked while connected, the selection area is enabled,
                    // and only now are the settings saved, so failed attempts never reach the ini
                    // file.
                    gbConSet.Enabled = false;
                    this.SetStatus(true);

                    this.SaveParam();
                }
                catch (System.Exception ex)
                {
                    // Any exception during connect leaves the caption as the connect text, so the
                    // next click tries to connect again.
                    MessageBox.Show("连接数据库失败：" + ex.Message);
                    btnConnect.Enabled = true;
                }
            }
            else
            {
                try
                {
                    btnConnect.Enabled = false;

                    // Disconnect branch: both helpers are closed before the controls are unlocked.
                    GVar.SourceHelper.CloseSqlConn();
                    GVar.DesHelper.CloseSqlConn();
                    btnConnect.Text = "连接(&C)";
                    btnConnect.Enabled = true;
                    gbConSet.Enabled = true;

                    // Retry and log export are disabled because their results belong to the
                    // session just closed.
                    btnReTransError.Enabled = false;
                    btnExportLog.Enabled = false;
                    this._bUsePubProm = false;
                    SetStatus(false);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("断开连接失败：" + ex.Message);
                    btnConnect.Enabled = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Applies the business group box state to chkbu1 up to the count: each child is ticked or
        /// cleared like the parent, except while _isFinshTrans is set, when only its Enabled state
        /// follows.
        /// </summary>
        private void chkBussData_CheckedChanged(object sender, EventArgs e)
        {
            bool bChecked = false;
            if (chkBussData.Checked)
            {
                bChecked = true;
            }
            for (int i = 1; i <= _buChkContrlNums; ++i)
            {
                string strControl = "chkbu" + i.ToString();
                // The recursive Find reaches the checkboxes nested inside gbData; the first match
                // is used.
                Control[] aControl = this.Controls.Find(strControl, true);
                if (aControl.Length > 0)
                {
                    CheckBoxEx chk = aControl[0] as CheckBoxEx;
                    if (!_isFinshTrans)
                    {
                        chk.Checked = bChecked;
                    }
                    chk.Enabled = bChecked;
                }
            }
            // This can turn gbBuss off again right after SetStatus enabled it, so the days option
            // follows the business group box.
            gbBuss.Enabled = bChecked;
            btnSBuss.Enabled = bChecked;
        }

        private void rb2_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by rb1 and rb2; both fire when the choice switches, and the one being cleared
            // changes nothing.
            RadioButton rb = sender as RadioButton;
            if (rb.Equals(rb1))
            {
                if (rb.Checked)
                {
                    txtBDays.Enabled = false;
                }
            }
            else if (rb.Equals(rb2))
            {
                if (rb.Checked)
                {
                    // The days box is editable only with the "recent days" option; btnTrans reads
                    // it only in that case.
                    txtBDays.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Enabling re-runs both group handlers with null arguments and then the radio handler for
        /// whichever option is checked, which also resets the child checkboxes to their group state
        /// unless _isFinshTrans is set; disabling only turns the groups and buttons off.
        /// </summary>
        private void SetStatus(bool bFlag) 
        {
            gbData.Enabled = bFlag;
            gbBuss.Enabled = bFlag;
            if (bFlag)
            {
                chkBaseInfo_CheckedChanged(null, null);
                chkBussData_CheckedChanged(null, null);
                if (rb1.Checked)
                {
                    rb2_CheckedChanged(rb1, null);
                }
                else
                {
                    rb2_CheckedChanged(rb2, null);
                }
            }
            btnTrans.Enabled = bFlag;
            btnMore.Enabled = bFlag;
        }

        #region 参数配置和保存
        private void SaveParam()
        {

            // Product, server, port, database and login for each side go to section CON; the
            // password boxes are not written, so they must be typed again after a restart.
            IniFile.SetLocalSysParam("CON", "sProName", SISString.Str2Str(cbbSPro.Text), IniFile.FileName);
            IniFile.SetLocalSysParam("CON", "sServer", SISString.Str2Str(txtSServer.Text), IniFile.FileName);
            IniFile.SetLocalSysParam("CON", "sPort", SISString.Str2Str(txtSPort.Text), IniFile.FileName);
            IniFile.SetLocalSysParam("CON", "sDB", SISString.Str2Str(txtSDB.Text), IniFile.FileName);
            IniFile.SetLocalSysParam("CON", "sLogin", SISString.Str2Str(txtSLogin.Text), IniFile.FileName);

            IniFile.SetLocalSysParam("CON", "dProName", SISString.Str2Str(cbbDPro.Text), IniFile.FileName);
            IniFile.SetLocalSysParam("CON", "dServer", SISString.Str2Str(txtDServer.Text), IniFile.FileName);
            IniFile.SetLocalSysParam("CON", "dPort", SISString.Str2Str(txtDPort.Text), IniFile.FileName);
            IniFile.SetLocalSysParam("CON", "dDB", SISString.Str2Str(txtDDB.Text), IniFile.FileName);
            IniFile.SetLocalSysParam("CON", "dLogin", SISString.Str2Str(txtDLogin.Text), IniFile.FileName);
        }

        private void LoadParam()
        {
            // A saved product name other than the two source combo items falls back to the first
            // item, so SelectedItem always finds a match.
            string sVal = SISString.Str2Str(IniFile.GetLocalSysParam("CON", "sProName", "孕婴童3", IniFile.FileName));
            if (sVal != "孕婴童3" && sVal != "专卖9")
            {
                sVal = "孕婴童3";
            }
            cbbSPro.SelectedItem = (sVal);
            // The handler is also called directly, so the default database name and note layout
            // are applied even when setting SelectedItem did not change the index and raised no
            // event.
            cbbPro_SelectedIndexChanged(cbbSPro, null);


            string dVal = SISString.Str2Str(IniFile.GetLocalSysParam("CON", "dProName", "爱贝母婴7", IniFile.FileName));
            if (dVal != "爱贝母婴7" && dVal != "专卖10")
            {
                dVal = "爱贝母婴7";
            }
            cbbDPro.SelectedItem = (dVal);
            cbbPro_SelectedIndexChanged(cbbDPro, null);

            txtSServer.Text = IniFile.GetLocalSysParam("CON", "sServer", "127.0.0.1", IniFile.FileName);
            // Missing keys fall back to the same defaults the designer sets: local address, port
            // 1433 and login sa.
            txtSPort.Text = IniFile.GetLocalSysParam("CON", "sPort", "1433", IniFile.FileName);
            // This runs after the product handlers, so a saved database name overrides the default
            // name those handlers filled in; without one, that default stays.
            txtSDB.Text = IniFile.GetLocalSysParam("CON", "sDB", txtSDB.Text, IniFile.FileName);
            txtSLogin.Text = IniFile.GetLocalSysParam("CON", "sLogin", "sa", IniFile.FileName);

            txtDServer.Text = IniFile.GetLocalSysParam("CON", "dServer", "127.0.0.1", IniFile.FileName);
            txtDPort.Text = IniFile.GetLocalSysParam("CON", "dPort", "1433", IniFile.FileName);
            txtDDB.Text = IniFile.GetLocalSysParam("CON", "dDB", txtDDB.Text, IniFile.FileName);
            txtDLogin.Text = IniFile.GetLocalSysParam("CON", "dLogin", "sa", IniFile.FileName);
        }
        #endregion

        private void btnTrans_Click(object sender, EventArgs e)
        {
            // The target version check runs first, before the busy check, and queries the target
            // on every click.
            string sql = "select sys_var_value from t_sys_system where sys_var_id='database_version'";
            string ver = SISString.TryStr(GVar.DesHelper.GetSingle(sql));
            // Values shorter than 11 characters are rejected here, so the Substring(3, 8) below
            // cannot run past the end.
            if (ver.Length < 11)
            {
                MessageBox.Show("检索目标数据库版本号失败，请重试");
                return;
            }
            // Characters at indices 3 to 10 are parsed as one integer and compared with the
            // minimum in the code; this applies only to the first target product, and the second
            // target skips the check.
            if (cbbDPro.Text == "爱贝母婴7" && SISString.TryInt(ver.Substring(3, 8)) < 20191218)
            {
                MessageBox.Show("本工具要求爱贝7必须升级至[V7 20191218]或后续版本，\r\n当前版本["+ver+"]过低，请先升级！");
                return;
            }

            string errMsg = "";
            if (GFunc.isProcessWorking(out errMsg))
            {
                MessageBox.Show(errMsg);
                return;
            }

            // days stays 0 unless business data and the recent option are both chosen; then a
            // blank, non-numeric or non-positive entry stops the import.
            int days = 0;
            if (chkBussData.Checked && rb2.Checked)
            {
                days = SISString.TryInt(txtBDays.Text.Trim());
                if (days <= 0)
                {
                    MessageBox.Show("请输入导入最近业务天数!");
                    txtBDays.Focus();
                    return;
                }
            }
            #region check status
            if (chkBaseInfo.Checked)
            {
                GVar.TranSet.isTransBase = true;
            }
            else
            {
                GVar.TranSet.isTransBase = false;
            }

            if (chkBussData.Checked)
            {
                GVar.TranSet.isTransBuss = true;
            }
            else
            {
                GVar.TranSet.isTransBuss = false;
            }

            if (rb1.Checked)
            {
                GVar.TranSet.oper_date = "";
            }
            else
            {
                // With the default 365 the start date is the calendar day 365 days before today,
                // formatted yyyy-MM-dd; an empty oper_date stands for all business data.
                GVar.TranSet.oper_date = DateTime.Now.AddDays(-days).ToString("yyyy-MM-dd");
            }
            #endregion

            int batchNums = SISString.TryInt(IniFile.GetLocalSysParam("CON", "batchNums", "0", IniFile.FileName));
            if (batchNums <= 0)
            {
                batchNums = this.IbatchNums;
            }

            GVar.IsDirectCopy = false;
            // Direct copy is on only when the ini key IsDC is exactly "1"; it is reset to false at
            // each start so an older setting does not linger.
            if (IniFile.GetLocalSysParam("CON", "IsDC", "0", IniFile.FileName) == "1")
            {
                GVar.IsDirectCopy = true;
                
            }

            // The list is rebuilt on every start: checked base types in chkbd number order first,
            // then checked business types in chkbu number order, so the worker sees control-number
            // order, not screen order.
            GVar.tranDataList.Clear();
            if (GVar.TranSet.isTransBase)
            {
                for (int i = 1; i <= _bdChkControlNums; ++i)
                {
                    string strControl = "chkbd" + i.ToString();
                    Control[] aControl = this.Controls.Find(strControl, true);
                    if (aControl.Length > 0)
                    {
                        CheckBoxEx chk = aControl[0] as CheckBoxEx;
                        if (chk.Checked)
                        {
                            GVar.tranDataList.Add(chk.dataType);
                        }
                    }
                }
            }
            if (GVar.TranSet.isTransBuss)
            {
                for (int i = 1; i <= _buChkContrlNums; ++i)
                {
                    string strControl = "chkbu" + i.ToString();
                    Control[] aControl = this.Controls.Find(strControl, true);
                    if (aControl.Length > 0)
                    {
                        CheckBoxEx chk = aControl[0] as CheckBoxEx;
                        if (chk.Checked)
                        {
                            GVar.tranDataList.Add(chk.dataType);
                        }
                    }
                }
            }
            // Nothing is started when no child box is ticked, even if a group checkbox is.
            if (GVar.tranDataList.Count == 0)
            {
                MessageBox.Show("请选择需要导入的数据类型!");
                return;
            }
            
            // Informational only: the import continues after this notice.
            if (cbbDPro.Text == "爱贝母婴7" && GVar.tranDataList.Contains(DataType.vipInfo))
            {
                MessageBox.Show(@"注意：导入会员资料后，需要在爱贝7-【期初积分储值转换】中转换后方可使用。", GVar.AppTitle);
            }
            // Point or stored-value flows without member data stop the import here.
            if (GVar.tranDataList.Contains(DataType.bussAccList) || GVar.tranDataList.Contains(DataType.BussSaveList))
            {
                if (!GVar.tranDataList.Contains(DataType.vipInfo))
                {
                    MessageBox.Show(@"为确保正确处理期初积分储值，积分流水或储值流水必须与会员档案一起导入！", GVar.AppTitle);
                    return;
                }               
            }

            // Index 1 is the result tab, so the log is visible while the worker writes to it.
            tabMain.SelectedIndex = 1;
            this.setWorkingStatus();
            
            // The error list and the visible log are cleared before the new run; the retry button
            // works from whatever this run leaves behind.
            GVar.ErrTransList.Clear();
            lbl1.Items.Clear();

            if (cbbDPro.Text == "爱贝母婴7")
            {
                // DProduct is recorded here because the retry button picks the worker class from
                // it rather than from the combo.
                GVar.DProduct = ProductEnum.issabmyv7;
                // The last constructor argument is false for a normal import; the retry path
                // passes true.
                CDataTransPro transPro = new CDataTransPro(1,  batchNums, false);
                transPro.OnMessage += OnTransMessage1;
                transPro.OnCompleteEvent += OnComplete;
                // The worker runs on its own thread, so its message and completion events arrive
                // off the UI thread and are marshalled by OnTransMessage1 and OnComplete.
                thread[0] = new Thread(new ThreadStart(transPro.doWork));
                thread[0].Start();
            }
            else if(cbbDPro.Text == "专卖10")
            {
                GVar.DProduct = ProductEnum.isszmv10;
                CDataTransProZm10 transPro = new CDataTransProZm10(1, batchNums, false);
                transPro.OnMessage += OnTransMessage1;
                transPro.OnCompleteEvent += OnComplete;
                thread[0] = new Thread(new ThreadStart(transPro.doWork));
                thread[0].Start();
            }
        }

        /// <summary>
        /// Locks every action button and the selection area for the length of a run; OnComplete is
        /// the only place that unlocks them again.
        /// </summary>
        private void setWorkingStatus()
        {
            btnTrans.Text = "正在导入";
            btnTrans.Enabled = false;
            btnMore.Enabled = false;
            btnConnect.Enabled = false;
            btnReTransError.Enabled = false;
            btnExportLog.Enabled = false;
            this.SetStatus(false);
        }

        #region 导入数据处理
        public void OnTransMessage1(string msg)
        {
            // Off the UI thread the call re-posts itself with BeginInvoke, which does not wait, so
            // the worker keeps running while the line is queued.
            if (this.lbl1.InvokeRequired)
            {
                EventThreadMessage etm = new EventThreadMessage(OnTransMessage1);
                this.BeginInvoke(etm, new object[] { msg });
            }
            else
            {
                lbl1.Items.Add(msg);
                Graphics g = lbl1.CreateGraphics();
                int nHscroll = 0;
                // The horizontal extent is the measured width of the newest line plus 300 pixels
                // and only ever grows, so one long line keeps the scroll range wide.
                nHscroll = (int)g.MeasureString(lbl1.Items[lbl1.Items.Count - 1].ToString(), lbl1.Font).Width;
                g.Dispose();
                nHscroll += 300;
                if (nHscroll > lbl1.HorizontalExtent)
                {
                    lbl1.HorizontalExtent = nHscroll;
                }
                // TopIndex is set from the item count and the number of visible rows to keep the
                // newest lines in view.
                lbl1.TopIndex = lbl1.Items.Count - lbl1.Height / lbl1.ItemHeight + 10;
            }
        }


        public void OnComplete()
        {
            bool bFlag = true;
            // Any true entry in GVar.pWArray means work is still running, and the call does
            // nothing; this test runs again after marshalling to the UI thread.
            for (int i = 0; i < GVar.pWArray.Length; i++)
            {
                if (GVar.pWArray[i])
                {
                    bFlag = false;
                    break;
                }
            }
            
            if (bFlag) 
            {
                if (this.btnTrans.InvokeRequired)
                {
                    CompleteThreadMessage ctm = new CompleteThreadMessage(OnComplete);
                    this.BeginInvoke(ctm, new object[] { });
                }
                else
                {
                    string sPath = ""; string errMsg = ""; string log = "";
                    // The automatic log goes to the application base directory under a name ending
                    // in a 14-digit yyyyMMddHHmmss timestamp, so each run gets its own file.
                    sPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase,
                         "转换日志" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt");
                    if (SaveTransLog(sPath, out errMsg))
                    {
                        log = "---转换日志已自动保存为：" + sPath + " ，可打开查看。";
                        this.lbl1.Items.Add(log);
                    }
                    else
                    {
                        log = "---转换日志自动保存失败：" + errMsg;
                        this.lbl1.Items.Add(log);
                        log = "为方便查看，建议另存日志。";
                        this.lbl1.Items.Add(log);
                    }

                    //show special error tip
                    bool bError = false;
                    // The scan runs after the save message is added, over every log line
                    // lower-cased; empty lines and the "no failed records" line are skipped, and
                    // the first line with any listed keyword, such as outofmemory or dbnull.value,
                    // triggers one warning box.
                    for (int i = 0; i < this.lbl1.Items.Count; i++)
                    {
                        string info = SISString.Str2Str(this.lbl1.Items[i].ToString()).Trim().ToLower();
                        if (info.IndexOf("当前没有导入失败的记录") >= 0 || String.IsNullOrEmpty(info))
                        {//过虑跳过此记录
                            continue;
                        }

                        if (info.IndexOf("无效") >= 0 || info.IndexOf("outofmemory") >= 0 || info.IndexOf("不允许") >= 0
                            || info.IndexOf("dbnull.value") >= 0 || info.IndexOf("失败") >= 0 || info.IndexOf("不存在数据表") >= 0)
                        {
                            bError = true;
                            break;
                        }
                    }
                    if (bError)
                    {
                        MessageBox.Show("注意：可能存在部分数据转换异常，请务必仔细查看转换日志！！！\r\n建议将原产品与目标产品均升级至最新版本后再转换试试。",
                            "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    btnTrans.Enabled = true;
                    btnMore.Enabled = true;
                    btnTrans.Text = "开始导入(&I)";
                    btnTrans.Enabled = true;
                    btnConnect.Enabled = true;

                    btnReTransError.Enabled = true;
                    btnExportLog.Enabled = true;


                    // The flag makes SetStatus re-enable the child checkboxes without changing
                    // their ticks; it is cleared at once so later group clicks tick and clear
                    // children again.
                    _isFinshTrans = true;
                    SetStatus(true);
                    _isFinshTrans = false;

                    // Selecting the last item scrolls the list to the end, and clearing the
                    // selection removes the highlight.
                    lbl1.SelectedIndex = lbl1.Items.Count - 1;
                    lbl1.SelectedIndex = -1;
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// 保存转换日志
        /// </summary>
        /// <param name="file"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private bool SaveTransLog(string file, out string errMsg)
        {
            try
            {
                errMsg = "";
                // An empty path writes nothing but still returns true.
                if (file.Length > 0)
                {
                    string sPath = file;
                    // FileMode.Create overwrites an existing file, and each ListBox item becomes
                    // one UTF-8 line.
                    using (FileStream MyFileStream = new FileStream(sPath, FileMode.Create))
                    using (StreamWriter MyStreamWriter = new StreamWriter(MyFileStream, Encoding.UTF8))
                    {
                        for (int k = 0; k < lbl1.Items.Count; k++)
                        {
                            MyStreamWriter.WriteLine(lbl1.Items[k].ToString());
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                // Any I/O failure is returned as a message instead of being thrown, so both
                // callers only check the result.
                errMsg = e.Message;
                return false;
            }
        }

        private void btnExportLog_Click(object sender, EventArgs e)
        {
            string errMsg = "";
            if (GFunc.isProcessWorking(out errMsg))
            {
                MessageBox.Show(errMsg);
                return;
            }

            // An empty log is refused before the dialog opens.
            if (this.lbl1.Items.Count == 0)
            {
                MessageBox.Show("当前无日志信息，无法另存！");
                return;
            }

            SaveFileDialog sfDlg = new SaveFileDialog();
            sfDlg.Filter = @"(*.txt)|*.txt";
            sfDlg.InitialDirectory = @"d:\";
            sfDlg.FilterIndex = 2;
            sfDlg.RestoreDirectory = true;
            DialogResult dlgRes = sfDlg.ShowDialog();
            if (dlgRes == DialogResult.OK)
            {
                if (sfDlg.FileName.Length > 0)
                {
                    string saveErr = "";
                    // The same writer as the automatic save is used, so an exported file matches
                    // the auto-saved one line for line.
                    if (SaveTransLog(sfDlg.FileName, out saveErr))
                    {
                        MessageBox.Show("日志另存成功！");
                    }
                    else
                    {
                        MessageBox.Show("日志另存失败：" + saveErr);
                    }
                }
            }
            sfDlg.Dispose();
        }
        #endregion

        private void btnReTransError_Click(object sender, EventArgs e)
        {
            string errMsg = "";
            if (GFunc.isProcessWorking(out errMsg))
            {
                MessageBox.Show(errMsg);
                return;
            }

            // A retry starts a fresh log but keeps GVar.tranDataList, TranSet and the error list
            // as the last import left them.
            lbl1.Items.Clear();

            int batchNums = SISString.TryInt(IniFile.GetLocalSysParam("CON", "batchNums", "0", IniFile.FileName));
            if (batchNums <= 0)
            {
                batchNums = this.IbatchNums;
            }
            this.setWorkingStatus();
            // The worker is chosen from the product of the last import, not from the current combo
            // selection.
            if (GVar.DProduct == ProductEnum.issabmyv7)
            {
                // The last argument is true here, where a normal import passes false.
                CDataTransPro transPro = new CDataTransPro(1, batchNums, true);
                transPro.OnMessage += OnTransMessage1;
                transPro.OnCompleteEvent += OnComplete;
                thread[0] = new Thread(new ThreadStart(transPro.doWork));
                thread[0].Start();
            }
            else if (GVar.DProduct == ProductEnum.isszmv10)
            {
                CDataTransProZm10 transPro = new CDataTransProZm10(1, batchNums, true);
                transPro.OnMessage += OnTransMessage1;
                transPro.OnCompleteEvent += OnComplete;
                thread[0] = new Thread(new ThreadStart(transPro.doWork));
                thread[0].Start();
            }
        }

        private void chkBaseInfo_CheckedChanged(object sender, EventArgs e)
        {
            // Applies the base group box state to chkbd1 up to the count, with the same
            // _isFinshTrans rule as the business handler, and enables or disables its invert
            // button.
            bool bChecked = false;
            if (chkBaseInfo.Checked)
            {
                bChecked = true;
            }
            for (int i = 1; i <= _bdChkControlNums; ++i)
            {
                string strControl = "chkbd" + i.ToString();
                Control[] aControl = this.Controls.Find(strControl, true);
                if (aControl.Length > 0)
                {
                    CheckBoxEx chk = aControl[0] as CheckBoxEx;
                    if (!_isFinshTrans)
                    {
                        chk.Checked = bChecked;
                    }
                    chk.Enabled = bChecked;
                }
            }

            btnSBaseCode.Enabled = bChecked;
        }

        private void btnSBaseCode_Click(object sender, EventArgs e)
        {
            // Flips each base checkbox on its own, so a mixed selection becomes its complement
            // rather than all on or all off.
            for (int i = 1; i <= _bdChkControlNums; ++i)
            {
                string strControl = "chkbd" + i.ToString();
                Control[] aControl = this.Controls.Find(strControl, true);
                if (aControl.Length > 0)
                {
                    CheckBoxEx chk = aControl[0] as CheckBoxEx;
                    chk.Checked = !chk.Checked;
                }
            }
        }

        private void btnSBuss_Click(object sender, EventArgs e)
        {
            // Same inversion for the business checkboxes.
            for (int i = 1; i <= _buChkContrlNums; ++i)
            {
                string strControl = "chkbu" + i.ToString();
                Control[] aControl = this.Controls.Find(strControl, true);
                if (aControl.Length > 0)
                {
                    CheckBoxEx chk = aControl[0] as CheckBoxEx;
                    chk.Checked = !chk.Checked;
                }
            }
        }

        private void chkbu5_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void btnMore_Click(object sender, EventArgs e)
        {
            // The dialog receives the in-code default batch size; btnTrans reads the effective
            // value from the ini key batchNums.
            FrmMoreSet frmMS = new FrmMoreSet(IbatchNums);
            frmMS.ShowDialog();
        }

        private void buttonEx1_Click_2(object sender, EventArgs e)
        {
            string strSql = @"select * from t_bd_item_info  where item_no='005050024' ";
            GVar.SourceHelper.CloseSqlConn();

            DataTable dt = GVar.SourceHelper.GetData(strSql);

            if (dt != null && dt.Rows.Count > 0)
            {
                string bf = dt.Rows[0]["item_clsno"].ToString();
                MessageBox.Show(bf);
            }
            else
            {
                MessageBox.Show("Query ERROR");
            }

            
            strSql = @"exec p_get_item_info";
            GVar.SourceHelper.CloseSqlConn();

            dt = GVar.SourceHelper.GetData(strSql);

            if (dt != null && dt.Rows.Count > 0)
            {
                string bf = dt.Rows[0]["item_clsno"].ToString();
                MessageBox.Show(bf);
            }
            else
            {
                MessageBox.Show(@"2 Query ERROR");
            }
        }

        private void cbbPro_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender decides the branch: the source combo sets the source database default,
            // anything else is treated as the target combo; both branches then adjust captions and
            // notes for the current pair.
            ComboBox cb = sender as ComboBox;
            if (cb.Equals(cbbSPro))
            {
                if (cbbSPro.Text == "专卖9")
                {
                    // The second source item always fills its default database name, and the rest
                    // depends on the target selection.
                    txtSDB.Text = "isszmv9";
                    if (cbbDPro.Text == "爱贝母婴7")
                    {
                        chkbd15.Text = "储值项目（转计次）";
                        // With the first target, chkbd15 gets a longer caption, so chkbd9 is moved
                        // to start right after it.
                        chkbd9.Location = new Point(chkbd15.Location.X + chkbd15.Width, chkbd9.Location.Y);
                        this.chkbu6.Visible = false;

                        lbs3.Text = "3.导入促销方案时，注意事项如下：";

                        this.lbPromTip.Text = "1).只导入未过期的促销方案；2).赠送礼券类促销，爱贝7中支持赠送具体礼券类型，而专卖9不支持，因此，此部分促销方案不做导入；3).买满送（混合）促销方案，由于专卖9不支持交叉（或并列），与爱贝7有较大区别，此部分促销方案也不做导入";
                        // The two note variants use heights 40 and 51; the stacking code below
                        // places the following labels from this height.
                        this.lbPromTip.Size = new Size(490, 40);//重置成1行高度
                    }
                    else if (cbbDPro.Text == "专卖10")
                    {
                        chkbd15.Text = "储值项目";
                        chkbd9.Location = new Point(chkbd19.Location.X, chkbd9.Location.Y);
                        this.chkbu6.Visible = false;

                        lbs3.Text = "3.导入促销方案时，注意事项如下：";

                        this.lbPromTip.Text = "1).只导入未过期的促销方案；2).赠送礼券类促销，专卖10中支持赠送具体礼券类型，而专卖9不支持，因此，此部分促销方案不做导入；3).如专卖10启用新方案式促销接口，针对买满送（混合）促销，由于专卖9不支持交叉（或并列），与新通用促销有较大区别，此部分促销也不做导入";
                        this.lbPromTip.Size = new Size(490, 51);//重置成2行高度
                    }
                }
                else if (cbbSPro.Text == "孕婴童3")
                {
                    if (cbbDPro.Text == "爱贝母婴7")
                    {
                        // The first source item with the first target restores the designer
                        // layout: the original caption, chkbd9 back at (518, 60) and chkbu6 shown
                        // again.
                        txtSDB.Text = "issyytv3";
                        chkbd15.Text = "计次信息";
                        chkbd9.Location = new Point(518, 60);
                        this.chkbu6.Visible = true;

                        lbs3.Text = "3.导入非通用促销时，注意事项如下：";

                        this.lbPromTip.Text = "1).只导入未过期的促销方案；2).买满送（混合）促销，只导入交叉或并列促销方案；3).买满N元加M元送赠品、累计买满N个数量赠送M个商品/礼券、买满N元加M元送赠品（混合）、买满N个商品加M元送赠品/礼券（混合），如有设置参与（或不参与）商品，此部分促销将不做导入；4) N件商品M元（混合），爱贝7中不支持，也不做导入";
                        this.lbPromTip.Size = new Size(490, 51);//重置成2行高度
                    }
                    else
                    {
                        // The first source item is refused with the second target: the source is
                        // switched to its second item and the handler runs again for that pair.
                        MessageBox.Show("暂时不支持孕婴童3转专卖10！");
                        cbbSPro.Text = "专卖9";
                        cbbPro_SelectedIndexChanged(cbbSPro, null);
                    }
                }
            }
            else
            {
                if (cbbDPro.Text == "爱贝母婴7")
                {
                    // Choosing the first target always fills its default database name, whichever
                    // source is selected.
                    txtDDB.Text = "issabmyv7";
                    if (cbbSPro.Text == "专卖9")
                    {
                        chkbd15.Text = "储值项目（转计次）";
                        chkbd9.Location = new Point(chkbd15.Location.X + chkbd15.Width, chkbd9.Location.Y);
                        this.chkbu6.Visible = false;

                        lbs3.Text = "3.导入促销方案时，注意事项如下：";

                        this.lbPromTip.Text = "1).只导入未过期的促销方案；2).赠送礼券类促销，爱贝7中支持赠送具体礼券类型，而专卖9不支持，因此，此部分促销方案不做导入；3).买满送（混合）促销方案，由于专卖9不支持交叉（或并列），与爱贝7有较大区别，此部分促销方案也不做导入";
                        this.lbPromTip.Size = new Size(490, 40);//重置成1行高度
                    }
                    else if (cbbSPro.Text == "孕婴童3")
                    {
                        txtSDB.Text = "issyytv3";
                        chkbd15.Text = "计次信息";
                        chkbd9.Location = new Point(518, 60);
                        this.chkbu6.Visible = true;

                        lbs3.Text = "3.导入非通用促销时，注意事项如下：";

                        this.lbPromTip.Text = "1).只导入未过期的促销方案；2).买满送（混合）促销，只导入交叉或并列促销方案；3).买满N元加M元送赠品、累计买满N个数量赠送M个商品/礼券、买满N元加M元送赠品（混合）、买满N个商品加M元送赠品/礼券（混合），如有设置参与（或不参与）商品，此部分促销将不做导入；4) N件商品M元（混合），爱贝7中不支持，也不做导入";
                        this.lbPromTip.Size = new Size(490, 51);//重置成2行高度
                    }
                }
                else if (cbbDPro.Text == "专卖10")
                {
                    if (cbbSPro.Text == "专卖9")
                    {
                        txtDDB.Text = "isszmv10";
                        chkbd15.Text = "储值项目";
                        chkbd9.Location = new Point(chkbd19.Location.X, chkbd9.Location.Y);
                        this.chkbu6.Visible = false;

                        lbs3.Text = "3.导入促销方案时，注意事项如下：";

                        this.lbPromTip.Text = "1).只导入未过期的促销方案；2).赠送礼券类促销，专卖10中支持赠送具体礼券类型，而专卖9不支持，因此，此部分促销方案不做导入；3).如专卖10启用新方案式促销接口，针对买满送（混合）促销，由于专卖9不支持交叉（或并列），与新通用促销有较大区别，此部分促销也不做导入";
                        this.lbPromTip.Size = new Size(490, 51);//重置成2行高度
                    }
                    else if (cbbSPro.Text == "孕婴童3")
                    {
                        // The same unsupported pair reached from the target side switches the
                        // target back to its first item and re-runs the handler.
                        MessageBox.Show("暂时不支持孕婴童3转专卖10！");
                        cbbDPro.Text = "爱贝母婴7";
                        cbbPro_SelectedIndexChanged(cbbDPro, null);
                    }
                }
            }

            // With the second target, note 2 is hidden, notes 3 to 5 are renumbered down by one
            // and the product name in note 5 is swapped; the else branch reverses both, and
            // because these are text replacements the result depends on the current text.
            if (cbbDPro.Text == "专卖10")
            {
                lbs2.Visible = false;
                // When lbs2 is hidden, lbs3 moves up to 6 pixels under lbs1, closing the gap.
                lbs3.Location = new Point(lbs3.Location.X, lbs1.Location.Y + lbs1.Height + 6);

                lbs3.Text = lbs3.Text.Replace("3.", "2.");
                lbs4.Text = lbs4.Text.Replace("4.", "3.");
                lbs5.Text = lbs5.Text.Replace("5.", "4.");
                lbs5.Text = lbs5.Text.Replace("爱贝7", "专卖10");
            }
            else
            {
                lbs2.Visible = true;
                lbs3.Location = new Point(lbs3.Location.X, lbs2.Location.Y + lbs2.Height + 6);

                lbs3.Text = lbs3.Text.Replace("2.", "3.");
                lbs4.Text = lbs4.Text.Replace("3.", "4.");
                lbs5.Text = lbs5.Text.Replace("4.", "5.");
                lbs5.Text = lbs5.Text.Replace("专卖10", "爱贝7");
            }
            
            // Each following label is placed 6 pixels below the bottom of the one before it; for
            // example, lbs3 at Y 427 with height 12 puts lbPromTip at 445, and a 51-pixel note
            // puts lbs4 at 502.
            lbPromTip.Location = new Point(lbPromTip.Location.X, lbs3.Location.Y + lbs3.Height + 6);
            lbs4.Location = new Point(lbPromTip.Location.X, lbPromTip.Location.Y + lbPromTip.Height + 6);

            lbs4_1.Location = new Point(lbs4.Location.X, lbs4.Location.Y + lbs4.Height + 6);
            lbs5.Location = new Point(lbs4_1.Location.X, lbs4_1.Location.Y + lbs4_1.Height + 6);

        }

        /// <summary>
        /// 修改促销导入描述
        /// </summary>
        private void ChangedObjInfo()
        {
            // Only the caption changes; the checkbox keeps its promSheet data type in both modes.
            if (_bUsePubProm)
            {
                chkbd16.Text = "通用促销";
            }
            else
            {
                chkbd16.Text = "促销方案";
            }
        }

        private bool CheckDB()
        {
            string sdb = txtSDB.Text.Trim();
            string ddb = txtDDB.Text.Trim();
            string strcheck = GVar.SProduct.ToString().ToLower();

            // Reads the logical name of the first file whose path contains MDF; each database must
            // carry its product identifier in that name.
            string sql = "select top 1 name from sysfiles with(nolock) where charindex('MDF',upper(filename)) > 0";
            object valS = GVar.SourceHelper.GetSingle(sql);
            string sValS = SISString.TryStr(valS).Trim().ToLower();

            string selPro = cbbSPro.Text;
            // Example: source product issyytv3 passes only if the lower-cased name contains
            // "issyytv3"; an empty result passes the check unchecked.
            if (sValS.Length > 0 && sValS.IndexOf(strcheck.ToLower()) < 0)
            {
                MessageBox.Show("注意：源数据库[" + sdb + "]非[" + selPro + "]数据库，请检查！");
                // On a mismatch both connections are closed here, so the caller only restores its
                // button.
                GVar.SourceHelper.CloseSqlConn();
                GVar.DesHelper.CloseSqlConn();
                return false;
            }


            object valD = GVar.DesHelper.GetSingle(sql);
            string sValD = SISString.TryStr(valD).Trim().ToLower();

            string desCheck = "";
            // The first target item expects issabmyv7 in the file name, and any other selection
            // expects isszmv10.
            if (cbbDPro.Text == "爱贝母婴7")
            {
                desCheck = "issabmyv7";
            }
            else
            {
                desCheck = "isszmv10";
            }
            // As with the source, an empty file name from the target passes, and only a non-empty
            // name lacking the expected text fails.
            if (sValD.Length > 0 && sValD.IndexOf(desCheck) < 0)
            {
                MessageBox.Show("注意：目标数据库[" + ddb + "]非产品[" + cbbDPro.Text + "]数据库，请检查！");
                GVar.SourceHelper.CloseSqlConn();
                GVar.DesHelper.CloseSqlConn();
                return false;
            }

            return true;
        }
    }
}
