using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Net;

namespace DataTrans.Com
{
    /// <summary>
    /// 说明：
    /// 增加公共属性ConnectString
    /// 
    /// 数据访问基础类
    /// </summary>
    public class DBHelper
    {
        /// <summary>
        /// Read only by the parameterless SetSqlConn. Setting it while _conn is open has no effect
        /// on that connection, because SetSqlConn() returns early for an open connection; the new
        /// string is used only after CloseSqlConn or Dispose has closed it.
        /// </summary>
        public static string ConnectString
        {
            set
            {
                _connectString = value;
            }
            get
            {
                return _connectString;
            }
        }
        /// <summary>
        /// Static, so one value is shared by every caller in the process.
        /// </summary>
        private static string _connectString = "";

        #region 数据库连接辅助函数

        /// <summary>
        /// The one connection that every method without a transaction argument runs on. It is null
        /// until a SetSqlConn overload assigns it, and methods that read _conn.State before then
        /// throw NullReferenceException. Because it is static, an Open or Close done by one method
        /// is what the next method finds.
        /// </summary>
        private static SqlConnection _conn = null;

        /// <summary>
        /// 连接SQL数据库
        /// </summary>
        /// <param name="ServerName"></param>
        /// <param name="ServerPort"></param>
        /// <param name="DbName"></param>
        /// <param name="DbUser"></param>
        /// <param name="DbPass"></param>
        /// <returns></returns>
        public static bool SetSqlConn(string ServerName, string ServerPort, string DbName, string DbUser, string DbPass, string AppId)
        {
            // Builds a connection string from the parts, closes the current _conn, then creates
            // and opens a new one whose Application Name is AppId plus "_work". Any failure,
            // including a failed Open, reaches the caller as an exception, so the bool result is
            // true whenever the method returns normally and Open succeeded.
            try
            {
                // This string is built with the plain AppId and is only checked here; the
                // connection opened below is built by a second call with the suffixed AppId.
                string connStr = GetConnectString(ServerName, ServerPort, DbName, DbUser, DbPass, AppId);
                if (connStr == null)
                    throw new Exception("未指定数据库连接参数！");

                //释放资源
                CloseSqlConn();

                // "_work" is added to AppId so the session shows under a separate Application Name
                // on the server from the "_app" connection used by EvdaVikKeyFlag.
                _conn = new SqlConnection(GetConnectString(ServerName, ServerPort, DbName, DbUser, DbPass, AppId + "_work"));
                // If Open throws, _conn is left referring to the new, unopened connection, and the
                // exception goes to the caller.
                _conn.Open();
                return _conn.State == ConnectionState.Open;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 连接SQL数据库
        /// </summary>
        /// <returns></returns>
        public static bool SetSqlConn()
        {
            // Reuses _conn when it is already open; otherwise closes it and replaces it with a new
            // connection built from _connectString. Unlike the overload with parameters, errors
            // here are written through LogWriter and the method returns false instead of throwing.
            try
            {
                string connStr = _connectString;
                if (connStr == null)
                    throw new Exception("未指定数据库连接参数！");

                // Returning early keeps the open connection and any transaction pending on it, and
                // it ignores a changed ConnectString.
                if (_conn != null && _conn.State == ConnectionState.Open)
                    return true;

                //释放资源
                CloseSqlConn();

                // The previous connection object was only closed by CloseSqlConn, not disposed,
                // before this reference replaces it.
                _conn = new SqlConnection(connStr);
                _conn.Open();
                return _conn.State == ConnectionState.Open;
            }
            catch (InvalidOperationException ivEx)
            {
                LogWriter.WriteErrLog(ivEx);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
            }
            // Reached only after one of the catch blocks has logged an exception.
            return false;
        }

        /// <summary>
        /// 关闭SQL数据库
        /// </summary>
        /// <returns></returns>
        public static bool CloseSqlConn()
        {
            // A null _conn counts as already closed and gives true.
            if (_conn == null) return true;
            try
            {
                // Close is skipped when the connection is already Closed. The object is kept
                // rather than set to null, so later methods can call Open on it again with the
                // same connection string.
                if (_conn.State != System.Data.ConnectionState.Closed)
                    _conn.Close();
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Reports the state after the close attempt; exceptions from Close are rethrown
            // instead.
            if (_conn.State == System.Data.ConnectionState.Closed)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取数据库连接字符串
        /// </summary>
        /// <param name="ServerName"></param>
        /// <param name="ServerPort"></param>
        /// <param name="DbName"></param>
        /// <param name="DbUser"></param>
        /// <param name="DbPass"></param>
        /// <returns></returns>
        public static string GetConnectString(string ServerName, string ServerPort, string DbName, string DbUser, string DbPass,string AppId)
        {
            // Produces the SqlClient connection string used by SetSqlConn and TestConnect. An
            // empty or null port, or "1433", gives "Data Source=server"; any other port is
            // appended after a comma, so ("db01", "1500", ...) gives "Data Source=db01,1500".
            // ServerName, DbName, DbUser and DbPass are trimmed and must not be null, since Trim
            // on null throws NullReferenceException; AppId is used as given. The string also sets
            // a 30-second connect timeout, this machine's host name from Dns.GetHostName as
            // Workstation ID, and MultipleActiveResultSets=True, which lets several commands or
            // readers be active on one connection at a time.
            string str = string.Empty;
            // 1433 is the default SQL Server port, so it is left out of Data Source; the port is
            // trimmed before this comparison.
            if (string.IsNullOrEmpty(ServerPort) || ServerPort.Trim().Equals("1433"))
                str = "Data Source=" + ServerName.Trim() + ";Initial Catalog=" +
                        DbName.Trim() + ";User ID=" + DbUser.Trim() + ";Password=" + DbPass.Trim() + ";Connect Timeout=30;" +
                        "Workstation ID= " + Dns.GetHostName().Trim() + ";MultipleActiveResultSets=True;Application Name=" + AppId;
            else
                str = "Data Source=" + ServerName.Trim() + "," + ServerPort.Trim() + ";Initial Catalog=" +
                DbName.Trim() + ";User ID=" + DbUser.Trim() + ";Password=" + DbPass.Trim() + ";Connect Timeout=30;" +
                "Workstation ID= " + Dns.GetHostName().Trim() + ";MultipleActiveResultSets=True;Application Name=" + AppId;
            return str;
        }

        /// <summary>
        /// 通过连接字符串判断连接是否正确
        /// </summary>
        /// <param name="ServerName"></param>
        /// <param name="ServerPort"></param>
        /// <param name="DbName"></param>
        /// <param name="DbUser"></param>
        /// <param name="DbPass"></param>
        /// <returns></returns>
        public static bool TestConnect(string ServerName, string ServerPort, string DbName, string DbUser, string DbPass, string AppId)
        {
            // Opens a separate connection from the same parts, with the unsuffixed AppId, reports
            // whether it reached Open, and closes it again. The shared _conn is not touched. A
            // server that cannot be reached makes Open throw, and the exception goes to the caller
            // rather than a false result.
            try
            {
                //设置连接
                string connStr = GetConnectString(ServerName, ServerPort, DbName, DbUser, DbPass, AppId);
                if (connStr == null)
                    throw new Exception("未指定数据库连接参数！");

                SqlConnection TestConn = new SqlConnection(connStr);
                if (TestConn.State == ConnectionState.Open) TestConn.Dispose();

                //连接
                TestConn.Open();
                bool ret = false;

                //判断是否连接成功
                if (TestConn.State == ConnectionState.Open)
                    ret = true;

                // Close returns the physical connection to the ADO.NET pool, since the connection
                // string does not turn pooling off.
                TestConn.Close();
                //返回连接测试结果
                return ret;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 测试连接是否正确
        /// </summary>
        /// <returns></returns>
        public static bool TestConnect()
        {
            // Checks the shared connection instead of building one. It is false only when _conn
            // was never created; a connection that is not Open is opened here, and a failure in
            // Open is thrown to the caller.
            if (_conn == null) return false;
            if (_conn.State != System.Data.ConnectionState.Open)
            {
                _conn.Open();
                return _conn.State == System.Data.ConnectionState.Open;
            }

            return true;
        }

        //测试数据库链接是否可用
        public static bool DbConnect()
        {
            // Runs "select 1" through GetSingle on _conn. GetSingle opens _conn when it is not
            // Open, so this also reconnects a closed connection; any exception, including the
            // NullReferenceException from an unset _conn, turns into false.
            try
            {
                string strSql = "select 1";
                GetSingle(strSql);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //重新打开数据库链接
        public static bool ReOpenConnect()
        {
            // Calls Open only from the Closed or Broken states; a connection that is Open or busy
            // is left as is. The result is true whenever _conn exists and Open did not throw.
            if (_conn == null) return false;
            if (_conn.State == ConnectionState.Closed || _conn.State == ConnectionState.Broken)
            {
                _conn.Open();
            }

            return true;
        }
        /// <summary>
        /// 获得KEY值
        /// </summary>
        /// <param name="ServerName"></param>
        /// <param name="ServerPort"></param>
        /// <param name="DbName"></param>
        /// <param name="DbUser"></param>
        /// <param name="DbPass"></param>
        /// <returns></returns>
        public static string EvdaVikKeyFlag(string ServerName, string ServerPort, string DbName, string DbUser, string DbPass,string AppId)
        {
            // Builds its own connection string instead of calling GetConnectString: names and
            // credentials are not trimmed, there is no Workstation ID or Connect Timeout, and the
            // Application Name ends in "_app". ServerPort must not be null here, because Trim is
            // called on it directly.
            string server = ServerPort.Trim().Equals("1433") ? ServerName : ServerName + "," + ServerPort;
            string constr = string.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3};Integrated Security=False;Persist Security Info=False;MultipleActiveResultSets=True;Application Name={4}"
                                               , server
                                               , DbName
                                               , DbUser
                                               , DbPass
                                               , AppId + "_app");

            // With several matching rows, "top 1" without ORDER BY leaves the choice of row to the
            // server.
            string sql = @"select top 1 sys_var_value from t_sys_system where sys_var_id = 'SISSSKFLAG'";
            try
            {
                SqlParameter[] parameters = null;
                object obj = null;
                // A private connection is opened and disposed by the using block, so _conn stays
                // as it was.
                using (var Cn = new SqlConnection(constr))
                {
                    SqlCommand cmd = Cn.CreateCommand();
                    if (Cn.State != ConnectionState.Open)
                        Cn.Open();
                    // PrepareCommand applies text type and the 300-second timeout; with parameters
                    // null, no parameters are added.
                    PrepareCommand(cmd, Cn, null, sql, parameters);
                    obj = cmd.ExecuteScalar();
                    cmd.Parameters.Clear();

                }
                // A null result means no row matched and DBNull means the stored value is NULL;
                // both give an empty string.
                if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
                {
                    return string.Empty;
                }
                return obj.ToString();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // A SqlException is rethrown, but any other exception is swallowed and the method
                // returns null. Callers therefore see three outcomes: the stored text, an empty
                // string for no row or NULL, and null for a failure that is not a SqlException.
                throw (ex);
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// 判断某列名是否已存在表中
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="columnName">列名</param>
        /// <returns></returns>
        public static bool ColumnExists(string tableName, string columnName)
        {
            // Queries the syscolumns view for a column of that name on the object that object_id
            // resolves in the current database, so the count is 0 or 1. A null name is sent as an
            // empty string, for which object_id finds no object and the count is 0, giving false.
            string sql = "select count(1) from syscolumns where [id]=object_id(@tableName) and [name]=@columnName";
            object res = GetSingle(sql,
                new SqlParameter("@tableName", tableName ?? string.Empty),
                new SqlParameter("@columnName", columnName ?? string.Empty));
            if (res == null)
            {
                return false;
            }
            // The count arrives as an int, so the conversion keeps its value; any column found
            // gives true.
            return Convert.ToInt32(res) > 0;
        }

        /// <summary>
        /// 判断数据对象是否存在
        /// </summary>
        /// <param name="objName">数据对象名</param>
        /// <param name="objType">数据对象类型：
        /// SQL Server支持的所有对象类型有：
        /// U:表
        /// V:视图
        /// P:存储过程
        /// </param>
        /// <returns></returns>
        public static bool DbObjectExists(string objName, string objType)
        {
            // objType is compared with the sysobjects type code, so an object with the right name
            // but a different type, such as a view asked for as "U", gives false. Null arguments
            // are sent as empty strings and match nothing.
            string sql = "select count(1) from sysobjects where [id]=object_id(@objName) and type =@objType";
            object res = GetSingle(sql,
                new SqlParameter("@objName", objName ?? string.Empty),
                new SqlParameter("@objType", objType ?? string.Empty));
            if (res == null)
            {
                return false;
            }
            return Convert.ToInt32(res) > 0;
        }

        /// <summary>
        /// 查找指定列最大值
        /// </summary>      
        /// <param name="FieldName">列</param>
        /// <param name="TableName">表</param>
        /// <returns></returns>
        public static int GetMaxID(string FieldName, string TableName)
        {
            // Column and table names are joined into the SQL text as given, with no quoting. On an
            // empty table MAX is NULL, NULL plus 1 is NULL, GetSingle turns that into null, and
            // the result is 1; a largest value of 41 gives 42. The column must produce integer
            // text, because int.Parse throws FormatException on anything else.
            string strsql = "select max(" + FieldName + ") + 1 from " + TableName;
            object obj = GetSingle(strsql);
            if (obj == null)
            {
                return 1;
            }
            else
            {
                return int.Parse(obj.ToString());
            }
        }

        /// <summary>
        /// 表是否存在
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static bool TabExists(string TableName)
        {
            // The SQL wraps the name in brackets before object_id, so it must be a bare table
            // name: "dbo.T" would be looked up as one name "[dbo.T]". OBJECTPROPERTY limits the
            // match to user tables, so a view of that name gives false.
            string strsql = "select count(1) from sysobjects where id = object_id(N'[' + @TableName + N']') and OBJECTPROPERTY(id, N'IsUserTable') = 1";
            object obj = GetSingle(strsql, new SqlParameter("@TableName", TableName ?? string.Empty));
            int cmdresult;
            // A missing or NULL result counts as 0, so it gives false.
            if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
            {
                cmdresult = 0;
            }
            else
            {
                cmdresult = int.Parse(obj.ToString());
            }
            if (cmdresult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 判断是否存在某条数据
        /// </summary>
        public static bool Exists(string strSql)
        {
            // strSql must return a number in its first column of the first row, such as "select
            // count(1) from t where id=5". Any nonzero value gives true; no row, NULL or 0 gives
            // false. A value that is not integer text makes int.Parse throw FormatException.
            object obj = GetSingle(strSql);
            int cmdresult;
            if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
            {
                cmdresult = 0;
            }
            else
            {
                cmdresult = int.Parse(obj.ToString());
            }

            if (cmdresult == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        ///  判断是否存在某条数据
        /// </summary>
        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            // The same test with parameters, which are passed straight on to GetSingle.
            object obj = GetSingle(strSql, cmdParms);
            int cmdresult;
            if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
            {
                cmdresult = 0;
            }
            else
            {
                cmdresult = int.Parse(obj.ToString());
            }

            if (cmdresult == 0)
                return false;
            else
                return true;
        }
        #endregion

        /// <summary>
        /// 获得数据的单行单列列（第0行 0列）
        /// </summary>
        /// <param name="SQLString">SQL语句字符串，无格式化参数</param>
        /// <returns></returns>
        public static object GetSingle(string SQLString)
        {
            // Passing null selects the params overload with a null array, which then adds no
            // parameters.
            try
            {
                return GetSingle(SQLString, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行查询语句，返回第0行0列的值
        /// </summary>
        /// <param name="SQLString">查询语句字符串</param>
        /// <param name="parms">参数集合</param>
        /// <returns></returns>
        public static object GetSingle(string SQLString, params SqlParameter[] parms)
        {
            // Runs the query on _conn and returns the first column of the first row. Both "no
            // rows" and a NULL value come back as null, so callers cannot tell them apart.
            // Parameters are added directly rather than through PrepareCommand, so null-valued
            // ones are still attached and the command keeps the default 30-second timeout. _conn
            // is left open afterward.
            object obj = null;
            try
            {
                // The parameters are never cleared from this command, so the same SqlParameter
                // objects cannot be added to another command later; ADO.NET rejects a parameter
                // that already belongs to a collection.
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                if (parms != null)
                    cmd.Parameters.AddRange(parms);

                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                obj = cmd.ExecuteScalar();
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
            {
                return null;
            }
            else
            {
                return obj;
            }
        }

        /// <summary>
        /// 获取DataSet
        /// </summary>
        /// <param name="SQLString"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static DataSet GetDataSet(string SQLString, string tableName)
        {
            // Forwards with tableName and SQLString in swapped positions, because the params
            // overload takes the table name first.
            try
            {
                return GetDataSet(tableName, SQLString, null);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fill names the first result table tableName and any further result sets tableName1,
        /// tableName2 and so on, which is how ExcutePagingTable gets its second table.
        /// </summary>
        public static DataSet GetDataSet(string tableName, string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, _conn, null, SQLString, cmdParms);
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                // Because _conn is opened here before Fill, Fill leaves it open afterward; Fill
                // closes only a connection that it opened itself.
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                da.Fill(ds, tableName);
                return ds;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取DataTable
        /// </summary>
        /// <param name="SQLString"></param>
        /// <returns></returns>
        public static DataTable GetData(string SQLString)
        {
            // PageIndex 0 with PageNum -1 selects the branch that fills every row.
            try
            {
                return GetData(0, -1, SQLString, null);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取DataTable
        /// </summary>
        /// <param name="SQLString"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public static DataTable GetData(string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                return GetData(0, -1, SQLString, cmdParms);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills a single DataTable from the first result set on _conn and closes _conn in finally,
        /// on success or failure. The command carries no transaction, so this must not be called
        /// while a transaction from BeginSQLTrans is pending on _conn: SqlClient refuses such a
        /// command, and the Close would end that transaction.
        /// </summary>
        public static DataTable GetData(int PageIndex, int PageNum, string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                DataTable oTable = new DataTable();
                // The constructor already sets the text and connection; PrepareCommand sets them
                // again and adds the 300-second timeout and the parameters that have a value.
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                PrepareCommand(cmd, _conn, null, SQLString, cmdParms);

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();

                // With PageNum > 0, the adapter skips the records of the pages before the
                // 1-based PageIndex on the client and keeps PageNum of them. For example, (3, 20)
                // keeps records 41 to 60. The whole result is still read from the server.
                // PageNum <= 0 means all rows.
                if (PageNum > 0)
                    da.Fill((PageIndex - 1) * PageNum, PageNum, new DataTable[] { oTable });
                else
                    da.Fill(oTable);
                // The adapter and command are disposed only on the success path; the connection
                // itself is closed in finally.
                da.Dispose();
                cmd.Dispose();
                return oTable;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (_conn != null) _conn.Close();
            }
        }

        /// <summary>
        /// 执行SQL，返回DataReader，将影响资源的释放，
        /// 不是根本方法，最好使用带参数或自定义对象的方法
        /// </summary>
        /// <param name="SQLString">SQL语句字符串</param>
        /// <returns></returns>
        public static SqlDataReader GetReader(string SQLString)
        {
            // Passing null selects the params overload with no parameters.
            try
            {
                return GetReader(SQLString, null);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// SingleResult returns only the first result set of the batch. The caller must close the
        /// reader; unlike ExecuteReader, closing it leaves _conn open. While the reader is open,
        /// other commands on _conn need MultipleActiveResultSets in the connection string, which
        /// GetConnectString includes but a string set through ConnectString might not.
        /// </summary>
        public static SqlDataReader GetReader(string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, _conn, null, SQLString, cmdParms);
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.SingleResult);
                // Clearing the collection after the reader is created detaches the caller's
                // parameter objects so they can be reused in another command.
                cmd.Parameters.Clear();
                return dr;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// SequentialAccess makes the reader return the row's columns strictly in order and lets
        /// large values be read in pieces through GetBytes or GetChars instead of being buffered
        /// whole. No parameters are possible, the timeout is the default 30 seconds, and the caller
        /// must close the reader; _conn stays open.
        /// </summary>
        public static SqlDataReader GetBlobReader(string SQLString)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = SQLString;
                cmd.Connection = _conn;
                cmd.CommandType = System.Data.CommandType.Text;
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
                return dr;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行带@content参数的查询语句，返回第0行0列的值
        /// </summary>
        /// <param name="SQLString">查询字符串</param>
        /// <param name="content">@content参数值</param>
        /// <returns></returns>
        public static object GetDataSqlGet(string SQLString, string content)
        {
            // SQLString must refer to @content, which is sent as NText so long text fits. The
            // first column of the first row is returned, with both "no rows" and NULL becoming
            // null; _conn is left open.
            try
            {
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                SqlParameter param = new SqlParameter("@content", SqlDbType.NText);
                param.Value = content;
                cmd.Parameters.Add(param);
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                object obj = cmd.ExecuteScalar();
                if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
                {
                    return null;
                }
                else
                {
                    return obj;
                }
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句字符串</param>
        /// <returns></returns>
        public static int ExecuteSql(string SQLString)
        {
            // Uses the default 30-second command timeout, unlike the 300 seconds in the params
            // overload. The result is the affected-row count, which ExecuteNonQuery reports as -1
            // for statements that have none.
            try
            {
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                int rows = cmd.ExecuteNonQuery();
                return rows;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Parameters with a null Value are dropped by PrepareCommand, so SQL that refers to one
        /// fails on the server; DBNull.Value sends an SQL NULL. Errors are logged through LogWriter
        /// before they are rethrown.
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, _conn, null, SQLString, cmdParms);
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                cmd.CommandTimeout = 300;
                int rows = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                return rows;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
        }

        public static int ExecuteSql(string SQLString, string content)
        {
            try
            {
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                SqlParameter myParameter = new SqlParameter("@content", SqlDbType.NText);
                myParameter.Value = content;
                cmd.Parameters.Add(myParameter);
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                int rows = cmd.ExecuteNonQuery();
                return rows;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。
        /// </summary>
        /// <param name="SQLStringList">多条SQL语句</param>        
        /// <returns>影响影响的记录数</returns>
        public static int ExecuteSqlTran(List<String> SQLStringList)
        {
            // Runs the statements one by one in list order inside one transaction on _conn and
            // returns the sum of their affected-row counts; for example, an update of 3 rows, an
            // empty entry and a delete of 2 rows give 5. A statement that reports -1 lowers the
            // sum by one. Any exception rolls the whole list back and is rethrown, and _conn stays
            // open afterward.
            SqlTransaction tx = null;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = _conn;
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                // Under ReadUncommitted, reads inside these statements can see other sessions'
                // changes that are not yet committed.
                tx = _conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                cmd.Transaction = tx;
                int count = 0;
                for (int n = 0; n < SQLStringList.Count; n++)
                {
                    string strsql = SQLStringList[n];
                    // Entries that are empty or whitespace after trimming, or one character long,
                    // are skipped rather than run.
                    if (strsql.Trim().Length > 1)
                    {
                        cmd.CommandText = strsql;
                        count += cmd.ExecuteNonQuery();
                    }
                }
                tx.Commit();
                return count;
            }
            catch (InvalidOperationException ivEx)
            {
                // SqlTransaction.Connection becomes null once the transaction can no longer be
                // used, for example after the server has already rolled it back, so Rollback is
                // tried only on a live transaction.
                if ((tx != null) && (tx.Connection != null))
                    tx.Rollback();
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                if ((tx != null) && (tx.Connection != null))
                    tx.Rollback();
                throw SqlEx;
            }
            catch (Exception ex)
            {
                if ((tx != null) && (tx.Connection != null))
                    tx.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。
        /// </summary>
        /// <param name="SQLStringList">多条SQL语句</param>        
        public static int ExecuteSqlTran(Hashtable SQLStringList)
        {
            // Each key is the SQL text and each value must be a SqlParameter[] or null; any other
            // value type makes the cast throw, which rolls everything back. Hashtable does not
            // enumerate in insertion order, so the statements run in no defined order, and two
            // entries cannot share the same SQL text. The result is the sum of the affected-row
            // counts.
            int iRet = 0;
            SqlTransaction tx = null;
            try
            {
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                tx = _conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                // One command is reused for every entry: PrepareCommand resets its text and
                // transaction each time, and Clear below empties the parameters so the next
                // statement starts clean.
                SqlCommand cmd = new SqlCommand();

                foreach (DictionaryEntry myDE in SQLStringList)
                {
                    string cmdText = myDE.Key.ToString();
                    SqlParameter[] cmdParms = (SqlParameter[])myDE.Value;
                    PrepareCommand(cmd, _conn, tx, cmdText, cmdParms);

                    iRet += cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                }

                tx.Commit();

                return iRet;
            }
            catch (InvalidOperationException ivEx)
            {
                if ((tx != null) && (tx.Connection != null))
                    tx.Rollback();
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                if ((tx != null) && (tx.Connection != null))
                    tx.Rollback();
                throw SqlEx;
            }
            catch (Exception ex)
            {
                if ((tx != null) && (tx.Connection != null))
                    tx.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// Like the Hashtable form but keeps list order, allows repeated SQL text and uses the
        /// default isolation level, which is ReadCommitted for SQL Server. Each SqlTranParm
        /// supplies a command text and its parameters, and null-valued parameters are dropped by
        /// PrepareCommand.
        /// </summary>
        public static int ExecuteSqlTran(List<SqlTranParm> SQLStringList)
        {
            int iRet = 0;
            SqlTransaction tx = null;
            try
            {
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                tx = _conn.BeginTransaction();
                SqlCommand cmd = new SqlCommand();

                foreach (var tranParm in SQLStringList)
                {
                    string cmdText = tranParm.CommandText;
                    SqlParameter[] cmdParms = tranParm.Parameters;
                    PrepareCommand(cmd, _conn, tx, cmdText, cmdParms);

                    iRet += cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                }

                tx.Commit();

                return iRet;
            }
            catch (InvalidOperationException ivEx)
            {
                if ((tx != null) && (tx.Connection != null))
                    tx.Rollback();
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                if ((tx != null) && (tx.Connection != null))
                    tx.Rollback();
                throw SqlEx;
            }
            catch (Exception ex)
            {
                if ((tx != null) && (tx.Connection != null))
                    tx.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// 执行带SqlParameter的SQL语句，返回数据读取器SqlDataReader
        /// 将影响资源的释放
        /// </summary>
        /// <param name="SQLString">SQL语句字符串</param>
        /// <param name="cmdParms">参数集合</param>
        /// <returns></returns>
        public static SqlDataReader ExecuteReader(String SQLString, params SqlParameter[] cmdParms)
        {
            // The caller must close the returned reader, and that also closes _conn; the next
            // method that needs _conn opens it again. Errors are logged through LogWriter before
            // they are rethrown.
            try
            {
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, _conn, null, SQLString, cmdParms);
                // CloseConnection means that closing this reader also closes the shared _conn. It
                // is opened here if a previous call closed it.
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                SqlDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return myReader;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 开始本地事务///每开始一个事物后必须在FINALLY中进行CLOSE提交
        /// </summary>
        /// <returns></returns>
        public static SqlTransaction BeginSQLTrans()
        {
            // Returns a transaction on _conn at the default ReadCommitted level. The caller owns
            // it: it must commit or roll back, and pass it to the overloads that take a
            // transaction, because a command on _conn without it is refused while it is pending.
            // Methods that close _conn in finally would also end it.
            try
            {
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                return _conn.BeginTransaction();
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 开始本地事务///每开始一个事物后必须在FINALLY中进行CLOSE提交
        /// </summary>
        /// <param name="isoLevel">事物级别</param>
        /// <returns></returns>
        public static SqlTransaction BeginSQLTrans(IsolationLevel isoLevel)
        {
            // Same as the overload above, with the caller's isolation level.
            try
            {
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                return _conn.BeginTransaction(isoLevel);
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs on the transaction's own connection with no Open call, so the transaction must
        /// still be live; once it has completed, its Connection is null and ExecuteNonQuery throws
        /// InvalidOperationException. The "as" casts give null for transactions that are not
        /// SqlClient ones. The timeout is the default 30 seconds.
        /// </summary>
        public static int ExecuteSql(string SQLString, IDbTransaction iTrans)
        {
            using (SqlCommand cmd = new SqlCommand(SQLString, iTrans.Connection as SqlConnection, iTrans as SqlTransaction))
            {
                try
                {
                    int rows = cmd.ExecuteNonQuery();
                    return rows;
                }
                catch (InvalidOperationException ivEx)
                {
                    throw ivEx;
                }
                catch (SqlException SqlEx)
                {
                    throw SqlEx;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Direct casts throw InvalidCastException for a transaction that is not a SqlTransaction.
        /// PrepareCommand sets the 300-second timeout and drops parameters whose Value is null.
        /// </summary>
        public static int ExecuteSql(string SQLString, SqlParameter[] cmdParms, IDbTransaction iTrans)
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    PrepareCommand(cmd, (SqlConnection)iTrans.Connection, (SqlTransaction)iTrans, SQLString, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch (InvalidOperationException ivEx)
                {
                    throw ivEx;
                }
                catch (SqlException SqlEx)
                {
                    throw SqlEx;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="iTrans"></param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSqlEx(string SQLString, List<SqlParameter> cmdParms, IDbTransaction iTrans)
        {
            // Does by hand what PrepareCommand does, but takes a List: text type, 300-second
            // timeout, and only parameters with a non-null Value are added. The parameters are
            // cleared afterward on success so the caller can reuse them.
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    cmd.Connection = (SqlConnection)iTrans.Connection;
                    cmd.CommandText = SQLString;
                    cmd.Transaction = iTrans as SqlTransaction;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 300;
                    if (cmdParms != null)
                    {
                        foreach (var parameter in cmdParms)
                        {
                            if (parameter.Value != null)
                            {
                                cmd.Parameters.Add(parameter);
                            }
                        }

                    }
                    int rows = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch (InvalidOperationException ivEx)
                {
                    throw ivEx;
                }
                catch (SqlException SqlEx)
                {
                    throw SqlEx;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

            }
        }
        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="iTrans"></param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSqlEx(string SQLString, List<SqlParameter> cmdParms, IDbTransaction iTrans, bool isStore)
        {
            // With isStore true, SQLString is a stored procedure name and the parameters are bound
            // by name; otherwise it is SQL text. Null-valued parameters are still left out.
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    cmd.Connection = (SqlConnection)iTrans.Connection;
                    cmd.CommandText = SQLString;
                    cmd.Transaction = iTrans as SqlTransaction;
                    if (isStore)
                        cmd.CommandType = CommandType.StoredProcedure;
                    else
                        cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 300;
                    if (cmdParms != null)
                    {
                        foreach (var parameter in cmdParms)
                        {
                            if (parameter.Value != null)
                            {
                                cmd.Parameters.Add(parameter);
                            }
                        }

                    }
                    int rows = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch (InvalidOperationException ivEx)
                {
                    throw ivEx;
                }
                catch (SqlException SqlEx)
                {
                    throw SqlEx;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

            }
        }


        /// <summary>
        /// 创建 SqlCommand 对象实例(用来返回一个整数值)	
        /// </summary>
        /// <param name="storedProcName">存储过程名</param>
        /// <param name="parameters">存储过程参数</param>
        /// <returns>SqlCommand 对象实例</returns>
        private static SqlCommand BuildIntCommand(SqlConnection connection, string storedProcName, IDataParameter[] parameters)
        {
            // Adds a parameter named "ReturnValue" with ReturnValue direction, which holds the
            // procedure's RETURN code once it has run; RunProcedure reads it back by that name.
            SqlCommand command = BuildQueryCommand(connection, storedProcName, parameters);
            command.Parameters.Add(new SqlParameter("ReturnValue",
                SqlDbType.Int, 4, ParameterDirection.ReturnValue,
                false, 0, 0, string.Empty, DataRowVersion.Default, null));
            return command;
        }

        /// <summary>
        /// Common setup for text commands: sets connection and text, attaches the transaction when
        /// one is given, forces CommandType.Text and a 300-second timeout, and adds only the
        /// parameters whose Value is not null. Because the type is always Text, methods that call
        /// stored procedures set up their commands themselves.
        /// </summary>
        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            cmd.Connection = conn;

            cmd.CommandText = cmdText;

            // A null trans leaves the command's existing Transaction untouched, which matters when
            // one command is reused across statements.
            if (trans != null)
            {
                cmd.Transaction = trans;
            }

            /////不是存储过程，是前台传进来的SQL语句
            cmd.CommandType = CommandType.Text;

            cmd.CommandTimeout = 300;/////300秒 测试库存有6千条数据 

            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                {
                    // A parameter with a null Value is not sent at all, so SQL that refers to it
                    // fails on the server; one with DBNull.Value is kept and sent as NULL.
                    if (parm.Value != null)
                    {
                        cmd.Parameters.Add(parm);
                    }
                }

            }

        }

        /// <summary>
        /// 创建 SqlCommand 对象实例(用来执行查询操作)	
        /// </summary>
        /// <param name="storedProcName">存储过程名</param>
        /// <param name="parameters">存储过程参数</param>
        /// <returns>SqlCommand 对象实例</returns>
        private static SqlCommand BuildQueryCommand(SqlConnection connection, string storedProcName, IDataParameter[] parameters)
        {
            // Builds a stored procedure command on the given connection with a 300-second timeout.
            // Null entries in the array are skipped. Input and InputOutput parameters with a null
            // Value are given DBNull.Value so they are sent as NULL rather than left out; Output
            // and ReturnValue parameters are added unchanged.
            SqlCommand command = new SqlCommand(storedProcName, connection);
            command.CommandType = CommandType.StoredProcedure;
            command.CommandTimeout = 300;/////300秒 测试库存有6千条数据 
            if (parameters != null)
            {
                foreach (SqlParameter parameter in parameters)
                {
                    if (parameter != null)
                    {
                        // 检查未分配值的输出参数,将其分配以DBNull.Value.
                        if ((parameter.Direction == ParameterDirection.InputOutput) ||
                            (parameter.Direction == ParameterDirection.Input))
                        {
                            if (parameter.Value == null)
                            {
                                // This changes the caller's own SqlParameter object, which keeps
                                // DBNull.Value after the call.
                                parameter.Value = DBNull.Value;
                            }
                        }
                        command.Parameters.Add(parameter);
                    }
                }
            }

            return command;

        }

        /// <summary>
        /// 执行有事务存储过程语句，返回受影响行数
        /// </summary>
        /// <param name="storedProcName">存储过程名</param>
        /// <param name="parameters">存储过程参数</param>
        /// <param name="objTrans">事务</param>
        /// <returns></returns>
        public static int RunProcedure(string storedProcName, IDataParameter[] parameters, IDbTransaction objTrans)
        {
            try
            {
                // Runs on the transaction's connection without opening it, which is fine while the
                // transaction is live. The result is the affected-row count, which is -1 when the
                // procedure reports none, for example under SET NOCOUNT ON.
                SqlCommand cmd = BuildQueryCommand(objTrans.Connection as SqlConnection, storedProcName, parameters);
                cmd.Transaction = objTrans as SqlTransaction;
                cmd.CommandType = CommandType.StoredProcedure;
                int ret = cmd.ExecuteNonQuery();
                return ret;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行存储过程，返回存储过程的返回值
        /// </summary>
        /// <param name="storedProcName">存储过程名</param>
        /// <param name="parameters">存储过程参数</param>
        /// <param name="rowsAffected">受影响的行数</param>
        /// <returns></returns>
        public static int RunProcedure(string storedProcName, IDataParameter[] parameters, out int rowsAffected)
        {
            try
            {
                // Runs on _conn with no transaction and leaves it open. Output parameter values
                // can be read from the caller's array afterward, since the same objects were added
                // to the command.
                SqlCommand command = BuildIntCommand(_conn, storedProcName, parameters);
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                rowsAffected = command.ExecuteNonQuery();
                // A procedure without an explicit RETURN statement returns 0.
                return (int)command.Parameters["ReturnValue"].Value;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Forwards to ExcutePagingDataTable; each arrUserFunctions entry is appended to the page
        /// query's select list.
        /// </summary>
        public static DataTable GetPagingDataTable(string sqlStr, ArrayList arrUserFunctions, SqlParameter[] cmdParms, string orderStr, int start,
            int limit, Dictionary<string, decimal> dicSum, out int total)
        {
            return ExcutePagingDataTable(sqlStr, arrUserFunctions, cmdParms, orderStr, start, limit, dicSum, out total);
        }

        /// <summary>
        /// The same as the overload above with no extra select expressions.
        /// </summary>
        public static DataTable GetPagingDataTable(string sqlStr, SqlParameter[] cmdParms, string orderStr, int start,
            int limit, Dictionary<string, decimal> dicSum, out int total)
        {
            return ExcutePagingDataTable(sqlStr, null, cmdParms, orderStr, start, limit, dicSum, out total);
        }

        /// <summary>
        /// Returns every row of sqlStr in one batch of two or three SELECTs on _conn: the count,
        /// all rows, and, when dicSum has keys, their sums. sqlStr therefore runs two or three
        /// times on the server. _conn is not opened here; when it is closed, Fill opens it and
        /// closes it again itself.
        /// </summary>
        public static DataTable GetAllDataTable(string sqlStr, ArrayList arrUserFunctions, SqlParameter[] cmdParms, string orderStr,
            Dictionary<string, decimal> dicSum, out int total)
        {
            DataTable result = new DataTable();
            total = 0;
            if (string.IsNullOrEmpty(sqlStr))
                return result;

            StringBuilder sBulder = new StringBuilder();
            sBulder.Append("select count(*) from(");
            sBulder.Append(sqlStr);

            sBulder.Append(") a ");

            sBulder.Append("select * from (");
            // Every row gets the constant 1 in rownum; no row numbering is done here.
            sBulder.Append("select 1 rownum,t.* ");
            if (arrUserFunctions != null && arrUserFunctions.Count > 0)
            {
                for (int i = 0; i < arrUserFunctions.Count; i++)
                {
                    // Each entry becomes ", entry" after t.*, so it must be a valid select-list
                    // expression over alias t; ["dbo.f(t.id) fname"] gives "select 1 rownum,t.*
                    // ,dbo.f(t.id) fname from(...)".
                    sBulder.Append("," + arrUserFunctions[i]);
                }
            }
            sBulder.Append(" from(");
            sBulder.Append(sqlStr);
            sBulder.Append(") t) tb ");

            if (dicSum != null && dicSum.Count > 0)
            {
                sBulder.Append("select ");
                foreach (string sumKey in dicSum.Keys)
                {
                    // Each key is summed and aliased to itself, so every key must be a numeric
                    // column of sqlStr's result.
                    sBulder.Append(" sum(" + sumKey + ") as " + sumKey + ",");
                }
                // Drops the trailing comma; keys amt and qty give " sum(amt) as amt, sum(qty) as
                // qty".
                sBulder.Remove(sBulder.Length - 1, 1);
                sBulder.Append(" from (");
                sBulder.Append(sqlStr);
                sBulder.Append(") s ");
            }

            using (SqlCommand cmd = new SqlCommand(sBulder.ToString(), _conn))
            {
                // Null-valued parameters are dropped here, and the same values serve every copy of
                // sqlStr in the batch.
                PrepareCommand(cmd, _conn, null, sBulder.ToString(), cmdParms);
                DataSet myDataSet = new DataSet();

                try
                {
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(myDataSet);
                    // Tables[0] holds the count, Tables[1] the rows and Tables[2] the sums. With
                    // fewer than two tables, the result stays empty and total stays 0.
                    if (myDataSet != null && myDataSet.Tables.Count > 1)
                    {
                        result = myDataSet.Tables[1];
                        DataTable dtmp = myDataSet.Tables[0];
                        // The count query always returns exactly one row, so Rows[0] exists.
                        if (!string.IsNullOrEmpty(dtmp.Rows[0][0].ToString()))
                            total = Convert.ToInt32(dtmp.Rows[0][0].ToString());
                        if (dicSum != null && dicSum.Count > 0)
                        {
                            DataRow row = myDataSet.Tables[2].Rows[0];
                            foreach (DataColumn tmpDc in myDataSet.Tables[2].Columns)
                            {
                                // A SUM over no rows is NULL, which is written as 0. The
                                // dictionary is the output: each key's value is overwritten in
                                // place with its total.
                                if (row[tmpDc.ColumnName] == null || row[tmpDc.ColumnName] == DBNull.Value)
                                {
                                    dicSum[tmpDc.ColumnName] = 0;
                                }
                                else
                                {
                                    dicSum[tmpDc.ColumnName] = Convert.ToDecimal(row[tmpDc.ColumnName]);
                                }

                            }

                        }

                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // orderStr is DataView sort syntax here, such as "amt DESC, id", and sorting
                // happens on the client after all rows have been read.
                if (!string.IsNullOrEmpty(orderStr))
                {
                    result.DefaultView.Sort = orderStr;
                    // ToTable returns a new DataTable copied in the sorted order.
                    return result.DefaultView.ToTable();
                }
                else
                {
                    return result;
                }
            }
        }

        private static DataTable ExcutePagingDataTable(string sqlStr, ArrayList arrUserFunctions, SqlParameter[] cmdParms, string orderStr,
            int start, int limit, Dictionary<string, decimal> dicSum, out int total)
        {

            DataTable result = new DataTable();
            total = 0;
            if (string.IsNullOrEmpty(sqlStr))
                return result;
            StringBuilder sBulder = new StringBuilder();
            // The temp table name gets a GUID with its dashes removed, which is 32 hex characters.
            // This keeps concurrent paging calls from colliding on one #tmpPagingDataTable name. A
            // # table belongs to the session that created it.
            string tempTableName = Guid.NewGuid().ToString().Replace("-", "");
            // Drops a leftover table of the same name before SELECT INTO, which fails when the
            // target table already exists.
            sBulder.Append(" if object_id(N'tempdb.dbo.#tmpPagingDataTable" + tempTableName + "',N'U') is not null ");
            sBulder.Append(" drop table #tmpPagingDataTable" + tempTableName);
            sBulder.Append(" select identity(int ,1,1) as rownum,t.* into #tmpPagingDataTable" + tempTableName);
            sBulder.Append(" from(");
            sBulder.Append(sqlStr);

            sBulder.Append(" ) t ");
            // Here orderStr is SQL ORDER BY syntax over the columns of t. An orderStr containing
            // "residual_num" adds no ORDER BY, so the rownum order is whatever order the insert
            // produced.
            if (!string.IsNullOrEmpty(orderStr) && !orderStr.Contains("residual_num"))
            {
                sBulder.Append(" order by " + orderStr);
            }

            sBulder.Append(" select count(1) from #tmpPagingDataTable" + tempTableName);
            // select * includes the rownum column in the page. Extra expressions follow it and
            // refer to the temp table's columns directly, with no alias.
            sBulder.Append(" select * ");
            if (arrUserFunctions != null && arrUserFunctions.Count > 0)
            {
                for (int i = 0; i < arrUserFunctions.Count; i++)
                {
                    sBulder.Append("," + arrUserFunctions[i]);
                }
            }
            // BETWEEN includes both ends, so the page holds up to limit rows.
            sBulder.Append(" from #tmpPagingDataTable" + tempTableName + " where rownum between @start and @end ");

            // Result set 2 exists only when dicSum holds keys. It has one SUM per key, aliased to
            // the key itself, so each key must be a column of sqlStr's result. The trailing comma
            // is removed after the loop.
            if (dicSum != null && dicSum.Count > 0)
            {
                sBulder.Append(" select ");
                foreach (string dicKey in dicSum.Keys)
                {
                    sBulder.Append(" sum(" + dicKey + ") as " + dicKey + ",");
                }
                sBulder.Remove(sBulder.Length - 1, 1);
                sBulder.Append(" from #tmpPagingDataTable" + tempTableName);
            }

            // Dropping the table at the end keeps it from living as long as the session.
            sBulder.Append(" if object_id(N'tempdb.dbo.#tmpPagingDataTable" + tempTableName + "',N'U') is not null ");
            sBulder.Append("  drop table #tmpPagingDataTable" + tempTableName);

            using (SqlCommand cmd = new SqlCommand(sBulder.ToString(), _conn))
            {
                // BeginTransaction needs an open connection; since it is opened here, Fill leaves
                // it open until the finally block.
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                SqlTransaction trans = _conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                PrepareCommand(cmd, _conn, trans, sBulder.ToString(), cmdParms);
                // @start and @end are added after the caller's parameters, so cmdParms must not
                // use those names.
                cmd.Parameters.Add(new SqlParameter("@start", start + 1));
                cmd.Parameters.Add(new SqlParameter("@end", start + limit));
                DataSet myDataSet = new DataSet();
                SqlDataAdapter da = null;

                try
                {
                    da = new SqlDataAdapter(cmd);
                    da.Fill(myDataSet);
                    // Committed right after Fill, before the result tables are read.
                    trans.Commit();
                    if (myDataSet != null && myDataSet.Tables.Count > 1)
                    {
                        result = myDataSet.Tables[1];
                        DataTable dtmp = myDataSet.Tables[0];
                        // The count query returns a single row, so Rows[0] exists.
                        if (!string.IsNullOrEmpty(dtmp.Rows[0][0].ToString()))
                            total = Convert.ToInt32(dtmp.Rows[0][0].ToString());
                        if (dicSum != null && dicSum.Count > 0)
                        {
                            // Tables[2] exists only when dicSum had keys, as checked above; a NULL
                            // sum is written as 0.
                            DataRow row = myDataSet.Tables[2].Rows[0];
                            foreach (DataColumn tmpDc in myDataSet.Tables[2].Columns)
                            {
                                if (row[tmpDc.ColumnName] == null || row[tmpDc.ColumnName] == DBNull.Value)
                                {
                                    dicSum[tmpDc.ColumnName] = 0;
                                }
                                else
                                {
                                    dicSum[tmpDc.ColumnName] = Convert.ToDecimal(row[tmpDc.ColumnName]);
                                }

                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Undoes the batch's work, then logs and rethrows.
                    trans.Rollback();
                    LogWriter.WriteErrLog(ex);
                    throw ex;
                }
                finally
                {
                    // The transaction is disposed and _conn closed on every path, so the next
                    // method that uses _conn reopens it.
                    trans.Dispose();
                    if (_conn != null) _conn.Close();
                }

            }
            return result;
        }

        /// <summary>
        /// 执行非库存合伙人清单查询.在语句后面加上序号
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <param name="cmdParms"></param>
        /// <param name="OrderStr"></param>
        /// <param name="IndexPage"></param>
        /// <param name="PageSize"></param>
        /// <param name="dicSum"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public static DataTable ExcutePagingTable(string sqlStr, SqlParameter[] cmdParms, string OrderStr,
            int IndexPage, int PageSize, Dictionary<string, decimal> dicSum, out int total)
        {
            // Pages with ROW_NUMBER and a 1-based IndexPage. ROW_NUMBER() minus 1 numbers rows
            // from 0, so the filter keeps (IndexPage-1)*PageSize through IndexPage*PageSize-1;
            // IndexPage 3 and PageSize 20 keep numbers 40 to 59, the 41st to 60th rows. OrderStr
            // is placed after "a.", so it must start with a column name from sqlStr's result. The
            // page also carries the extra ROW_NUMBER column.
            string TotalStr = "_TOTAL";
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT * FROM (");
            sbSql.AppendFormat(" SELECT ROW_NUMBER() OVER (ORDER BY a.{0} )-1 AS [ROW_NUMBER],* FROM ({1}) AS a ", OrderStr, sqlStr);
            sbSql.Append(") AS t");
            sbSql.AppendFormat(" WHERE t.[ROW_NUMBER]  between {0} and {1}", (IndexPage - 1) * PageSize, IndexPage * PageSize - 1);
            // The second SELECT returns one row holding the total under _TOTAL plus one sum column
            // per dicSum key, all over the whole of sqlStr.
            sbSql.AppendFormat("SELECT COUNT(1) as {0}", TotalStr);
            if (dicSum != null)
            {
                foreach (string sKey in dicSum.Keys)
                {
                    // Each key is summed over the whole of sqlStr, with the key as its alias.
                    sbSql.AppendFormat(",SUM({0}) as {1}", sKey, sKey);
                }
            }
            sbSql.AppendFormat(" FROM ({0}) as t ", sqlStr);

            // GetDataSet names the tables TemTable and TemTable1 and leaves _conn open afterward.
            DataSet tmpDs = GetDataSet("TemTable", sbSql.ToString(), cmdParms);
            DataTable result = tmpDs.Tables[0];
            // _TOTAL always holds a COUNT, so the conversion has a value to read.
            total = Convert.ToInt32(tmpDs.Tables[1].Rows[0][TotalStr]);
            if (dicSum != null)
            {
                DataRow row = tmpDs.Tables[1].Rows[0];
                // Every column of the second table is copied, _TOTAL included, so dicSum also
                // receives a "_TOTAL" entry holding the count, even when it had no keys.
                foreach (DataColumn tmpDc in tmpDs.Tables[1].Columns)
                {
                    if (row[tmpDc.ColumnName] == null || row[tmpDc.ColumnName] == DBNull.Value)
                    {
                        dicSum[tmpDc.ColumnName] = 0;
                    }
                    else
                    {
                        dicSum[tmpDc.ColumnName] = Convert.ToDecimal(row[tmpDc.ColumnName]);
                    }

                }

            }
            return result;
        }

        /// <summary>
        /// Closes _conn and swallows any error. The connection object is kept, so methods that call
        /// Open can use it again.
        /// </summary>
        public static void Dispose()
        {
            try
            {
                CloseSqlConn();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取DataTable
        /// </summary>
        /// <param name="SQLString"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public static DataTable GetData(string SQLString, SqlParameter[] cmdParms, bool isStore)
        {
            // Every parameter is added, including ones with a null Value, and the timeout stays at
            // the default 30 seconds. With isStore true, SQLString is a procedure name. Only the
            // first result set is loaded into the table.
            try
            {
                DataTable oTable = new DataTable();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = _conn;
                cmd.CommandText = SQLString;
                if (isStore)
                    cmd.CommandType = CommandType.StoredProcedure;
                else
                    cmd.CommandType = CommandType.Text;
                if (cmdParms != null)
                {
                    foreach (SqlParameter parameter in cmdParms)
                    {
                        cmd.Parameters.Add(parameter);
                    }
                }
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = cmd;
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                adapter.Fill(oTable);
                return oTable;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The connection is closed in the finally block, after Fill.
                if (_conn.State != System.Data.ConnectionState.Closed) _conn.Close();
            }
        }

        public static DataTable GetData(string SQLString, SqlParameter[] cmdParms, bool isStore, ref object retValue)
        {
            retValue = null;
            bool isRetValue = false;
            string retValueName = string.Empty;
            try
            {
                DataTable oTable = new DataTable();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = _conn;
                cmd.CommandText = SQLString;
                if (isStore)
                    cmd.CommandType = CommandType.StoredProcedure;
                else
                    cmd.CommandType = CommandType.Text;
                if (cmdParms != null)
                {
                    foreach (SqlParameter parameter in cmdParms)
                    {
                        if (parameter.Direction != ParameterDirection.Input)
                        {
                            isRetValue = true;
                            retValueName = parameter.ParameterName;
                        }
                        cmd.Parameters.Add(parameter);
                    }
                }
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = cmd;
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                adapter.Fill(oTable);
                // Output and return values are readable here because Fill has read the results and
                // closed its reader.
                if (isRetValue) retValue = cmd.Parameters[retValueName].Value;
                return oTable;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (_conn.State != System.Data.ConnectionState.Closed) _conn.Close();
            }
        }

        #region 动态语句处理 

        /// <summary>
        /// 执行事务中sql语句
        /// </summary>
        /// <param name="lstSqlServerParam">多条SQL语句</param>        
        public static int ExecuteSql(List<SqlServerParam> lstSqlServerParam, ref object retValue)
        {
            // Runs every entry in list order in one transaction on _conn at the default isolation
            // level, and returns 1 without touching the database for a null or empty list. Each
            // entry is either SQL text or a procedure name. A negative affected-row count, as
            // reported for statements with no count such as a procedure under SET NOCOUNT ON,
            // throws and rolls back the whole list; a count of 0 passes.
            if (lstSqlServerParam == null || lstSqlServerParam.Count <= 0) return 1;

            bool isRetValue = false;
            string retValueName = string.Empty;
            SqlTransaction tx = null;
            int ret = 0;
            try
            {
                if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                tx = _conn.BeginTransaction();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = _conn;
                    cmd.Transaction = tx;

                    foreach (SqlServerParam tmpParam in lstSqlServerParam)
                    {
                        // Reset for each entry, so retValue ends up holding the output of the last
                        // entry that had a non-Input parameter; when no entry has one, the
                        // caller's value is left as it was.
                        isRetValue = false;
                        ret = -1;
                        cmd.CommandText = tmpParam.CommandText;
                        if (tmpParam.IsStore)
                            cmd.CommandType = CommandType.StoredProcedure;
                        else
                            cmd.CommandType = CommandType.Text;
                        {
                            if (tmpParam.SqlParam != null)
                            {
                                foreach (SqlParameter parameter in tmpParam.SqlParam)
                                {
                                    if (parameter.Direction != ParameterDirection.Input)
                                    {
                                        isRetValue = true;
                                        retValueName = parameter.ParameterName;
                                    }
                                    cmd.Parameters.Add(parameter);
                                }
                            }
                        }
                        ret = cmd.ExecuteNonQuery();
                        if (ret < 0)
                        {
                            throw new Exception("影响行数为0，执行失败!");
                        }
                        if (isRetValue == true)
                        {
                            retValue = cmd.Parameters[retValueName].Value;
                        }
                        // Detaches the parameters so the next entry starts with an empty
                        // collection and the caller can reuse the objects.
                        cmd.Parameters.Clear();
                    }
                }

                tx.Commit();

                // The return value is always 1 on success. Row counts are not returned.
                return 1;
            }
            catch (InvalidOperationException ivEx)
            {
                // Rolls back every entry that already ran before rethrowing.
                if ((_conn != null) && (tx != null))
                    tx.Rollback();
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                if ((_conn != null) && (tx != null))
                    tx.Rollback();
                throw SqlEx;
            }
            catch (Exception ex)
            {
                if ((_conn != null) && (tx != null))
                    tx.Rollback();
                throw ex;
            }
            finally
            {
                // _conn is closed after commit or rollback, so the next method that uses _conn
                // reopens it.
                if (_conn.State != System.Data.ConnectionState.Closed) _conn.Close();
            }
        }
        /// <summary>
        /// 执行事务中sql语句
        /// </summary>
        /// <param name="sqlParam">SQL语句</param>        
        public static int ExecuteSql(SqlServerParam sqlParam, SqlTransaction trans, ref object retValue)
        {
            // Runs one entry on the caller's transaction and its connection without opening it. A
            // null sqlParam returns 1 without running anything and leaves retValue as it was.
            // Unlike the other two forms, no affected-row check is made, so this returns 1
            // whenever ExecuteNonQuery does not throw.
            if (sqlParam == null) return 1;
            bool isRetValue = false;
            string retValueName = string.Empty;
            try
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = trans.Connection;
                    cmd.Transaction = trans;

                    cmd.CommandText = sqlParam.CommandText;
                    if (sqlParam.IsStore)
                        cmd.CommandType = CommandType.StoredProcedure;
                    else
                        cmd.CommandType = CommandType.Text;

                    if (sqlParam.SqlParam != null)
                    {
                        foreach (SqlParameter parameter in sqlParam.SqlParam)
                        {
                            if (parameter.Direction != ParameterDirection.Input)
                            {
                                isRetValue = true;
                                // When several parameters are not Input, the last one's name is
                                // the one read back.
                                retValueName = parameter.ParameterName;
                            }
                            cmd.Parameters.Add(parameter);
                        }
                    }

                    cmd.ExecuteNonQuery();
                    if (isRetValue == true)
                    {
                        retValue = cmd.Parameters[retValueName].Value;
                    }

                    cmd.Parameters.Clear();
                }
                return 1;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 执行sql语句
        /// </summary>
        /// <param name="sqlParam">SQL语句</param>        
        public static int ExecuteSql(SqlServerParam sqlParam, ref object retValue)
        {
            // Runs one entry on _conn with no transaction and leaves _conn open. A null sqlParam
            // returns 1 without running anything. A negative affected-row count throws, while 0
            // passes; retValue receives the last non-Input parameter's value and is otherwise left
            // unchanged.
            if (sqlParam == null) return 1;
            bool isRetValue = false;
            string retValueName = string.Empty;
            int ret = -1;
            try
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = _conn;
                    cmd.CommandText = sqlParam.CommandText;
                    if (sqlParam.IsStore)
                        cmd.CommandType = CommandType.StoredProcedure;
                    else
                        cmd.CommandType = CommandType.Text;

                    if (sqlParam.SqlParam != null)
                    {
                        foreach (SqlParameter parameter in sqlParam.SqlParam)
                        {
                            if (parameter.Direction != ParameterDirection.Input)
                            {
                                isRetValue = true;
                                retValueName = parameter.ParameterName;
                            }
                            cmd.Parameters.Add(parameter);
                        }
                    }
                    // Opened only after the parameters are attached; a failure here or in
                    // execution is rethrown with nothing to roll back.
                    if (_conn.State != System.Data.ConnectionState.Open) _conn.Open();
                    ret = cmd.ExecuteNonQuery();
                    if (ret < 0)
                    {
                        throw new Exception("影响行数为0，执行失败!");
                    }
                    if (isRetValue == true)
                    {
                        retValue = cmd.Parameters[retValueName].Value;
                    }

                    cmd.Parameters.Clear();
                }
                return 1;
            }
            catch (InvalidOperationException ivEx)
            {
                throw ivEx;
            }
            catch (SqlException SqlEx)
            {
                throw SqlEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
