/*
 * Helpers for the table import in CDataTransPro, plus clean-up steps run on the destination after
 * the import. GetSelectSql builds the filtered source select and its row count. It also stores the
 * same filter in _sDesWhere, which ImportData uses on a table's first page to clear the
 * destination. So GetSelectSql must run for a table before that table's ImportData calls.
 * TransDifStrucTBData chains these steps for tables whose structures differ: shared columns,
 * filtered select, row_number pages read from the source, then ImportData per page. The
 * post-import steps run SQL on the destination and report through sendMsg.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DataTrans.Com;

namespace DataTrans
{
    partial class CDataTransPro
    {
        //当前表清除目标数据的条件，由GetSelectSql设定，ImportData使用（空串为清空全表）
        private string _sDesWhere = "";

        #region 导入辅助
        /// <summary>
        /// 发送导入消息
        /// </summary>
        private void sendMsg(string msg)
        {
            // With no subscriber the message is simply dropped instead of calling a null delegate.
            if (OnMessage != null)
            {
                OnMessage(msg);
            }
        }

        /// <summary>
        /// 源表检索语句及记录数
        /// </summary>
        private string GetSelectSql(string tableName, CTbInfo tbInfo, bool isDetail, CTbInfo masterTb, out int totRecord)
        {
            // Selects every column; the count and the destination filter come from the overload
            // below.
            return GetSelectSql("*", tableName, tbInfo, isDetail, masterTb, out totRecord);
        }

        /// <summary>
        /// Returns the select, gives the row count through totRecord, and leaves the same condition
        /// in _sDesWhere for the next page-0 clean-up in ImportData.
        /// </summary>
        private string GetSelectSql(string cols, string tableName, CTbInfo tbInfo, bool isDetail, CTbInfo masterTb, out int totRecord)
        {
            // Reset first so a table without a date filter never inherits the previous table's
            // condition and gets a full truncate instead.
            _sDesWhere = "";
            //导入最近天数的业务数据：有日期列的按日期过滤，明细表按主表单号过滤
            if (GVar.TranSet.oper_date != "" && tbInfo.isBussT)
            {
                string dateWhere = "";
                if (tbInfo.dateCol != "")
                {
                    // The cut-off is compared as quoted text, e.g. dateCol X gives " where X >=
                    // '<configured cut-off>'".
                    dateWhere = tbInfo.dateCol + " >= '" + GVar.TranSet.oper_date + "'";
                }
                else if (isDetail && masterTb != null && masterTb.dateCol != "")
                {
                    // A detail table with no date column is filtered through its master's dates by
                    // sheet_no. When ImportData later deletes with this condition, the subquery
                    // reads the destination's own master table.
                    dateWhere = "sheet_no in (select sheet_no from " + masterTb.tableEnName + " with(nolock) where "
                        + masterTb.dateCol + " >= '" + GVar.TranSet.oper_date + "')";
                }
                if (dateWhere != "")
                {
                    _sDesWhere = " where " + dateWhere;
                }
            }
            // Counts with the same filter as the returned select; a null or non-numeric result
            // becomes 0, which callers treat as nothing to import.
            totRecord = SISString.TryInt(GVar.SourceHelper.GetSingle("select count(*) from " + tableName + " with(nolock)" + _sDesWhere));
            return "select " + cols + " from " + tableName + " with(nolock)" + _sDesWhere;
        }

        /// <summary>
        /// 源表与目标表结构（列名、类型、长度及顺序）是否相同
        /// </summary>
        private bool IsTableEqus(DataTable sCols, DataTable dCols)
        {
            // Each row describes one column, so a different row count means a different number of
            // columns.
            if (sCols.Rows.Count != dCols.Rows.Count)
            {
                return false;
            }
            // Rows are compared by position, so the same columns in a different order count as
            // different; values compare lower-cased, with null read as empty.
            for (int i = 0; i < sCols.Rows.Count; i++)
            {
                foreach (string col in new string[] { "colname", "typeid", "length" })
                {
                    if (SISString.TryStr(sCols.Rows[i][col]).ToLower() != SISString.TryStr(dCols.Rows[i][col]).ToLower())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 同一服务器直接从源数据库复制的语句（标识列由目标表生成）
        /// </summary>
        private string GetInsertSql(DataTable dCols, string desTable)
        {
            List<string> cols = new List<string>();
            foreach (DataRow dr in dCols.Rows)
            {
                // Columns whose colstat has its lowest bit set are left out of both lists, so the
                // destination fills them itself.
                if ((SISString.TryInt(dr["colstat"]) & 1) == 0)
                {
                    cols.Add(SISString.TryStr(dr["colname"]));
                }
            }
            string colList = string.Join(",", cols.ToArray());
            // One column list serves both insert and select, so values map by name. The source is
            // addressed as sourceDb..desTable: the destination's table name in the source database
            // with the default schema, which needs both databases on one server.
            return "insert into " + desTable + "(" + colList + ") select " + colList + " from " + GVar.sourceDb + ".." + desTable;
        }

        /// <summary>
        /// 按排序列取第fromRow至toRow行
        /// </summary>
        private string GetBatchSql(string sql, CTbInfo tbInfo, int fromRow, int toRow)
        {
            // row_number numbers the filtered rows from 1 and between is inclusive; with a batch
            // size of 1000, page 1 asks for rows 1001 to 2000.
            return "select * from (select row_number() over (order by " + tbInfo.orderCol + ") as row_num_, t.* from ("
                + sql + ") t) p where row_num_ between " + fromRow.ToString() + " and " + toRow.ToString();
        }

        /// <summary>
        /// 写入目标表，第一批写入前清除本次导入替换的目标数据
        /// </summary>
        private void ImportData(DataTable table, string tableName, string desTable, string leftSpace, int page, int totPage)
        {
            if (table.Columns.Contains("row_num_"))
            {
                // Drops the paging column added by GetBatchSql so the table's columns match the
                // destination.
                table.Columns.Remove("row_num_");
            }
            // Only the first page clears the destination; later pages append to the rows already
            // written.
            if (page == 0)
            {
                if (desTable == "t_sys_system")
                {
                    //备份目标库系统参数，导入后恢复版本号并补充源库没有的参数
                    GVar.DesHelper.ExecuteSql("if exists(select 1 from sysobjects where name='t_sys_system_tbk' and type='U') drop table t_sys_system_tbk");
                    // The previous backup is dropped just above because select into fails when the
                    // target table already exists.
                    GVar.DesHelper.ExecuteSql("select * into t_sys_system_tbk from t_sys_system");
                }
                sendMsg(leftSpace + "正在清空目标表[" + desTable + "]数据");
                // With no filter the whole table is truncated; otherwise only rows matching the
                // source condition are deleted, so older destination rows stay.
                GVar.DesHelper.ExecuteSql(_sDesWhere == "" ? "truncate table " + desTable : "delete from " + desTable + _sDesWhere);
            }
            // The page is shown one-based, e.g. page 0 of 3 prints 1/3; a single-page table shows
            // only the row count.
            sendMsg(leftSpace + "正在导入，记录数：" + table.Rows.Count.ToString() + (totPage > 1 ? "  " + (page + 1).ToString() + "/" + totPage.ToString() : ""));
            GVar.DesHelper.BulkWriteData(table, 1000, 3000, SqlBulkCopyOptions.Default);
        }

        /// <summary>
        /// 导入结构不同的表：只导入两表都有的列
        /// </summary>
        private bool TransDifStrucTBData(string tableName, CTbInfo tbInfo, bool isDetail, CTbInfo masterTb, string leftSpace, out int totRecord)
        {
            // For t_rm_vip_savelist2 the rows go to a destination table named like the source
            // table instead of the configured name.
            string desTable = tbInfo.tableEnName == "t_rm_vip_savelist2" ? tableName : tbInfo.tableEnName;
            DataTable sCols = GVar.SourceHelper.GetColInfo(tableName);
            DataTable dCols = GVar.DesHelper.GetColInfo(desTable);
            List<string> cols = new List<string>();
            // Walks the destination columns, so the select follows destination order and
            // source-only columns are dropped.
            foreach (DataRow dr in dCols.Rows)
            {
                string col = SISString.TryStr(dr["colname"]);
                if (sCols.Select("colname='" + col + "'").Length > 0)
                {
                    cols.Add(col);
                }
                else if (col.ToLower() == "yy3_flow_id" && sCols.Select("colname='flow_id'").Length > 0)
                {
                    //原流水号存入外部流水号，供付款流水重新关联
                    cols.Add("flow_id as yy3_flow_id");
                }
            }

            string sql = GetSelectSql(string.Join(",", cols.ToArray()), tableName, tbInfo, isDetail, masterTb, out totRecord);
            // No source rows: returns at once, so this table's destination rows are not cleared.
            if (totRecord == 0)
            {
                return true;
            }
            sendMsg(leftSpace + "源表与目标表结构不同，只导入相同的列");
            // Several batches need an order column for row_number; a table of exactly the batch
            // size still fits on one page.
            if (totRecord > _ibatchNums && tbInfo.orderCol == "")
            {
                sendMsg(leftSpace + "源表数据记录数大于系统约定的每批导入数量：" + _ibatchNums.ToString() + "，但此表未设置排序列，无法分批导入！");
                return false;
            }
            // Ceiling division with a positive _ibatchNums: 2500 rows at 1000 per batch give 3
            // pages, the last holding rows 2001 to 2500.
            int totPage = (totRecord + _ibatchNums - 1) / _ibatchNums;
            for (int page = 0; page < totPage; page++)
            {
                // A single page reads the plain select; several pages wrap it with GetBatchSql.
                DataTable tmpTable = GVar.SourceHelper.GetData(totPage == 1 ? sql : GetBatchSql(sql, tbInfo, page * _ibatchNums + 1, (page + 1) * _ibatchNums));
                tmpTable.TableName = desTable;
                ImportData(tmpTable, tableName, desTable, leftSpace, page, totPage);
            }
            return true;
        }
        #endregion

        #region 导入后处理
        /// <summary>
        /// 存储导入积分流水的会员列表
        /// </summary>
        private void SaveTempAccVip()
        {
            SaveTempVip("t_rm_convert_acc_viplist", "t_rm_vip_acclist");
        }

        /// <summary>
        /// 存储导入储值流水的会员列表
        /// </summary>
        private void SaveTempSaveVip()
        {
            SaveTempVip("t_rm_convert_save_viplist", "t_rm_vip_savelist");
        }

        private void SaveTempVip(string listTable, string flowTable)
        {
            // Creates the list table on first use, then empties and refills it, so after a
            // successful call it holds the distinct card_id values in the flow table at that
            // moment.
            if (!GVar.DesHelper.TabExists(listTable))
            {
                GVar.DesHelper.ExecuteSql("create table " + listTable + "(card_id varchar(20) not null)");
            }
            GVar.DesHelper.ExecuteSql("truncate table " + listTable);
            GVar.DesHelper.ExecuteSql("insert into " + listTable + "(card_id) select distinct card_id from " + flowTable);
        }

        /// <summary>
        /// 由导入的商品库存生成期初库存流水
        /// </summary>
        private void CreateInitImFlow()
        {
            sendMsg("  ");
            sendMsg(" 正在生成期初库存流水");
            try
            {
                // The truncate and the insert are separate calls, so if the insert fails t_im_flow
                // is left empty.
                GVar.DesHelper.ExecuteSql("truncate table t_im_flow");
                // Adds one row per branch and item with non-zero stock: quantity and cost are
                // copied and amt is stock_qty*cost_price (5 at 2.40 gives 12.00). Each row is
                // dated now and marked with QC and '+'.
                GVar.DesHelper.ExecuteSql(@"insert into t_im_flow(branch_no,item_no,sheet_no,trans_no,db_no,oper_date,qty,cost_price,amt,memo)
                    select branch_no,item_no,'QC','QC','+',getdate(),stock_qty,cost_price,stock_qty*cost_price,'期初库存'
                    from t_im_branch_stock where stock_qty <> 0");
                sendMsg("   生成期初库存流水成功！");
            }
            catch (Exception ex)
            {
                // Failures are logged and reported but not rethrown, so the caller's remaining
                // steps still run.
                LogWriter.WriteErrLog(ex);
                sendMsg("   生成期初库存流水失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 促销方案转换：只保留未过期的方案及其明细、门店
        /// </summary>
        private void CreatePlanExt()
        {
            sendMsg("  ");
            sendMsg(" 正在处理促销方案");
            try
            {
                // Masters are deleted first so the loop below also removes child rows of the plans
                // deleted here.
                GVar.DesHelper.ExecuteSql("delete from t_pub_plan_master where end_date < getdate()");
                foreach (string tb in new string[] { "t_pub_plan_detail", "t_pub_plan_branch", "t_pub_plan_flow" })
                {
                    GVar.DesHelper.ExecuteSql("delete from " + tb + " where plan_no not in (select plan_no from t_pub_plan_master)");
                }
                sendMsg("   处理促销方案成功！");
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                sendMsg("   处理促销方案失败：" + ex.Message);
            }
        }
        #endregion
    }
}
