namespace DataTrans
{
    /// <summary>
    /// 目标数据库存储过程脚本
    /// </summary>
    public static class ProcSql
    {
        /// <summary>
        /// p_deal_sys_sheet_flow：按导入的单据重建起始日期后的单据流水
        /// </summary>
        public static string Sql = @"create proc p_deal_sys_sheet_flow
    @oper_date varchar(10)
as
begin
    delete from t_sys_sheet_flow where oper_date >= @oper_date
    insert into t_sys_sheet_flow(sheet_no, trans_no, branch_no, oper_date)
    select sheet_no, trans_no, branch_no, oper_date from t_pm_sheet_master where oper_date >= @oper_date
    union all
    select sheet_no, trans_no, branch_no, oper_date from t_im_sheet_master where oper_date >= @oper_date
    union all
    select sheet_no, trans_no, branch_no, oper_date from t_wm_sheet_master where oper_date >= @oper_date
end";
    }
}
