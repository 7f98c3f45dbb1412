/*
 * Two plain holders that pair SQL text with SqlParameter arrays; SqlServerParam also flags whether
 * CommandText names a stored procedure.
 */
using System.Data.SqlClient;

namespace DataTrans.Com
{
    /// <summary>
    /// 事务中执行的SQL及参数
    /// </summary>
    public class SqlTranParm
    {
        public string CommandText { get; set; }
        public SqlParameter[] Parameters { get; set; }
    }

    /// <summary>
    /// SQL或存储过程及参数
    /// </summary>
    public class SqlServerParam
    {
        public string CommandText { get; set; }
        public SqlParameter[] SqlParam { get; set; }
        public bool IsStore { get; set; }
    }
}
