using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataTrans.Com;
using Xunit;

namespace DataTrans.Tests
{
    /// <summary>
    /// The database jobs, run from the window against the SQL Server stand-in (stubs/sqlserver),
    /// whose sample databases are reloaded before each test.
    /// </summary>
    public class DatabaseTests : WindowFixture
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this reload and reset run before every
        /// test.
        /// </summary>
        public DatabaseTests()
        {
            // Walks up from the application base until a folder contains stubs. For example,
            // /r/tests/bin/Debug/ is trimmed to /r/tests/bin/Debug and becomes /r/tests/bin.
            // TrimEnd is needed because GetDirectoryName of a path that ends in / only drops the
            // slash. If no ancestor has stubs, the walk reaches null and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            // A failed reload must fail the test here, since later assertions count rows of the
            // freshly loaded sample data.
            Process load = Process.Start(new ProcessStartInfo("bash", Path.Combine(dir, "stubs/sqlserver/load")) { UseShellExecute = false });
            load.WaitForExit();
            Assert.Equal(0, load.ExitCode);
            // ErrTransList is static, so failed tables left by an earlier test would otherwise
            // carry into the retry test's expectations.
            GVar.ErrTransList.Clear();
        }

        public override void Dispose()
        {
            Ui.Run(() =>
            {
                // 断开连接 on the connect button means the window is still connected. Invoking the
                // handler once toggles it back, as the first test checks with the 连接(&C) caption.
                if (Form != null && !Form.IsDisposed && C<Button>("btnConnect").Text == "断开连接")
                {
                    Ui.Click(Form, "btnConnect_Click");
                }
            });
            base.Dispose();
        }

        /// <summary>
        /// Opens a fresh connection for every call and returns the first column of the first row,
        /// or null when no row comes back. The connection is disposed once the scalar is read.
        /// </summary>
        private static object Query(string db, string sql)
        {
            using (SqlConnection conn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=" + db + ";User ID=sa;Password=sa"))
            {
                conn.Open();
                return new SqlCommand(sql, conn).ExecuteScalar();
            }
        }

        /// <summary>
        /// Only the source password varies, so a wrong one can be tried while the target always
        /// uses sa. The port boxes are not touched, so a port typed earlier in a test stays in
        /// effect.
        /// </summary>
        private void Connect(string sPro, string sDb, string dPro, string dDb, string pwd = "sa")
        {
            Ui.Run(() =>
            {
                C<ComboBox>("cbbSPro").SelectedItem = sPro;
                C<ComboBox>("cbbDPro").SelectedItem = dPro;
                C<TextBox>("txtSDB").Text = sDb;
                C<TextBox>("txtDDB").Text = dDb;
                C<TextBox>("txtSPwd").Text = pwd;
                C<TextBox>("txtDPwd").Text = "sa";
                Ui.Click(Form, "btnConnect_Click");
            });
        }

        /// <summary>Starts an import or retry with the given handler and waits until the window says it is done.</summary>
        private string[] Run(string handler = "btnTrans_Click")
        {
            Ui.Run(() =>
            {
                Ui.Click(Form, handler);
                // Messages are pumped until the start button shows its idle caption again and the
                // export-log button is enabled. Only then are the log lines read.
                Ui.PumpUntil(() => C<Button>("btnTrans").Text == "开始导入(&I)" && C<Button>("btnExportLog").Enabled);
            });
            // One string per list box line, in display order, so tests can match exact indented
            // lines.
            return Ui.Get<ListBox>(Form, "lbl1").Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        /// <summary>Checks exactly the boxes of these data kinds, as a user does.</summary>
        private void Choose(bool recentDays, params DataType[] kinds)
        {
            Ui.Run(() =>
            {
                C<CheckBox>("chkBaseInfo").Checked = true;
                // The business-data box is ticked when any chosen kind sorts at or after
                // DataType.pmSheet. This relies on the enum placing every business kind from
                // pmSheet on.
                C<CheckBox>("chkBussData").Checked = kinds.Any(k => k >= DataType.pmSheet);
                // Names chkbd1 to chkbd19 and chkbu1 to chkbu14 are searched in all child
                // controls. A name with no control adds nothing, and a found control that is not a
                // CheckBoxEx makes the cast throw. Each box ends ticked only if its dataType is
                // among kinds, which also unticks boxes left from an earlier Choose in the same
                // test.
                foreach (CheckBoxEx box in Enumerable.Range(1, 19).Select(i => "chkbd" + i).Concat(Enumerable.Range(1, 14).Select(i => "chkbu" + i))
                    .SelectMany(n => Form.Controls.Find(n, true)).Cast<CheckBoxEx>())
                {
                    box.Checked = kinds.Contains(box.dataType);
                }
                // rb2 selects the recent-days import and rb1 the full one. The day count is reset
                // to 30 either way, and a test that wants another count sets it afterwards.
                C<RadioButton>(recentDays ? "rb2" : "rb1").Checked = true;
                C<TextBox>("txtBDays").Text = "30";
            });
        }

        /// <summary>
        /// Convert.ToInt32 turns a null scalar into 0, so a query that returns no row counts as 0.
        /// </summary>
        private static int Count(string db, string sql)
        {
            return Convert.ToInt32(Query(db, sql));
        }

        [Fact]
        public void ConnectChecksFieldsAndDatabasesThenDisconnects()
        {
            Open();
            // The empty target name is the first field check expected to fire.
            Connect("孕婴童3", "issyytv3", "爱贝母婴7", "");
            Ui.AssertShown("请输入目标数据库名称！");
            // Port 1 makes the source connection fail. It stays set for the next Connect, which is
            // why it is put back to 1433 afterwards.
            Ui.Run(() => C<TextBox>("txtSPort").Text = "1");
            Connect("孕婴童3", "issyytv3", "爱贝母婴7", "issabmyv7");
            Ui.AssertShown("连接数据库失败：");
            Ui.Run(() => C<TextBox>("txtSPort").Text = "1433");
            Ui.Reset();
            Connect("孕婴童3", "nosuchdb", "爱贝母婴7", "issabmyv7");
            Ui.AssertShown("连接数据库失败：");
            // With a wrong source password, the server's own Login failed text is expected in the
            // shown message.
            Connect("孕婴童3", "issyytv3", "爱贝母婴7", "issabmyv7", "wrong");
            Ui.AssertShown("Login failed");
            // The source database belongs to the 孕婴童3 product, so naming it 专卖9 is expected to be
            // reported as a mismatch.
            Connect("专卖9", "issyytv3", "爱贝母婴7", "issabmyv7");
            Ui.AssertShown("注意：源数据库[issyytv3]非[专卖9]数据库，请检查！");

            // With use_Pub_PromIF set to 1 in the source, the connected window is expected to
            // label chkbd16 as 通用促销.
            Query("issyytv3", "update t_sys_system set sys_var_value='1' where sys_var_id='use_Pub_PromIF'");
            Connect("孕婴童3", "issyytv3", "爱贝母婴7", "issabmyv7");
            Ui.Run(() =>
            {
                Assert.Equal("断开连接", C<Button>("btnConnect").Text);
                Assert.Equal("通用促销", C<CheckBox>("chkbd16").Text);
                Assert.False(C<GroupBox>("gbConSet").Enabled);
                Assert.True(C<Button>("btnTrans").Enabled);
            });
            Assert.Equal(ProductEnum.issyytv3, GVar.SProduct);
            Assert.Equal("N2000", GVar.SourceDBVersion);
            Assert.True(GVar.IsOneServer);
            // Connecting is expected to have created p_deal_sys_sheet_flow in the target and
            // stored the target name under CON/dDB in the ini file.
            Assert.Equal(1, Count("issabmyv7", "select count(*) from sysobjects where name='p_deal_sys_sheet_flow' and type='P'"));
            Assert.Equal("issabmyv7", IniFile.GetLocalSysParam("CON", "dDB", "", IniPath));

            Ui.Run(() =>
            {
                // Invoking the same handler again disconnects and returns the panel to its
                // editable, import-disabled state.
                Ui.Click(Form, "btnConnect_Click");
                Assert.Equal("连接(&C)", C<Button>("btnConnect").Text);
                Assert.True(C<GroupBox>("gbConSet").Enabled);
                Assert.False(C<Button>("btnTrans").Enabled);
            });
        }

        [Fact]
        public void ImportChecksTargetVersionAndMemberRuleBeforeStarting()
        {
            Open();
            Connect("孕婴童3", "issyytv3", "爱贝母婴7", "issabmyv7");
            // Points or stored-value flows chosen without member records must be refused.
            Choose(false, DataType.bussAccList);
            Ui.Run(() => Ui.Click(Form, "btnTrans_Click"));
            Ui.AssertShown("积分流水或储值流水必须与会员档案一起导入");

            Choose(true, DataType.pmSheet);
            Ui.Run(() =>
            {
                // A day count of 0 with the recent-days option must be refused.
                C<TextBox>("txtBDays").Text = "0";
                Ui.Click(Form, "btnTrans_Click");
            });
            Ui.AssertShown("请输入导入最近业务天数!");

            // Lowering the target's database_version makes the version check fail. No import may
            // start then, so the first pWArray flag stays false and the log stays empty.
            Query("issabmyv7", "update t_sys_system set sys_var_value='V7 20190101' where sys_var_id='database_version'");
            Ui.Run(() => Ui.Click(Form, "btnTrans_Click"));
            Ui.AssertShown("当前版本[V7 20190101]过低");
            Assert.False(GVar.pWArray[0]);
            Assert.Equal(0, Ui.Get<ListBox>(Form, "lbl1").Items.Count);
        }

        [Fact]
        public void ImportFromYytIntoAb7CopiesTablesAndRunsFollowUps()
        {
            Open();
            Connect("孕婴童3", "issyytv3", "爱贝母婴7", "issabmyv7");
            Choose(false, DataType.branchInfo, DataType.itemInfo, DataType.systemVar, DataType.operInfo, DataType.vipInfo,
                DataType.itemStore, DataType.promSheet, DataType.saleFlow, DataType.bussAccList, DataType.BussSaveList, DataType.pmSheet);
            string[] log = Run();

            Assert.Contains("---导入完成---", log);
            Assert.DoesNotContain(log, l => l.Contains("失败"));
            Assert.False(Ui.Shown("可能存在部分数据转换异常"));
            // The last log line names the saved log file between the full-width colon and the next
            // space. That file must hold every log line except this last one.
            string saved = log.Last().Split('：')[1].Split(' ')[0];
            Assert.Equal(log.Length - 1, File.ReadAllLines(saved).Length);

            // Same layout, different layout (only the shared columns), and a master with its details.
            Assert.Equal(3, Count("issabmyv7", "select count(*) from t_bd_branch_info"));
            Assert.Equal(6, Count("issabmyv7", "select count(*) from t_bd_item_info where online_flag is null"));
            Assert.Equal(6, Count("issabmyv7", "select count(*) from t_pm_sheet_detail"));
            // System parameters: the source's, with the target's version and its own extra parameter kept.
            Assert.Equal("V7 20200301", Query("issabmyv7", "select sys_var_value from t_sys_system where sys_var_id='database_version'"));
            Assert.Equal(1, Count("issabmyv7", "select count(*) from t_sys_system where sys_var_id='pos_pn_only_more'"));
            Assert.Equal("北京贝乐母婴连锁", Query("issabmyv7", "select sys_var_value from t_sys_system where sys_var_id='sys_company'"));
            // Every operator gets every menu but 9113 and 9501.
            Assert.Equal(3 * 4, Count("issabmyv7", "select count(*) from t_sys_oper_grant"));
            // The branches of the stored items.
            Assert.Equal(2, Count("issabmyv7", "select count(*) from t_rm_vip_stored_branch"));
            // Member lists of the imported points and stored-value flows; the second list is created.
            Assert.Equal(2, Count("issabmyv7", "select count(*) from t_rm_convert_acc_viplist"));
            Assert.Equal(Count("issabmyv7", "select count(distinct card_id) from t_rm_vip_savelist"), Count("issabmyv7", "select count(*) from t_rm_convert_save_viplist"));
            // Pay flows point at the new flow ids of the gift and special stored value.
            Assert.Equal(2, Count("issabmyv7", @"select count(*) from t_rm_payflow p where (p.pay_way='SAC' and p.pay_id in (select flow_id from t_rm_vip_subaccount where yy3_flow_id=301))
                or (p.pay_way='SAV' and p.pay_id in (select flow_id from t_rm_vip_specsav where yy3_flow_id=401))"));
            // Only plans that have not expired stay, with their rows.
            Assert.Equal(2, Count("issabmyv7", "select count(*) from t_pub_plan_master"));
            Assert.Equal(0, Count("issabmyv7", "select count(*) from t_pub_plan_branch where plan_no not in (select plan_no from t_pub_plan_master)"));
            // p_deal_sys_sheet_flow and the sales pointer.
            Assert.Equal(2, Count("issabmyv7", "select count(*) from t_sys_sheet_flow where trans_no='PI'"));
            Assert.Equal("4", Query("issabmyv7", "select sys_var_value from t_sys_system where sys_var_id='sflow_pointer'"));
        }

        [Fact]
        public void RecentDaysImportReplacesOnlyThatPeriodAndItsDetails()
        {
            // This acc-list row is dated 2000, outside the 30-day window, so the recent-days
            // import must leave it in place.
            Query("issabmyv7", "insert into t_rm_vip_acclist(flow_id, card_id, ope_date) values (9, 'OLD', '2000-01-01')");
            Open();
            Connect("孕婴童3", "issyytv3", "爱贝母婴7", "issabmyv7");
            Choose(true, DataType.vipInfo, DataType.bussAccList, DataType.pmSheet);
            string[] log = Run();

            Assert.DoesNotContain(log, l => l.Contains("失败"));
            // row_number over card_id fetches the nth card in sorted order, so the three queries
            // check the first three card ids in order. A missing row gives null and fails the
            // comparison.
            Assert.Equal(new object[] { "OLD", "V30001", "V30002" }, Enumerable.Range(0, 3).Select(i =>
                Query("issabmyv7", "select card_id from (select row_number() over (order by card_id) as n, card_id from t_rm_vip_acclist) t where n = " + (i + 1))));
            Assert.Equal(2, Count("issabmyv7", "select count(*) from t_pm_sheet_master"));
            // The target's details must match exactly the source's PI details, with no other
            // detail left over.
            Assert.Equal(Count("issyytv3", "select count(*) from t_pm_sheet_detail where sheet_no like 'PI%'"), Count("issabmyv7", "select count(*) from t_pm_sheet_detail"));
            Assert.Equal(0, Count("issabmyv7", "select count(*) from t_pm_sheet_detail where sheet_no not like 'PI%'"));
        }

        [Fact]
        public void BatchSizeAndDirectCopyFromMoreSettings()
        {
            // The batch size of 2 is written to the ini file before Open.
            IniFile.SetLocalSysParam("CON", "batchNums", "2", IniPath);
            Open();
            Connect("孕婴童3", "issyytv3", "爱贝母婴7", "issabmyv7");
            Choose(false, DataType.branchInfo, DataType.itemInfo, DataType.itemPcPrice);
            string[] log = Run();

            // t_bd_branch_info has more rows than the batch size and no sort column, so it is not
            // imported and no branch other than 000 may be in the target.
            Assert.Contains(log, l => l.Contains("源表数据记录数大于系统约定的每批导入数量：2，但此表未设置排序列，无法分批导入！"));
            Assert.Equal(0, Count("issabmyv7", "select count(*) from t_bd_branch_info where branch_no <> '000'"));
            // The 4 price rows are read in 4 / 2 = 2 batches, and the 6 item rows are imported in
            // 6 / 2 = 3 batches.
            Assert.Contains("    >>正在分批检索：总记录数：4  2/2", log);
            Assert.Equal(4, Count("issabmyv7", "select count(*) from t_pc_branch_price"));
            Assert.Contains("   正在导入，记录数：2  3/3", log);
            Assert.Equal(6, Count("issabmyv7", "select count(*) from t_bd_item_info"));

            // One server with direct copy: the price table is copied inside the server, unbatched.
            Query("issabmyv7", "truncate table t_pc_branch_price");
            // IsDC is switched on without reopening or reconnecting, so the test expects it to be
            // read when the import starts. Both databases are on one server, so all 4 price rows
            // go in one step with no batch lines.
            IniFile.SetLocalSysParam("CON", "IsDC", "1", IniPath);
            Choose(false, DataType.itemPcPrice);
            log = Run();
            Assert.DoesNotContain(log, l => l.Contains("分批"));
            Assert.Contains("   正在导入，记录数：4", log);
            Assert.Equal(4, Count("issabmyv7", "select count(*) from t_pc_branch_price"));
        }

        [Fact]
        public void ImportFromZm9IntoAb7ConvertsStoredItemsAndBuildsOpeningStockFlow()
        {
            // A never used count item, sold under a second card type.
            Query("isszmv9", @"insert into t_rm_tend_vip_info (card_id, item_no, sale_price, limit_qty, real_qty, begin_date, real_operdate, branch_no, memo)
                values ('Z90004', '005050024', 200, 4, null, '2020-01-01', '2999-01-01', '201', '')");
            // The inserted row's price of 200 times its limit of 4 gives the expected tot_money of
            // 800, and the limit of 4 is expected as ret_num.
            Open();
            Connect("专卖9", "isszmv9", "爱贝母婴7", "issabmyv7");
            Choose(false, DataType.branchInfo, DataType.itemInfo, DataType.itemStock, DataType.vipInfo, DataType.itemStore);
            string[] log = Run();

            Assert.DoesNotContain(log, l => l.Contains("失败"));
            Assert.Equal(4, Count("issabmyv7", "select count(*) from t_im_branch_stock"));
            Assert.Equal(4, Count("issabmyv7", "select count(*) from t_im_flow where trans_no='QC'"));
            Assert.Equal(3, Count("issabmyv7", "select count(*) from t_bd_base_code where type_no='JC'"));
            Assert.Equal(4, Count("issabmyv7", "select count(*) from t_rm_vip_stored_flow where memo like '原项目储值货号[%'"));
            Assert.Equal(3, Count("issabmyv7", "select count(*) from t_rm_vip_stored where sheet_no like 'XC%'"));
            Assert.Equal(800, Count("issabmyv7", "select tot_money from t_rm_vip_stored where cust_no='Z90004'"));
            Assert.Equal(4, Count("issabmyv7", "select ret_num from t_rm_vip_stored where cust_no='Z90004'"));
            // Each stored record points at the project of its own card type.
            Assert.Equal(0, Count("issabmyv7", @"select count(*) from t_rm_vip_stored s, t_rm_vip_info v where v.card_id = s.cust_no and not exists
                (select 1 from t_rm_vip_stored_flow f where f.server_no = s.server_no and f.server_id = v.card_type)"));
        }

        [Fact]
        public void ImportFromZm9IntoZm10()
        {
            Open();
            Connect("专卖9", "isszmv9", "专卖10", "isszmv10");
            Choose(false, DataType.branchInfo, DataType.itemInfo, DataType.vipInfo, DataType.saleFlow, DataType.bussAccList, DataType.BussSaveList);
            string[] log = Run();

            Assert.Contains("---导入完成---", log);
            Assert.DoesNotContain(log, l => l.Contains("失败"));
            Assert.Equal(ProductEnum.isszmv10, GVar.DProduct);
            // Each listed table must end with the same row count in the target as in the source.
            foreach (string table in new[] { "t_bd_item_info", "t_rm_vip_info", "t_rm_saleflow", "t_rm_vip_acclist", "t_rm_vip_savelist" })
            {
                Assert.Equal(Count("isszmv9", "select count(*) from " + table), Count("isszmv10", "select count(*) from " + table));
            }
            // The target keeps its own database version after the system variables are imported.
            Assert.Equal("V10 20200301", Query("isszmv10", "select sys_var_value from t_sys_system where sys_var_id='database_version'"));
        }

        [Fact]
        public void RetryRunsOnlyTheFailedTables()
        {
            // Each source table is copied aside with select into and then dropped, so its import
            // fails as a missing table. The copies are put back under the original names before
            // the retry.
            Query("issyytv3", "select * into t_bd_item_cls_keep from t_bd_item_cls");
            Query("issyytv3", "drop table t_bd_item_cls");
            Query("issyytv3", "select * into t_pm_sheet_detail_keep from t_pm_sheet_detail");
            Query("issyytv3", "drop table t_pm_sheet_detail");
            Query("issyytv3", "select * into t_rm_vip_savelist_keep from t_rm_vip_savelist");
            Query("issyytv3", "drop table t_rm_vip_savelist");
            Open();
            Connect("孕婴童3", "issyytv3", "爱贝母婴7", "issabmyv7");
            Choose(false, DataType.branchInfo, DataType.itemCls, DataType.pmSheet, DataType.vipInfo, DataType.BussSaveList);
            string[] log = Run();
            Assert.Contains("   导入失败，源数据库中不存在数据表：t_bd_item_cls", log);
            // A failed detail table puts its master on the list too, so the retry runs both.
            Assert.Contains("     导入失败，源数据库中不存在数据表：t_pm_sheet_detail", log);
            // The stored-value flow (t_rm_vip_savelist2) is listed under its target table's name.
            Assert.Equal(new[] { "t_bd_item_cls", "t_rm_vip_savelist", "t_pm_sheet_detail", "t_pm_sheet_master" }, GVar.ErrTransList);
            Ui.AssertShown("可能存在部分数据转换异常");

            Query("issyytv3", "select * into t_bd_item_cls from t_bd_item_cls_keep");
            Query("issyytv3", "select * into t_pm_sheet_detail from t_pm_sheet_detail_keep");
            Query("issyytv3", "select * into t_rm_vip_savelist from t_rm_vip_savelist_keep");
            // The retry must run only the listed tables, with the purchase detail imported under
            // its master, and leave the failed list empty.
            log = Run("btnReTransError_Click");
            Assert.Equal(new[] { " 1.正在导入表：商品类别", " 2.正在导入表：会员储值流水", " 3.正在导入表：采购单", "   >>正在导入明细表：采购单明细" }, log.Where(l => l.Contains("正在导入表") || l.Contains("正在导入明细表")));
            Assert.Empty(GVar.ErrTransList);
            Assert.Equal(4, Count("issabmyv7", "select count(*) from t_bd_item_cls"));
            Assert.Equal(6, Count("issabmyv7", "select count(*) from t_pm_sheet_detail"));
            Assert.Equal(Count("issyytv3", "select count(*) from t_rm_vip_savelist"), Count("issabmyv7", "select count(*) from t_rm_vip_savelist"));

            // A second retry with nothing listed only logs that there is nothing to import again.
            log = Run("btnReTransError_Click");
            Assert.Contains("当前没有导入失败的记录，不需要重新导入", log);
        }

        [Fact]
        public void HelpersPageSumAndReopenTheSharedConnection()
        {
            const string sql = "select item_no, sale_price from t_bd_item_info";
            // DBHelper_short is used as an instance and DBHelper through static members, and both
            // get the same connection settings so their results can be compared.
            DBHelper_short helper = new DBHelper_short();
            helper.SetSqlConn("127.0.0.1", "1433", "isszmv9", "sa", "sa", "DataTrans");
            // Page 3 of two rows each holds the fifth and sixth items.
            Assert.Equal(new object[] { "020300001", "103020001" }, helper.GetData(3, 2, sql + " order by item_no").Rows.Cast<DataRow>().Select(r => r[0]));
            // Closing a reader closes the shared connection; the next reader opens it again.
            helper.ExecuteReader(sql).Close();
            using (SqlDataReader reader = helper.ExecuteReader(sql))
            {
                Assert.True(reader.Read());
            }
            int total;
            // Page 1 with a page size of 2, ordered by item_no, must return 2 rows.
            Assert.Equal(2, helper.ExcutePagingTable(sql, null, "item_no", 1, 2, null, out total).Rows.Count);

            DBHelper.SetSqlConn("127.0.0.1", "1433", "isszmv9", "sa", "sa", "DataTrans");
            Dictionary<string, decimal> sums = new Dictionary<string, decimal> { { "sale_price", 0 } };
            // With a sums dictionary, total must come back as 7, the full row count of the query,
            // while only 2 rows are returned. The sale_price entry is expected to end at 779.
            Assert.Equal(2, DBHelper.ExcutePagingTable(sql, null, "item_no", 1, 2, sums, out total).Rows.Count);
            Assert.Equal(7, total);
            Assert.Equal(779m, sums["sale_price"]);
            Assert.Equal(new object[] { "020300001", "103020001" }, DBHelper.GetData(3, 2, sql + " order by item_no").Rows.Cast<DataRow>().Select(r => r[0]));
            // GetData closed the shared connection.
            using (SqlDataReader reader = DBHelper.ExecuteReader(sql))
            {
                Assert.True(reader.Read());
            }
        }

        [Fact]
        public void ClosingWhileAnImportRunsIsRefused()
        {
            Open();
            Connect("孕婴童3", "issyytv3", "爱贝母婴7", "issabmyv7");
            Choose(false, DataType.branchInfo);
            // This transaction updates every branch row and stays open. The test relies on it to
            // hold the import at its clearing of t_bd_branch_info while the window is closed.
            using (SqlConnection conn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=issabmyv7;User ID=sa;Password=sa"))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                new SqlCommand("update t_bd_branch_info set branch_name = branch_name", conn, tran).ExecuteNonQuery();
                Ui.Run(() =>
                {
                    Ui.Click(Form, "btnTrans_Click");
                    ListBox lines = Ui.Get<ListBox>(Form, "lbl1");
                    Ui.PumpUntil(() => lines.Items.Contains("   正在清空目标表[t_bd_branch_info]数据"));
                    // Closing during the import must be refused, so the form is still not disposed
                    // and a wait message is shown.
                    Form.Close();
                    Assert.False(Form.IsDisposed);
                });
                Ui.AssertShown("正在导入数据，请等待导入完成！");
                // Rolling back releases the table so the import can finish. The test then waits
                // for the export button and expects the 3 branch rows.
                tran.Rollback();
            }
            Ui.Run(() => Ui.PumpUntil(() => C<Button>("btnExportLog").Enabled));
            Assert.Equal(3, Count("issabmyv7", "select count(*) from t_bd_branch_info"));
        }
    }
}
