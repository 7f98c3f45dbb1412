/*
 * Copies data table by table from the source database (GVar.SourceHelper) into the destination
 * database (GVar.DesHelper), then runs follow-up steps on the result. doWork picks the table list
 * for the current product and passes each selected table to TransTBData. TransTBData checks that
 * both tables exist and compares their columns, then copies the rows in one batch or in pages,
 * recurses into detail tables and runs table-specific SQL afterwards. The counted-item table is
 * rebuilt by TransVipTend instead. Failures are kept by table name in GVar.ErrTransList, which a
 * later retry run (_bReTransErr) reads to import only those tables; _iStep, _bUsePubProm and
 * _bHavePromData are also shared across these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DataTrans.Com;

namespace DataTrans
{
    /// <summary>
    /// 转账过程类
    /// </summary>
    partial class CDataTransPro
    {
        
        #region 导入过程
        /// <summary>
        /// 开始转换
        /// </summary>
        public void doWork()
        {
            string msg = "";
            string sql = "";
            // If the product matches neither case, this empty dictionary stays in use, so no table
            // is imported and only the follow-up steps after the loop run.
            Dictionary<string, CTbInfo> tbList=new Dictionary<string,CTbInfo>(); ;  //源数据库待导入的表  

            switch (GVar.SProduct)
            { 
                case ProductEnum.issyytv3: tbList = yyt3_tbList; break;
                case ProductEnum.isszmv9: tbList = zm9_tbList; break;
            }
            // A retry run with nothing recorded as failed reports this and raises completion
            // straight away, before the busy flag in GVar.pWArray is set.
            if (_bReTransErr && GVar.ErrTransList.Count==0)
            {
                msg = " ";
                sendMsg(msg);
                msg = "当前没有导入失败的记录，不需要重新导入";
                sendMsg(msg);

                OnCompleteEvent();
                return;
            }
            //标识状态为忙
            GVar.pWArray[_iProcess - 1] = true;
            // On a retry, the initial inventory flow is rebuilt only if one of the two stock
            // tables was among the failures. A normal run decides from the selected data types
            // instead.
            bool isLockFlowByInitStore = false;   //是否中间存在需要锁定周期流水同步的表数据清单
            if (_bReTransErr)
            {
                if (GVar.ErrTransList.Contains("t_im_branch_stock") || GVar.ErrTransList.Contains("t_im_barcode_stock")) isLockFlowByInitStore = true;
            }
            
            // The setting is read from the source's t_sys_system, and any value other than "1"
            // leaves _bUsePubProm false. TransTBData uses it to choose between the t_rm_plan and
            // t_pub_plan promotion tables.
            if (GVar.SProduct==ProductEnum.issyytv3) //易通3支持促销使用公共促销表
            {
                sql = "select sys_var_value from t_sys_system where sys_var_id='use_Pub_PromIF'";
                object obj = GVar.SourceHelper.GetSingle(sql);
                _bUsePubProm = SISString.TryStr(obj) == "1" ? true : false;
            }
            else  _bUsePubProm = false;
           

            msg = "-------------------开始导入-------------------";
            sendMsg(msg);

            // Only the listed tables are walked here. Detail tables are reached through
            // TransTBData's recursion over each entry's detailT.
            foreach (KeyValuePair<string, CTbInfo> item in tbList)
            {
                CTbInfo val=item.Value;
                string key=item.Key;

                // On a normal run every table in the list is processed. On a retry only the tables
                // in the failure list are processed, and in both cases only when their data type
                // is selected. A failed t_rm_vip_savelist2 is listed under t_rm_vip_savelist, the
                // name TransTBData gives it.
                if (_bReTransErr == false || GVar.ErrTransList.Contains(key)
                    || (key == "t_rm_vip_savelist2" && GVar.ErrTransList.Contains("t_rm_vip_savelist")))  //重导上次失败记录
                {
                    // The bool that TransTBData returns is not checked. A failed table is
                    // remembered only through GVar.ErrTransList.
                    if ( GVar.tranDataList.Contains(val.dataType))
                    {
                        TransTBData(key, val, false, null);                             
                    }                    
                }
            }

            //3、初始化业务数据(如果勾选了销售表方式，直接跳过，不用处理)
            if (GVar.TranSet.isTransBuss== false)
            {
                // A normal run rebuilds the initial flow when item stock was selected. A retry
                // rebuilds it only when a stock table had failed. Nothing is rebuilt when
                // isTransBuss is set.
                if ((_bReTransErr == false && GVar.tranDataList.Contains(DataType.itemStock) ) ||  
                    (_bReTransErr == true && isLockFlowByInitStore != false))
                {
                    CreateInitImFlow(); 
                }
            }
            

            //计划的转化
            if ((!_bUsePubProm && _bHavePromData && GVar.tranDataList.Contains(DataType.promSheet)))
            {
                    // _bHavePromData is set by TransTBData when t_rm_plan_master imports rows.
                    // doWork does not reset it, so on a retry that skips that table it keeps its
                    // value from an earlier call.
                    CreatePlanExt();   
            }

            //2、蜘点处理
            if (GVar.SProduct == ProductEnum.issyytv3 && GVar.tranDataList.Contains(DataType.saleFlow))
            {
                try
                {
                    // Points and stored-value payments are re-pointed from the old yy3 flow ids to
                    // the new flow ids. An error is logged and the remaining steps still run.
                    sql = @"update t_rm_payflow set pay_id = a.flow_id from t_rm_vip_subaccount a 
                        where t_rm_payflow.pay_way='SAC' and t_rm_payflow.pay_id > 0 and t_rm_payflow.pay_id = a.yy3_flow_id ";
                    // This match relies on the yy3_flow_id column that TransTBData adds to
                    // t_rm_vip_subaccount and t_rm_vip_specsav before importing them.
                    GVar.DesHelper.ExecuteSql(sql);
                  
                    sql = @"update t_rm_payflow set pay_id = a.flow_id from t_rm_vip_specsav a 
                        where t_rm_payflow.pay_way='SAV' and t_rm_payflow.pay_id > 0 and t_rm_payflow.pay_id = a.yy3_flow_id ";
                    GVar.DesHelper.ExecuteSql(sql);

                }
                catch (Exception ex) { sendMsg("更新付款流水失败：" + ex.Message); }
            }
            // The procedure gets the date thirty days before the current local time as yyyy-MM-dd.
            // It runs on every import, whatever was selected, and sits outside any try block.
            sql = "exec p_deal_sys_sheet_flow  '" + System.DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd") + "'";
            GVar.DesHelper.ExecuteSql(sql);
            
            

            //销售主流水表COM_NO字段指针自动处理


            if (GVar.tranDataList.Contains(DataType.saleFlow))
            {
                // Carries the sale-flow pointer across. The source's sflow_pointer com_no gives a
                // flow_no in the source, and the largest destination com_no with that flow_no
                // becomes the destination pointer. Example: source pointer 1500 maps to flow_no X,
                // the destination's max com_no for X is 1720, so the pointer is stored as 1720.
                string flowNo = "", pointer = "", com_no = "";
                decimal pointerNo;

                sql = "select sys_var_value from t_sys_system where sys_var_id='sflow_pointer'";
                pointer = SISString.TryStr(GVar.SourceHelper.GetSingle(sql), "");

                // The pointer is put into the next query unquoted, so it must parse as a decimal
                // before it is used. An empty or non-numeric value skips the whole block.
                if (pointer.Length > 0 && decimal.TryParse(pointer, out pointerNo))
                {
                    sql = "select flow_no from t_rm_saleflow where com_no=" + pointer;
                    flowNo = SISString.TryStr(GVar.SourceHelper.GetSingle(sql), "");

                    // An empty flow_no means the source has no sale row at that com_no, and the
                    // destination pointer is left unchanged.
                    if (flowNo.Length > 0)
                    {
                        sql = "select max(com_no) from t_rm_saleflow where flow_no='" + flowNo.Replace("'", "''") + "'";
                        com_no = SISString.TryStr(GVar.DesHelper.GetSingle(sql), "");

                        // When no destination row has that flow_no, max() yields no value and
                        // nothing is updated.
                        if (com_no.Length > 0)
                        {
                            sql = "update t_sys_system set sys_var_value='" + com_no.Replace("'", "''") + "' where sys_var_id='sflow_pointer'";
                            GVar.DesHelper.ExecuteSql(sql);
                        }

                    }

                }

            }
            
            msg = "  ";
         
            OnMessage(msg);
            msg = "---导入完成---";
            sendMsg(msg);

            //标识状态为不忙
            GVar.pWArray[_iProcess - 1] = false;

            // The busy flag is cleared before completion is raised. The event fires only when it
            // has a subscriber.
            if (OnCompleteEvent != null)
                OnCompleteEvent();
        }

        /// <summary>
        /// 导入表格数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="tbInfo">源表信息</param>
        /// <param name="isDetail">是否明细表</param>
        public bool TransTBData(String tableName,CTbInfo tbInfo,bool isDetail,CTbInfo masterTb)
        {
            string msg = "";
            string leftSpace = "";
            string sql="";
            // The source is read under tableName and the rows are written to desTable. These can
            // differ, and failures are recorded under tableName, the key doWork's retry looks up.
            string desTable=tbInfo.tableEnName;
            string tableCName = SISString.Str2Str(tbInfo.tableChName);
            int totRecord = 0;
            int totPage = 0;

            // When there is no display name, progress messages fall back to the table name.
            if (tableCName == "") tableCName = tableName;

            // With the business save-list type selected on a product other than zm9, the plain
            // t_rm_vip_savelist entry reports success without importing. The t_rm_vip_savelist2
            // entry below reads and writes t_rm_vip_savelist under that name.
            if (tableName == "t_rm_vip_savelist" && GVar.tranDataList.Contains(DataType.BussSaveList)
                && GVar.SProduct != ProductEnum.isszmv9 ) return true;
            //如果是外部储值过滤
            if (tableName == "t_rm_vip_savelist2")
            { tableName = "t_rm_vip_savelist"; desTable = tableName; }

             
            //对原易通3的积分流水表、储值流水表增加外部流水号字段
            if (GVar.SProduct == ProductEnum.issyytv3)
            {
                // Adds yy3_flow_id to the destination table only if syscolumns shows it missing,
                // so repeated runs add nothing. doWork's pay-flow update matches on this column.
                if (tableName == "t_rm_vip_subaccount" || tableName == "t_rm_vip_specsav")
                {
                    string alterSql = "";
                    alterSql = "if not exists(select 1 from syscolumns where object_name(id)='" + tableName + "' and name='yy3_flow_id')\r\n                           alter table " + tableName + " add  yy3_flow_id numeric(18,0) null ";
                    GVar.DesHelper.ExecuteSql(alterSql);
                }
            }

            //不是明细表，输出导入日志
            if (!isDetail)
            {
                // Only one promotion table family is imported: t_pub_plan tables with public
                // promotions, t_rm_plan tables otherwise. The other family returns false with no
                // message, no step number and no ErrTransList entry. The match is a
                // case-insensitive substring test, so T_RM_PLAN_MASTER also matches.
                if (tbInfo.dataType == DataType.promSheet)
                {
                    if (_bUsePubProm == true)
                    {
                        if (tableName.ToLower().IndexOf("t_rm_plan") >= 0) return false;
                    }
                    else
                    {
                        if (tableName.ToLower().IndexOf("t_pub_plan") >= 0) return false;
                    }
                }
             
                msg = "  ";
                OnMessage(msg);

                // Only top-level tables get a step number. Detail tables print under their master
                // with deeper indentation, and leftSpace carries that indentation into every later
                // message.
                _iStep++; //导入序号累计1
                msg = " " + _iStep.ToString() + ".正在导入表：" + tableCName;
                leftSpace = "   ";
            }
            else
            {
                msg = "   >>正在导入明细表：" + tableCName;
                leftSpace = "     ";
            }
            sendMsg(msg);

            //会员计次项目特殊处理
            if (tableName== "t_rm_tend_vip_info")
            { 
                // This table skips the generic path. Its result is returned directly, without
                // detail tables, ErrTransList clean-up here or cache clearing.
                return TransVipTend(leftSpace, tableName);  
            }
 


            //判断源数据表是否存在，判断目标数据是否存在,出现问题则退出本次循环
            if (GVar.SourceHelper.DbObjectExists(tableName, "U") == false)
            {
                // "U" restricts the check to user tables. For a detail table the master is
                // recorded as well, because doWork's retry only walks top-level keys and must
                // re-import the master to reach the detail again.
                msg = leftSpace + "导入失败，源数据库中不存在数据表：" + tableName;
                sendMsg(msg);

                //加押到ErrTransList
                if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);
                if (masterTb != null && !GVar.ErrTransList.Contains(masterTb.tableEnName)) GVar.ErrTransList.Add(masterTb.tableEnName);

                return false;
            }
            // The destination is checked under desTable, but the failure is still recorded under
            // tableName.
            if (GVar.DesHelper.DbObjectExists(desTable, "U") == false)
            {
                msg = leftSpace + "导入失败，目标数据库中不存在数据表：" + desTable;
                sendMsg(msg);

                //加押到ErrTransList
                if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);
                if (masterTb != null && !GVar.ErrTransList.Contains(masterTb.tableEnName)) GVar.ErrTransList.Add(masterTb.tableEnName);

                return false;
            }

            // Column metadata for both sides decides below whether the structures match. Both
            // tables are disposed after the follow-up steps or on the empty-source path.
            DataTable tb_s_col = GVar.SourceHelper.GetColInfo(tableName);
            DataTable tb_d_col = GVar.DesHelper.GetColInfo(desTable);

            //检索源表的数据
            msg = leftSpace + "正在检索源表数据";
            sendMsg(msg);
            string tmpSql = "";

            // Matching columns allow a direct select and copy. Otherwise TransDifStrucTBData
            // performs the import itself and reports its row count through totRecord.
            if (IsTableEqus(tb_s_col, tb_d_col) == true)
            {
                // GetSelectSql returns the source query and gives the row count through totRecord.
                // The count decides whether anything is imported and whether paging is needed.
                tmpSql = GetSelectSql(tableName, tbInfo, isDetail, masterTb, out totRecord);

                if (totRecord > 0)
                {

                    if (tableName == "t_pc_branch_price" || tableName == "t_sys_oper_data_grant")
                    {

                        #region 定制代码(打孔压缩)
                        // This block runs only when both databases are on one server and direct
                        // copy is on. In any other case these two tables fall through to the
                        // generic batch path.
                        if (GVar.IsOneServer == true && GVar.IsDirectCopy == true)
                        {
                            try
                            {

                                msg = leftSpace + "正在清空目标表[" + desTable + "]数据";
                                sendMsg(msg);
                                // The destination is emptied before the insert. If the insert then
                                // fails, the table stays empty, and the catch blocks only
                                // re-enable triggers.
                                tmpSql = "truncate table " + desTable;
                                GVar.DesHelper.ExecuteSql(tmpSql);


                                tmpSql = "alter table " + desTable + " disable trigger all";
                                GVar.DesHelper.ExecuteSql(tmpSql);
                                msg = leftSpace + "正在导入，记录数：" + totRecord.ToString();
                                sendMsg(msg);

                                // The insert is built from the destination's column metadata and
                                // runs as one statement, bypassing ImportData and paging.
                                tmpSql = GetInsertSql(tb_d_col, desTable);

                                GVar.DesHelper.ExecuteSql(tmpSql);


                                tmpSql = "alter table " + desTable + " enable trigger all";
                                GVar.DesHelper.ExecuteSql(tmpSql);
                                tmpSql = "alter table " + desTable + " enable trigger all";
                                GVar.DesHelper.ExecuteSql(tmpSql);

                                msg = leftSpace + "导入成功！";
                                sendMsg(msg);

                                msg = leftSpace + "正在清除会话缓存";
                                sendMsg(msg);
                                // Version "2000" gets the older DBCC pair, and any other version
                                // string gets FREESESSIONCACHE. Source and destination are cleared
                                // separately by their own versions.
                                if (GVar.SourceDBVersion == "2000")
                                    tmpSql = "DBCC DROPCLEANBUFFERS;DBCC FREEPROCCACHE;";
                                else
                                    tmpSql = "DBCC FREESESSIONCACHE";
                                GVar.SourceHelper.ExecuteSql(tmpSql);

                                if (GVar.DesDBVersion == "2000")
                                    tmpSql = "DBCC DROPCLEANBUFFERS;DBCC FREEPROCCACHE;";
                                else
                                    tmpSql = "DBCC FREESESSIONCACHE";
                                GVar.DesHelper.ExecuteSql(tmpSql);

                                // Returning here skips the ErrTransList removal, detail tables and
                                // table-specific steps that the generic path runs after a copy.
                                return true;

                            }
                            catch (InvalidOperationException ex)
                            {
                                // Triggers are re-enabled before reporting so the destination is
                                // not left with them disabled. On this path only tableName, not a
                                // master, is recorded as failed.
                                tmpSql = "alter table " + desTable + " enable trigger all";
                                GVar.DesHelper.ExecuteSql(tmpSql);
                                tmpSql = "alter table " + desTable + " enable trigger all";
                                GVar.DesHelper.ExecuteSql(tmpSql);

                                msg = leftSpace + "导入失败：" + ex.Message;
                                sendMsg(msg);

                                //加押到ErrTransList
                                if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);
                                return false;

                            }
                            catch (Exception ex)
                            {
                                tmpSql = "alter table " + desTable + " enable trigger all";
                                GVar.DesHelper.ExecuteSql(tmpSql);
                                tmpSql = "alter table " + desTable + " enable trigger all";
                                GVar.DesHelper.ExecuteSql(tmpSql);

                                msg = leftSpace + "导入失败：" + ex.Message;
                                sendMsg(msg);

                                if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);
                                return false;
                            }
                        }
                        #endregion
                    }

                }
 
                //大于分批导入请求数量，但是没有排序列，无法分批导入,退出本次导入
                if (totRecord > _ibatchNums && tbInfo.orderCol == "")
                {
                    // Paging needs orderCol so GetBatchSql can select row ranges. An oversized
                    // table without it is refused with a message only and is not added to
                    // ErrTransList.
                    msg = leftSpace + "源表数据记录数大于系统约定的每批导入数量：" + _ibatchNums.ToString() + "，但此表未设置排序列，无法分批导入！";
                    sendMsg(msg);

                    return false;

                }



                DataTable tmpTable;
                int page, toprows, bottoomRows;
                string pageSql;
                DataTable tmpTable2;

                try
                {
                    // Zero rows also take this branch. The empty result is then reported by the
                    // totRecord check further down.
                    if (totRecord <= _ibatchNums)
                    {
                        #region  非分批导入
                        tmpTable = GVar.SourceHelper.GetData(tmpSql);
                        tmpTable.TableName = desTable;


                        // Page 0 of 1 tells ImportData that the whole table arrives as one batch.
                        ImportData(tmpTable, tableName, desTable, leftSpace, 0, 1);

                        tmpTable.Dispose();
                        #endregion
                    }
                    else
                    {

                        #region 分页进行导入
                        // This is a ceiling division: 25000 rows with batches of 10000 give 2 full
                        // pages plus one for the remainder, 3 in all.
                        totPage = totRecord / _ibatchNums;
                        if (totPage * _ibatchNums < totRecord) totPage = totPage + 1;
                        for (page = 0; page < totPage; page++)
                        {
                            msg = leftSpace + " >>正在分批检索：总记录数：" + totRecord.ToString() + "  " + (page + 1).ToString() + "/" + totPage.ToString();
                            sendMsg(msg);

                            // The range is 1-based and inclusive: page 0 covers rows 1–10000 and
                            // page 2 covers 20001–30000. The last range can extend past totRecord.
                            toprows = page * _ibatchNums + 1;
                            bottoomRows = _ibatchNums + page * _ibatchNums;
                            pageSql = GetBatchSql(tmpSql, tbInfo, toprows, bottoomRows);
                            tmpTable2 = GVar.SourceHelper.GetData(pageSql);
                            tmpTable2.TableName = desTable;
                            ImportData(tmpTable2, tableName, desTable, leftSpace, page, totPage);
                            tmpTable2.Dispose();
                        }
                        #endregion
                    }

                }
                catch (InvalidOperationException ex)
                {
                    // A failure in any page stops the remaining pages. Batches already passed to
                    // ImportData are not undone here.
                    msg = leftSpace + "导入失败：" + ex.Message;
                    sendMsg(msg);

                    //加押到ErrTransList
                    if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);
                    if (masterTb != null && !GVar.ErrTransList.Contains(masterTb.tableEnName)) GVar.ErrTransList.Add(masterTb.tableEnName);
                    return false;

                }
                catch (Exception ex)
                {
                    msg = leftSpace + "导入失败：" + ex.Message;
                    sendMsg(msg);

                    //加押到ErrTransList
                    if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);
                    if (masterTb != null && !GVar.ErrTransList.Contains(masterTb.tableEnName)) GVar.ErrTransList.Add(masterTb.tableEnName);
                    return false;
                }


            }
            else
            {
                msg = "";

                //导入结构不同的表数据
                try
                {
                    // A false result returns without touching ErrTransList. Only exceptions record
                    // the table and its master.
                    if (TransDifStrucTBData(tableName, tbInfo, isDetail, masterTb, leftSpace, out totRecord) == false)
                        return false;
                }
                catch (InvalidOperationException ex)
                {
                    msg = leftSpace + "导入失败：" + ex.Message;
                    sendMsg(msg);

                    //加押到ErrTransList
                    if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);
                    if (masterTb != null && !GVar.ErrTransList.Contains(masterTb.tableEnName)) GVar.ErrTransList.Add(masterTb.tableEnName);

                    return false;

                }
                catch (Exception ex)
                {
                    msg = leftSpace + "导入失败：" + ex.Message;
                    sendMsg(msg);

                    //加押到ErrTransList
                    if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);
                    if (masterTb != null && !GVar.ErrTransList.Contains(masterTb.tableEnName)) GVar.ErrTransList.Add(masterTb.tableEnName);
                    return false;
                }
            }

            
            //成功导入后
            if (totRecord > 0)
            {
                // doWork uses this flag to decide whether CreatePlanExt runs.
                if (!_bUsePubProm && tableName== "t_rm_plan_master")  _bHavePromData=true; //计划主单表有数据

                //------------成功导入：失败记录删除 -----------------
                //（1）失败记录从ErrTransList删掉
                if (GVar.ErrTransList.Count > 0)
                {
                    // Removing the master here, before the detail tables run, lets a failing
                    // detail add the master back, so the master is retried again.
                    if (GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Remove(tableName);
                    if (masterTb != null && GVar.ErrTransList.Contains(masterTb.tableEnName)) GVar.ErrTransList.Remove(masterTb.tableEnName);
                }

                //2、如果有明细表,导入明细表
                if (tbInfo.detailT.Count > 0)
                {
                    // Each detail table is imported recursively with this table as its master. The
                    // detail results are not checked, and their failures show only in
                    // ErrTransList.
                    foreach (CTbInfo item in tbInfo.detailT)
                    {
                        TransTBData(item.tableEnName, item, true, tbInfo);
                    }
                }

                //处理后续事物
                try
                {

                    // The table-specific steps run after the detail tables, so they see master and
                    // details in the destination.
                    if (tableName == "t_rm_vip_acclist")
                    {
                        msg = leftSpace + "正在存储导入积分流水的临时会员列表";
                        sendMsg(msg);

                        SaveTempAccVip();

                        msg = leftSpace + "存储导入积分流水的临时会员列表成功";
                        sendMsg(msg);
                    }
                    else if (tableName == "t_rm_vip_savelist")
                    {
                        if (tbInfo.isSpecSaveFlow == false) //无需处理储值流水(定制)
                        {

                            msg = leftSpace + "正在存储导入储值流水的临时会员列表";
                            sendMsg(msg);

                            SaveTempSaveVip();

                            msg = leftSpace + "存储导入储值流水的临时会员列表成功";
                            sendMsg(msg);
                        }
                    }
                    else if (tableName == "t_sys_system")
                    {
                        msg = leftSpace + "正在处理系统参数表数据";
                        sendMsg(msg);

                        // After the system table is copied, the destination's use_Pub_PromIF is
                        // forced to 1. database_version is restored from t_sys_system_tbk, and
                        // backup rows missing for a branch_no and sys_var_id pair are inserted.
                        sql = "update t_sys_system set sys_var_value='1' where sys_var_id='use_Pub_PromIF'";
                        GVar.DesHelper.ExecuteSql(sql);

                        sql = @"update t_sys_system set sys_var_value=a.sys_var_value from t_sys_system_tbk a 
                                 where t_sys_system.sys_var_id = a.sys_var_id and a.sys_var_id='database_version'";
                        GVar.DesHelper.ExecuteSql(sql);


                        //259格式的新增门店信息插入相关的参数表
                        sql = @"insert into t_sys_system( sys_var_id,sys_var_value,branch_no,sys_var_name)
                                select  sys_var_id,sys_var_value,branch_no,sys_var_name from t_sys_system_tbk 
                                where not exists (select 1 from t_sys_system where t_sys_system.branch_no = t_sys_system_tbk.branch_no and
                                t_sys_system.sys_var_id = t_sys_system_tbk.sys_var_id)";
                        GVar.DesHelper.ExecuteSql(sql);

                        msg = leftSpace + "处理系统参数完成";
                        sendMsg(msg);
                    }
                    else if (tableName == "t_rm_vip_stored_flow")
                    {

                        // t_rm_vip_stored_branch is rebuilt from the imported stored flow, but
                        // only where that table exists in the destination.
                        sql = @"if exists(select 1 from sysobjects where name ='t_rm_vip_stored_branch' and type='U')
                                begin
                                   truncate table t_rm_vip_stored_branch;
                                   insert into t_rm_vip_stored_branch(server_no,branch_no) 
                                   select server_no,branch_no from t_rm_vip_stored_flow
                                 end";

                        GVar.DesHelper.ExecuteSql(sql);
                    }


                    tb_s_col.Dispose();
                    tb_d_col.Dispose();


                    //（9）如果是操作员表，则需要初始化操作员功能权限表
                    if (tableName == "t_sys_operator")
                    {
                        msg = leftSpace + "正在初始化操作员功能权限列表";
                        sendMsg(msg);


                        // The grant table is rebuilt from scratch with one row per operator and
                        // menu, excluding the two listed menu ids. Every grant flag is '0'.
                        sql = "truncate table t_sys_oper_grant";
                        GVar.DesHelper.ExecuteSql(sql);

                        sql = @"insert into t_sys_oper_grant(oper_id,func_id,grant0,grant1,grant2,grant3,grant4,grant5,grant6,grant7) 
	                                select a.oper_id,menu_id,'0','0','0','0','0','0','0','0' from t_sys_menu b,t_sys_operator a
	                                Where  b.menu_id not in('9113','9501') and
	                                 not exists(select 1 from t_sys_oper_grant where t_sys_oper_grant.func_id = b.menu_id and
	                                 t_sys_oper_grant.oper_id = a.oper_id)";
                        GVar.DesHelper.ExecuteSql(sql);
                    }
                    //（10）如果没有导入积分流水、储值流水，现在需要清空
                    else if (tableName == "t_rm_vip_info")
                    {
                        // When member info is imported without the points-flow data type, the
                        // destination points flow and its conversion list are emptied. The
                        // stored-value flow and its list below follow the same rule.
                        if (!(GVar.tranDataList.Contains(DataType.bussAccList)))
                        {
                            msg = leftSpace + "正在清空积分流水";
                            sendMsg(msg);

                            sql = "truncate table t_rm_vip_acclist";
                            GVar.DesHelper.ExecuteSql(sql);

                            //中间表清空

                            if (GVar.DesHelper.TabExists("t_rm_convert_acc_viplist"))
                            {
                                sql = "truncate table t_rm_convert_acc_viplist";
                                GVar.DesHelper.ExecuteSql(sql);
                            }
                        }

                        if (!GVar.tranDataList.Contains(DataType.BussSaveList))
                        {
                            msg = leftSpace + "正在清空储值流水";
                            sendMsg(msg);

                            sql = "truncate table t_rm_vip_savelist";
                            GVar.DesHelper.ExecuteSql(sql);

                            //中间表清空

                            if (GVar.DesHelper.TabExists("t_rm_convert_save_viplist"))
                            {

                                sql = "truncate table t_rm_convert_save_viplist";
                                GVar.DesHelper.ExecuteSql(sql);
                            }
                        }
                       
                    }

                }
                catch (InvalidOperationException ex)
                {
                    // A failed follow-up step returns false even though the rows were copied.
                    // Recording the table makes a retry import it again.
                    LogWriter.WriteErrLog(ex);

                    msg = leftSpace + "处理关联数据失败：" + ex.Message;
                    sendMsg(msg);

                    //加押到ErrTransList
                    if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);
                    return false;
                }
                catch (Exception ex)
                {
                    LogWriter.WriteErrLog(ex);

                    msg = leftSpace + "处理关联数据失败：" + ex.Message;
                    sendMsg(msg);

                    //加押到ErrTransList
                    if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);
                    return false;
                }

                msg = leftSpace + "导入成功！";
                sendMsg(msg);

                msg = leftSpace + "正在清除会话缓存";
                sendMsg(msg);
                // Both servers' caches are cleared only on the generic success path.
                if (GVar.SourceDBVersion == "2000")
                    tmpSql = "DBCC DROPCLEANBUFFERS;DBCC FREEPROCCACHE;";
                else
                    tmpSql = "DBCC FREESESSIONCACHE";
                GVar.SourceHelper.ExecuteSql(tmpSql);

                if (GVar.DesDBVersion == "2000")
                    tmpSql = "DBCC DROPCLEANBUFFERS;DBCC FREEPROCCACHE;";
                else
                    tmpSql = "DBCC FREESESSIONCACHE";
                GVar.DesHelper.ExecuteSql(tmpSql);
              

                return true;
            }
            else
            {
                // An empty master plan table clears the flag, so doWork skips CreatePlanExt.
                if (!_bUsePubProm && tableName == "t_rm_plan_master") _bHavePromData = false; //计划主单表没有数据
                
                tb_s_col.Dispose();
                tb_d_col.Dispose();

                msg = leftSpace + "源表无数据，不用导入";
                sendMsg(msg);

                // An empty source returns false without recording a failure. A table already in
                // ErrTransList stays there, because removal happens only when rows were imported.
                return false;   
            }

        }

        /// <summary>
        /// 特殊处理会员计次项目
        /// </summary>
        /// <param name="leftSpace"></param>
        /// <returns></returns>
        public bool TransVipTend(string leftSpace, string tableName)
        {
            string msg = "";
            string sql = "";


            int totalRecs = 0;
            int i;
            string fixLen;
            try
            {
                //清空基础档案--计次定义
                sql = "delete from t_bd_base_code where type_no = 'JC'";
                GVar.DesHelper.ExecuteSql(sql);

                //清空所有储值流水
                sql = "truncate table  t_rm_vip_stored_flow";
                GVar.DesHelper.ExecuteSql(sql);

                //清空 t_rm_vip_stored表
                sql = "truncate table t_rm_vip_stored";
                GVar.DesHelper.ExecuteSql(sql);


                //先转换计次项目定义数据
                sql = "SELECT  'JC' as type_no,type_id as code_id, type_name as code_name,'JC' as size_group_id FROM t_rm_vip_type	ORDER BY type_id ASC";
                // Each source VIP type becomes a base-code row of type JC, with type_id as the
                // code.
                DataTable tb_type = GVar.SourceHelper.GetData(sql);
                if (tb_type != null && tb_type.Rows.Count > 0)
                {
                    msg = leftSpace + "正在转换计次定义，记录数：" + tb_type.Rows.Count.ToString();
                    sendMsg(msg);
                    tb_type.TableName = "t_bd_base_code";
                    // BulkWriteData writes into the table named by TableName, which is why the
                    // name is set first.
                    GVar.DesHelper.BulkWriteData(tb_type, 1000, 3000, SqlBulkCopyOptions.Default);
                }
                //再转换项目
                sql = @"select rtrim(ltrim(t.card_type)) as server_id,'' as server_no,t1.item_name as server_name,t.sale_price as consum_amt,t.memo as memo,1 as consum_count,'ALL' as branch_no,'0' as stored_flag,'0' as stop_flag,30 as valid_days,'0' as sale_way
                    from (
					select b.card_type,a.item_no,max(sale_price) sale_price,rtrim(a.item_no) as memo
					 from t_rm_tend_vip_info a,t_rm_vip_info b,t_rm_vip_type c
					  where a.card_id = b.card_id and b.card_type = c.type_id and a.limit_qty - isnull(a.real_qty,0) > 0
					group by b.card_type,a.item_no 
					) t,t_bd_item_info t1 
					where t.item_no = t1.item_no";

                // The project query keeps card type and item pairs that still have remaining
                // quantity and takes the highest sale price for each. memo carries the trimmed
                // item_no and server_id the trimmed card type.
                int digits = 0; string fixs = "";
                DataTable tb_items = GVar.SourceHelper.GetData(sql);
                if (tb_items != null && tb_items.Rows.Count > 0)
                {
                    msg = leftSpace + "正在导入计次项目，记录数：" + tb_items.Rows.Count.ToString();
                    sendMsg(msg);
                    tb_items.TableName = "t_rm_vip_stored_flow";
                    totalRecs = tb_items.Rows.Count;

                    // The number width is the digit count of the row total: 345 rows give width 3
                    // and numbers 001–345, while 9 rows give 1–9.
                    digits = totalRecs.ToString().Length;
                    fixs = "000000000000000000000000".Substring(0, digits);

                    // Project numbers are assigned in the row order the source query returns.
                    // Stored records look them up through memo and the card type, so the numbers
                    // only have to be unique within this run.
                    for (i = 0; i < totalRecs; i++)
                    {
                        fixLen = (i + 1).ToString();
                        // Left-pads with zeros. With width 3 and i+1 = 7, "000".Substring(0, 2) +
                        // "7" gives "007".
                        fixLen = fixs.Substring(0, fixs.Length - fixLen.Length) + fixLen;

                        tb_items.Rows[i]["server_no"] = fixLen;

                    }
                    tb_items.AcceptChanges();

                    GVar.DesHelper.BulkWriteData(tb_items, 1000, 3000, SqlBulkCopyOptions.Default);

                }

                //再转换流水
                sql = @"select 1 as flow_id,'' as sheet_no,isnull(c.branch_no, '000') as branch_no, c.card_id as cust_no, isnull(c.vip_name,'') cust_name, isnull(c.mobile,'') tel_no, 
                        a.item_no server_no,
                        b.item_name as Server_name,(limit_qty - isnull(real_qty,0)) tot_num , a.sale_price * (limit_qty - isnull(real_qty,0)) tot_money, 
                        a.sale_price * (limit_qty - isnull(real_qty,0)) real_money, 0 fav_money, limit_qty - isnull(real_qty,0) ret_num,'1001' oper_oper, 
                        GETDATE() oper_date,'初始化导入项目储值' memo,
                        a.begin_date,a.real_operdate as volid_date, '1' approve, 
                        GETDATE() approve_date,null baby_name, null baby_sex, null bay_birth, c.card_type as Server_TypeCode, '1001' sale_man, 0 stored_flag, 'RMB' pay_way
 	                    from t_rm_tend_vip_info a,t_bd_item_info b,t_rm_vip_info c,t_rm_vip_type d 
                        where a.item_no = b.item_no and a.card_id = c.card_id and c.card_type = d.type_id and	isnull(limit_qty,0) - isnull(real_qty,0) > 0 and
	                    real_operdate > getdate() ";
                // One stored record is made per member item that has remaining quantity and a
                // real_operdate after now. Money is sale_price times the remaining quantity, and
                // server_no briefly holds the source item_no until it is replaced below.
                DataTable tb_data = GVar.SourceHelper.GetData(sql);
                if (tb_data != null && tb_data.Rows.Count > 0)
                {
                    msg = leftSpace + "正在导入会员计次项目，记录数：" + tb_data.Rows.Count.ToString();
                    sendMsg(msg);
                    totalRecs = tb_data.Rows.Count;

                    tb_data.TableName = "t_rm_vip_stored";
                    digits = totalRecs.ToString().Length;
                    fixs = "000000000000000000000000".Substring(0, digits);

                    for (i = 0; i < totalRecs; i++)
                    {
                        fixLen = (i + 1).ToString();
                        // Sheet numbers are "XC" plus the padded index. For example, 1200 rows
                        // give XC0001 to XC1200.
                        fixLen = "XC" + fixs.Substring(0, fixs.Length - fixLen.Length) + fixLen;
                        tb_data.Rows[i]["sheet_no"] = fixLen;
                        string itemNo = SISString.TryStr(tb_data.Rows[i]["server_no"], "");
                        // The card type is trimmed to match server_id, which the project query
                        // trimmed.
                        string cardType = SISString.TryStr(tb_data.Rows[i]["Server_TypeCode"], "").Trim();
                        // Maps each stored record's source item number to the new project number,
                        // matched through the memo column, which holds the trimmed item_no from
                        // the project query, and through server_id, which holds the card type. If
                        // no project matches, the source item number is kept as it is.
                        DataRow[] drs = tb_items.Select("memo='" + itemNo.Replace("'", "''") + "' and server_id='" + cardType.Replace("'", "''") + "'");
                        if (drs.Length > 0)
                        {
                            tb_data.Rows[i]["server_no"] = drs[0]["server_no"];
                        }
                    }
                    tb_data.AcceptChanges();
                    GVar.DesHelper.BulkWriteData(tb_data, 1000, 3000, SqlBulkCopyOptions.Default);

                }

                // This rewrite runs only after the lookups above, which needed memo to still hold
                // the bare item number.
                sql = @"update t_rm_vip_stored_flow set memo ='原项目储值货号[' + rtrim(memo) +']'";
                GVar.DesHelper.ExecuteSql(sql);





                // On success the table leaves the failure list. Unlike TransTBData, this happens
                // even when the source had no rows.
                if (GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Remove(tableName);

                //释放资源
                if (tb_items != null) tb_items.Dispose();
                //释放资源
                if (tb_data != null) tb_data.Dispose();

                if (tb_type != null) tb_type.Dispose();


                return true;

            }
            catch (InvalidOperationException ex)
            {
                // On failure the error is logged and the table is recorded. Destination tables
                // cleared at the start stay cleared.
                DataTrans.Com.LogWriter.WriteErrLog(ex);

                msg = leftSpace + "导入储值项目失败：" + ex.Message;
                sendMsg(msg);


                if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);

                return false;

            }
            catch (Exception ex)
            {
                DataTrans.Com.LogWriter.WriteErrLog(ex);

                msg = leftSpace + "导入储值项目失败：" + ex.Message;
                sendMsg(msg);

                if (!GVar.ErrTransList.Contains(tableName)) GVar.ErrTransList.Add(tableName);


                return false;

            }
        }

        #endregion
    }
}
