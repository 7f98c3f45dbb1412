/*
 * Holds one shared SqlConnection in _conn and runs SQL Server statements, stored procedures, local
 * transactions, paged queries and bulk copies over it. A caller first sets up the connection with
 * SetSqlConn, or sets ConnectString and then calls the parameterless SetSqlConn. Nearly every
 * query method then opens _conn on demand when it is not open, so a connection closed by an
 * earlier call is reopened on the next use. Some paths close _conn when they finish: the
 * temp-table paging query, the SqlServerParam overloads that run without a caller transaction, and
 * readers opened with CloseConnection. BulkWriteData and EvdaVikKeyFlag use their own short-lived
 * connections instead of _conn. The overloads taking an IDbTransaction run on that transaction's
 * connection, so a transaction from BeginSQLTrans can be passed through several of them before the
 * caller commits.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Net;

namespace DataTrans.Com
{
    /// <summary>
    /// 数据访问抽象基础类
    /// </summary>
    public class DBHelper_short
    {
        //数据库连接字符串(内网)
        private string _connectString = "";

        /// <summary>
        /// Shared connection used by almost every method; it stays null until SetSqlConn creates
        /// it, and methods that read _conn.State without a null check throw NullReferenceException
        /// before that point (DbConnect turns this into false). CloseSqlConn only closes it, never
        /// disposes it, so later calls can open the same object again.
        /// </summary>
        private SqlConnection _conn;

        /// <summary>
        /// 获取连接字符串
        /// </summary>
        public string ConnectString
        {
            // Setting this only stores the string. SetSqlConn() keeps an already open _conn, so a
            // new value takes effect there only after _conn is closed. BulkWriteData always builds
            // its own connection from this value, so it must hold a usable string before any bulk
            // write.
            set { _connectString = value; }
            get { return _connectString; }
        }

        /// <summary>
        /// 根据连接打开SqlConnection连接
        /// </summary>
        /// <returns>true:连接成功 false:连接失败</returns>
        public bool SetSqlConn(string ServerName, string ServerPort, string DbName, string DbUser, string DbPass, string AppId)
        {
            try
            {
                // Building the string first means a bad argument, such as a null ServerName that
                // Trim rejects with NullReferenceException, fails before the current connection is
                // closed.
                string connectString = GetConnectString(ServerName, ServerPort, DbName, DbUser, DbPass, AppId);

                if (connectString == null)
                {
                    throw new Exception("未指定数据库连接参数！");
                }

                // The previous connection is closed, not disposed, before the field is
                // overwritten, and the old SqlConnection object is then dropped.
                CloseSqlConn();

                _conn = new SqlConnection(connectString);
                _conn.Open();

                // _connectString is updated only after Open succeeds. If Open throws, _conn
                // already points at the new, unopened connection while _connectString keeps its
                // previous value, so a later SetSqlConn() would reconnect with the old string.
                _connectString = connectString;

                // Open reports failure by throwing rather than by leaving the state closed, so on
                // this overload callers see failures as exceptions and not as a false return.
                return (_conn.State == ConnectionState.Open);
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 根据连接打开SqlConnection连接
        /// </summary>
        /// <returns>true:连接成功 false:连接失败</returns>
        public bool SetSqlConn()
        {
            try
            {
                string connectString = _connectString;
                if (connectString == null)
                {
                    throw new Exception("未指定数据库连接参数！");
                }
                // An already open connection is reused as it is, so repeated calls are cheap and
                // keep the same server session, including its temp tables.
                if (_conn != null && _conn.State == ConnectionState.Open)
                {
                    return true;
                }
                // Any existing connection that is not open is closed and replaced by a new one
                // built from the stored string.
                CloseSqlConn();
                _conn = new SqlConnection(connectString);
                _conn.Open();
                return (_conn.State == ConnectionState.Open);
            }
            catch (InvalidOperationException ioe) { LogWriter.WriteErrLog(ioe); }
            catch (Exception ex) { LogWriter.WriteErrLog(ex); }
            // Unlike the parameterized overload, failures here are written to the error log and
            // reported as false instead of being thrown.
            return false;
        }

        /// <summary>
        /// 关闭SqlConnection连接
        /// </summary>
        /// <returns>true:关闭成功 false:关闭失败</returns>
        public bool CloseSqlConn()
        {
            // No connection at all counts as already closed.
            if (_conn == null)
            {
                return true;
            }
            try
            {
                // Only Close is called, never Dispose, so _conn keeps its connection string and
                // any later method that checks State can open it again.
                if (_conn.State != ConnectionState.Closed)
                {
                    _conn.Close();
                }
            }
            catch (InvalidOperationException ie)
            {
                throw ie;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // The state is read after Close, so true means _conn is now actually Closed.
            return _conn.State == ConnectionState.Closed;

        }

        /// <summary>
        /// 获取指定数据库连接字符串
        /// </summary>
        /// <param name="ServerName">IP地址</param>
        /// <param name="ServerPort">端口号</param>
        /// <param name="DbName">数据库名</param>
        /// <param name="DbUser">用户名</param>
        /// <param name="DbPass">密码</param>
        /// <param name="AppId">应用标识</param>
        /// <returns></returns>
        public string GetConnectString(string ServerName, string ServerPort, string DbName, string DbUser, string DbPass, string AppId)
        {
            string connectionString = string.Empty;
            // An empty port or "1433" (SQL Server's default port) leaves the port out of Data
            // Source; any other value is appended after a comma. For example, ServerName " srv "
            // with ServerPort "1500" gives Data Source=srv,1500. ServerPort may be null here, but
            // the other arguments except AppId are trimmed and so must not be null.
            if (string.IsNullOrEmpty(ServerPort) || ServerPort.Trim().Equals("1433"))
            {
                // Workstation ID carries this machine's host name from Dns.GetHostName, and
                // Application Name carries AppId untrimmed; both identify the client to the
                // server. Connect Timeout of 30 seconds limits only opening the connection,
                // separate from the per-command timeouts set elsewhere.
                connectionString = "Data Source=" + ServerName.Trim() + ";Initial Catalog=" + DbName.Trim() +
                    ";User ID=" + DbUser.Trim() + ";Password=" + DbPass.Trim() + ";Connect Timeout=30;Workstation ID= " + Dns.GetHostName().Trim() +
                    ";Application Name=" + AppId;
            }
            else
            {
                connectionString = "Data Source=" + ServerName.Trim() + "," + ServerPort.Trim() + ";Initial Catalog=" + DbName.Trim() +
                    ";User ID=" + DbUser.Trim() +
                    ";Password=" + DbPass.Trim() + ";Connect Timeout=30;Workstation ID= " + Dns.GetHostName().Trim() +
                    ";Application Name=" + AppId;
            }
            return connectionString;
        }

        /// <summary>
        /// 测试指定数据库连接
        /// </summary>
        /// <param name="ServerName">IP地址</param>
        /// <param name="ServerPort">端口号</param>
        /// <param name="DbName">数据库名</param>
        /// <param name="DbUser">用户名</param>
        /// <param name="DbPass">密码</param>
        /// <param name="AppId">应用标识</param>
        /// <returns></returns>
        public bool TestConnect(string ServerName, string ServerPort, string DbName, string DbUser, string DbPass, string AppId)
        {
            try
            {
                // Uses a separate SqlConnection, so _conn and _connectString are left untouched by
                // the test.
                string connectionString = GetConnectString(ServerName, ServerPort, DbName, DbUser, DbPass, AppId);

                if (connectionString == null)
                {
                    throw new Exception("未指定数据库连接参数！");
                }

                SqlConnection testConn = new SqlConnection(connectionString);
                if (testConn.State == ConnectionState.Open)
                {
                    testConn.Dispose();
                }
                // Open throws on an unreachable server or a rejected login, and that exception
                // reaches the caller; a false return is not how failure is reported here.
                testConn.Open();
                bool ret = false;

                if (testConn.State == ConnectionState.Open)
                {
                    ret = true;
                }

                testConn.Close();
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 测试SqlConnection连接
        /// </summary>
        /// <returns>true:连接成功 false:连接失败</returns>
        public bool TestConnect()
        {
            // A missing connection counts as a failed test rather than as an error.
            if (_conn == null)
            {
                return false;
            }
            if (_conn.State != ConnectionState.Open)
            {
                // A connection that exists but is not open is opened in place, so a successful
                // test leaves _conn open; errors from Open propagate to the caller.
                _conn.Open();

                return (_conn.State == ConnectionState.Open);
            }
            return true;
        }

        /// <summary>
        /// 通过执行简单SQL测试连接
        /// </summary>
        /// <returns></returns>        
        public bool DbConnect()
        {
            try
            {
                // Makes a real round trip through GetSingle, which opens _conn if needed, so
                // success also shows that the server answers queries, not only that a connection
                // opens.
                string sqlText = "select 1"; //用作测试链接和数据库服务是否可用 
                GetSingle(sqlText);
                return true;
            }
            catch (Exception)
            {
                // Every failure, including a null _conn or an unreachable server, becomes false,
                // and the exception itself is discarded.
                return false;
            }
        }

        /// <summary>
        /// 测试重新连接数据库
        /// </summary>
        /// <returns>true:连接成功 false:连接失败</returns>
        public bool ReOpenConnect()
        {
            if (_conn == null)
            {
                return false;
            }

            // Only the Closed and Broken states trigger Open; a connection that is open,
            // connecting, executing or fetching is left alone and still reported as true.
            if (_conn.State == ConnectionState.Closed || _conn.State == ConnectionState.Broken)
            {
                _conn.Open();
            }

            // True means no exception was thrown, not that the state was checked afterwards;
            // errors from Open propagate to the caller.
            return true;
        }

        /// <summary>
        /// 根据连接字符串，返回加密锁购买标志
        /// </summary>
        /// <param name="ServerName">IP地址</param>
        /// <param name="ServerPort">端口号</param>
        /// <param name="DbName">数据库名</param>
        /// <param name="DbUser">用户名</param>
        /// <param name="DbPass">密码</param>
        /// <param name="AppId">应用标识</param>
        /// <returns></returns>
        public string EvdaVikKeyFlag(string ServerName, string ServerPort, string DbName, string DbUser, string DbPass, string AppId)
        {
            // ServerPort is trimmed before the try block, so a null port throws
            // NullReferenceException straight to the caller. Only a port equal to "1433" after
            // trimming is dropped from Data Source, and unlike GetConnectString the server name
            // and the other values are not trimmed.
            string ss = ServerPort.Trim().Equals("1433") ? ServerName : ServerName + "," + ServerPort;
            // This string differs from GetConnectString: it enables multiple active result sets,
            // turns off integrated security and persisted security info, sets no connect timeout
            // or workstation, and tags the application name with AppId plus "_app".
            string connectString = string.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3};Integrated Security=False;Persist Security Info=False;MultipleActiveResultSets=True;Application Name={4}",
                    ss, DbName, DbUser, DbPass, AppId + "_app");

            string sql = "select top 1 sys_var_value from t_sys_system where sys_var_id = 'SISSSKFLAG'";
            try
            {
                SqlParameter[] parms = null;
                object obj = null;
                // A private connection inside using is opened and closed here, so the shared _conn
                // is never involved.
                using (SqlConnection connection = new SqlConnection(connectString))
                {
                    SqlCommand cmd = connection.CreateCommand();

                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }

                    // PrepareCommand with no parameters and no transaction sets the text, the Text
                    // command type and the 1800-second timeout.
                    PrepareCommand(cmd, connection, null, sql, parms);
                    obj = cmd.ExecuteScalar();
                    cmd.Parameters.Clear();
                }
                // A missing row and a NULL value both become an empty string, so callers cannot
                // tell them apart from an empty stored value.
                if (object.Equals(obj, null) || object.Equals(obj, System.DBNull.Value))
                {
                    return string.Empty;
                }
                return obj.ToString();
            }
            catch (SqlException e)
            {
                // SQL errors reach the caller, while every other exception is swallowed by the
                // bare catch and the method then returns null. Callers therefore see three
                // outcomes: the stored value, an empty string or null.
                throw e;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// 判断指定表中字段是否存在
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="columnName">字段名</param>
        /// <returns></returns>
        public bool ColumnExists(string tableName, string columnName)
        {
            // The table is resolved with object_id, so the name may carry a schema prefix such as
            // dbo.t; an unknown table makes object_id NULL and the count 0.
            string strSql = "select count(1) from syscolumns where [id]=object_id(@tableName) and [name]=@columnName";
            // Null names become empty strings because GetSingle adds parameters as given, and a
            // parameter whose Value is null is not sent to the server. An empty name matches
            // nothing and yields false.
            object obj = GetSingle(strSql, new SqlParameter("@tableName", tableName ?? string.Empty), new SqlParameter("@columnName", columnName ?? string.Empty));

            if (obj == null) { return false; }

            // Any count above zero means the column exists; the null check covers GetSingle
            // mapping NULL to null.
            return Convert.ToInt32(obj) > 0;
        }

        /// <summary>
        /// 判断数据库数据库、表、视图、存储过程是否存在
        /// </summary>
        /// <param name="objName">表名,视图名，存储过程名</param>
        /// <param name="objType">对象类型 U 用户表,V视图，P存储过程,DB数据库</param>
        /// <returns></returns>
        public bool DbObjectExists(string objName, string objType)
        {
            string strSql = string.Empty;

            // The string "DB" switches to master..sysdatabases, where objName is a database name
            // and @objType is still passed but not referenced. Any other objType is compared with
            // sysobjects.type; for example, objType "V" with objName "dbo.v_x" counts views of
            // that name.
            if (objType == "DB")
            {
                strSql = "select count(1) from master..sysdatabases where name=@objName";
            }
            else
            {
                strSql = "select count(1) from sysobjects where [id]=object_id(@objName) and type =@objType";
            }

            object obj = GetSingle(strSql, new SqlParameter("@objName", objName ?? string.Empty), new SqlParameter("@objType", objType ?? string.Empty));

            if (obj == null) { return false; }

            return Convert.ToInt32(obj) > 0;
        }

        /// <summary>
        /// 得到下一个ID
        /// </summary>
        /// <param name="FieldName">取最大值字段名</param>
        /// <param name="TableName">表名</param>
        /// <returns>下一个ID值</returns>
        public int GetMaxID(string FieldName, string TableName)
        {
            // FieldName and TableName are joined into the statement text, so they must be column
            // and table names exactly as SQL expects them, bracketed if needed. If the column's
            // maximum is 41 the query yields 42. On an empty table max() is NULL, NULL + 1 is
            // NULL, GetSingle returns null and the method returns 1.
            string sql = "select max(" + FieldName + ") + 1 from " + TableName;
            object obj = GetSingle(sql);
            if (obj == null) { return 1; }
            // The scalar is parsed through its string form, so a column whose max()+1 is not a
            // whole number, such as 4.5, makes int.Parse throw FormatException.
            return int.Parse(obj.ToString());
        }

        /// <summary>
        /// 判断表名是否已经存在
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <returns></returns>
        public bool TabExists(string TableName)
        {
            // The name is wrapped in brackets inside SQL, so it is looked up as a single
            // identifier. A name with a space works as is, but a schema-qualified name like dbo.t
            // becomes [dbo.t] and is not split on the dot. OBJECTPROPERTY IsUserTable = 1 excludes
            // views and procedures of the same name.
            string sql = "select count(1) from sysobjects where id = object_id(N'[' + @TableName + N']') and OBJECTPROPERTY(id, N'IsUserTable') = 1";

            object obj = GetSingle(sql, new SqlParameter("@TableName", TableName ?? string.Empty));
            int cmdresult;
            // NULL, DBNull and a zero count are all treated as the table being absent.
            if (object.Equals(obj, null) || object.Equals(obj, System.DBNull.Value))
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
        /// 是否存在
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public bool Exists(string strSql)
        {
            // strSql must return an integer-like scalar such as a count. The first column of the
            // first row is parsed with int.Parse, so any non-zero value, including a negative one,
            // means true, and non-numeric text throws FormatException.
            object obj = GetSingle(strSql);
            int cmdresult;
            if (object.Equals(obj, null) || object.Equals(obj, System.DBNull.Value))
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
        /// 是否存在
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            // Same rule as the overload above; the parameters go to GetSingle unchanged, so a
            // parameter with a null Value is not sent and should carry DBNull.Value instead.
            object obj = GetSingle(strSql, cmdParms);
            int cmdresult;
            if (object.Equals(obj, null) || object.Equals(obj, System.DBNull.Value))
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
        /// 执行SQL，返回结果集中第一行、第一列的值。忽略其它行列
        /// </summary>
        public object GetSingle(string SQLString)
        {
            try
            {
                // Passing null as the params argument hands the overload below a null array, which
                // it checks before AddRange.
                return GetSingle(SQLString, null);
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs SQLString on _conn and returns the first column of the first row, with both an
        /// empty result and a SQL NULL turned into null. Parameters are added as given, with no
        /// null-Value filtering as in PrepareCommand, and stay attached to this command afterwards.
        /// Each call therefore needs SqlParameter instances that are not already in another
        /// command's collection.
        /// </summary>
        public object GetSingle(string SQLString, params SqlParameter[] parms)
        {
            object obj = null;
            try
            {
                // The command keeps SqlCommand's default timeout of 30 seconds rather than the
                // 1800 seconds used by most other methods.
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                if (parms != null)
                {
                    cmd.Parameters.AddRange(parms);
                }
                // This line needs _conn to exist; without a prior SetSqlConn it throws
                // NullReferenceException.
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                obj = cmd.ExecuteScalar();
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            if (object.Equals(obj, null) || object.Equals(obj, System.DBNull.Value))
            {
                return null;
            }
            else
            {
                return obj;
            }
        }

        /// <summary>
        /// 返回一个DataSet
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="SQLString"></param>
        /// <returns>返回结果集DataSet</returns>
        public DataSet GetDataSet(string SQLString, string tableName)
        {
            try
            {
                // The argument order flips here: this overload takes the SQL first, while the
                // overload it calls takes the table name first. The call passes a null parameter
                // array.
                return GetDataSet(tableName, SQLString, (SqlParameter[])null);
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 返回一个DataSet
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="RowNums">每次返回记录集记录数</param>
        /// <param name="tableNums">一共返回表个数</param>
        /// <returns></returns>
        public DataSet GetDataSet(string SQLString, string tableName, int RowNums, int tableNums)
        {
            try
            {
                // Same swap of SQL and table name as above, forwarding to the multi-table overload
                // with no parameters.
                return GetDataSet(tableName, SQLString, RowNums, tableNums, (SqlParameter[])null);
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 返回一个DataSet
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string tableName, string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlCommand selectCommand = new SqlCommand();
                // PrepareCommand sets the same 1800 seconds again, so the query may run for up to
                // 30 minutes.
                selectCommand.CommandTimeout = 1800;
                PrepareCommand(selectCommand, _conn, null, SQLString, cmdParms);
                SqlDataAdapter sda = new SqlDataAdapter(selectCommand);
                // Opening _conn before Fill keeps it open afterwards; when the adapter opens a
                // closed connection itself, Fill closes it again on return.
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }

                // Fill names the first result table tableName. Further result sets from a
                // multi-statement batch are added as tableName1, tableName2 and so on, which
                // ExcutePagingTable reads as Tables[0] and Tables[1].
                sda.Fill(ds, tableName);
                return ds;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 返回一个DataSet
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="RowNums">每次返回记录集记录数</param>
        /// <param name="tableNums">一共返回表个数</param>
        /// <returns></returns>
        public DataSet GetDataSet(string tableName, string SQLString, int RowNums, int tableNums, params SqlParameter[] cmdParms)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = 1800;
                PrepareCommand(cmd, _conn, null, SQLString, cmdParms);

                SqlDataAdapter sda = new SqlDataAdapter(cmd);

                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }

                // Each pass re-executes the whole query and keeps RowNums rows starting at i *
                // RowNums, in a table named tableName plus the index. With RowNums 100 and
                // tableNums 3 the result holds tableName0 with rows 0–99, tableName1 with rows
                // 100–199 and tableName2 with rows 200–299. A tableNums of 0 or less returns an
                // empty DataSet.
                for (int i = 0; i < tableNums; i++)
                {
                    sda.Fill(ds, i * RowNums, RowNums, tableName + i);
                }

                return ds;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 返回一个DataTable
        /// </summary>
        /// <param name="SQLString"></param>
        /// <returns></returns>
        public DataTable GetData(string SQLString)
        {
            try
            {
                // Page index 0 with page size -1 selects the branch in the paged overload that
                // loads every row.
                return GetData(0, -1, SQLString, null);
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取表结构
        /// </summary>
        /// <param name="tbName"></param>
        /// <returns></returns>
        public DataTable GetColInfo(string tbName)
        {
            // Returns one row per column of every object named tbName, matched by object_name
            // only, so same-named objects in different schemas are combined. Rows are ordered by
            // column position colid and carry the type code from systypes.xtype and the stored
            // length.
            string SQLString = "select distinct object_name(a.id) as tbname,a.name as colname,b.xtype as typeid,a.length as length,a.colid as colid,a.colstat as colstat from syscolumns a ,systypes b where object_name(a.id) = @tbName and a.xusertype = b.xusertype order by object_name(a.id) asc,a.colid asc";
            // Null becomes an empty string so the parameter survives PrepareCommand, which drops
            // parameters whose Value is null.
            return GetData(SQLString, new SqlParameter("@tbName", tbName ?? string.Empty));
        }

        /// <summary>
        /// 返回一个DataTable
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="cmdParms">命令参数</param>
        /// <returns></returns>
        public DataTable GetData(string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                return GetData(0, -1, SQLString, cmdParms);
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 返回一个DataTable
        /// </summary>
        /// <param name="PageIndex">第几页</param>
        /// <param name="PageNum">每页记录数</param>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="cmdParms">命令参数</param>
        /// <returns></returns>
        public DataTable GetData(int PageIndex, int PageNum, string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                DataTable dt = new DataTable();
                // The connection and text given here are set again by PrepareCommand, which also
                // drops any parameter with a null Value.
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                cmd.CommandTimeout = 1800;
                PrepareCommand(cmd, _conn, null, SQLString, cmdParms);

                SqlDataAdapter sda = new SqlDataAdapter(cmd);

                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }

                // PageIndex is 1-based: PageIndex 3 with PageNum 20 skips (3 - 1) * 20 = 40 rows
                // and keeps the next 20. With PageNum 0 or less the whole result is loaded and
                // PageIndex is ignored. Paging happens in the adapter, so the skipped rows are
                // still read from the server and discarded.
                if (PageNum > 0)
                    sda.Fill((PageIndex - 1) * PageNum, PageNum, dt);
                else
                    sda.Fill(dt);

                // The command and adapter are disposed, but _conn stays open for later calls
                // because it was opened before Fill.
                sda.Dispose();
                cmd.Dispose();
                return dt;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行查询语句，返回SqlDataReader
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetReader(string SQLString)
        {
            try
            {
                return GetReader(SQLString, null);
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行查询语句，返回SqlDataReader
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <param name="cmdParms">命令参数</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetReader(string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = 1800;
                PrepareCommand(cmd, _conn, null, SQLString, cmdParms);

                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }

                // The reader holds _conn until the caller closes it. While it is open, other
                // commands on _conn fail unless the connection string enables multiple active
                // result sets, which GetConnectString does not. SingleResult returns only the
                // first result set of the batch.
                SqlDataReader myReader = cmd.ExecuteReader(CommandBehavior.SingleResult);
                // Clearing detaches the caller's SqlParameter objects so they can join another
                // command; output parameter values are not read here.
                cmd.Parameters.Clear();
                return myReader;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行查询语句，返回SqlDataReader
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetBlobReader(string SQLString)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = SQLString;

                cmd.Connection = _conn;

                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = 1800;
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // SequentialAccess streams each row, so columns must be read in ascending order
                // and large values are fetched in pieces with GetBytes or GetChars instead of
                // being buffered whole. The reader is returned without CloseConnection, so _conn
                // stays open and busy until the caller closes the reader.
                SqlDataReader myReader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
                return myReader;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 根据SQL语句获取数据库某字段值
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="content">参数内容</param>
        /// <returns>查询结果（object）</returns>
        public object GetDataSqlGet(string SQLString, string content)
        {
            try
            {
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                cmd.CommandTimeout = 1800;
                // SQLString must refer to @content, and only this one parameter is bound, so any
                // other @name in the statement has no value. The value goes as NText, keeping long
                // text with quotes out of the statement text.
                SqlParameter myParameter = new SqlParameter("@content", SqlDbType.NText);
                myParameter.Value = content;
                cmd.Parameters.Add(myParameter);
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                object obj = cmd.ExecuteScalar();
                // An empty result and a SQL NULL both come back as null.
                if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                {
                    return null;
                }
                else
                {
                    return obj;
                }
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>影响的记录数</returns>
        public int ExecuteSql(string SQLString)
        {
            try
            {
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // The timeout can be set after Open because it only applies when the command
                // executes. The result is ExecuteNonQuery's count, which is -1 for statements
                // other than insert, update and delete, such as DDL, or for a batch under SET
                // NOCOUNT ON.
                cmd.CommandTimeout = 1800;
                int rows = cmd.ExecuteNonQuery();
                return rows;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="cmdParms">命令参数</param>
        /// <returns>影响的记录数</returns>
        public int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = 1800;
                PrepareCommand(cmd, _conn, null, SQLString, cmdParms);

                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }

                // This later assignment wins: the statement runs with a 300-second timeout, not
                // the 1800 set above and by PrepareCommand.
                cmd.CommandTimeout = 300;
                int rows = cmd.ExecuteNonQuery();
                // Parameters are detached after execution so callers can reuse the same
                // SqlParameter objects in a later command.
                cmd.Parameters.Clear();
                return rows;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="content">参数内容,比如一个字段是格式复杂的文章，有特殊符号，可以通过这个方式添加</param>
        /// <returns>影响的记录数</returns>
        public int ExecuteSql(string SQLString, string content)
        {
            try
            {
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                cmd.CommandTimeout = 1800;
                // The parameter is typed NText regardless of the target column, and the row count
                // is returned as ExecuteNonQuery reports it.
                SqlParameter myParameter = new SqlParameter("@content", SqlDbType.NText);
                myParameter.Value = content;
                cmd.Parameters.Add(myParameter);
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                int rows = cmd.ExecuteNonQuery();
                return rows;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 批量执行SQL语句
        /// </summary>
        /// <param name="SQLStringList"></param>
        /// <returns></returns>
        public int ExecuteSqlTran(List<string> SQLStringList)
        {
            SqlTransaction tx = null;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = 1800;
                cmd.Connection = _conn;
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // ReadUncommitted lets statements in this batch read rows that other sessions have
                // not yet committed. Writes made here are still committed or rolled back as one
                // unit.
                tx = _conn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);

                cmd.Transaction = tx;
                int affectedRows = 0;
                for (int n = 0; n < SQLStringList.Count; n++)
                {
                    string strsql = SQLStringList[n];
                    // Entries that are empty or a single character after trimming are skipped, so
                    // blank entries do no harm. A null entry throws NullReferenceException, which
                    // rolls back everything run so far.
                    if (strsql.Trim().Length > 1)
                    {
                        cmd.CommandText = strsql;
                        // The total is the sum of ExecuteNonQuery counts, so a statement that
                        // reports -1, such as DDL, lowers it by one.
                        affectedRows += cmd.ExecuteNonQuery();
                    }
                }
                // Commit runs only after every statement has run; any exception before this point
                // goes to the rollback below.
                tx.Commit();
                return affectedRows;
            }
            catch (InvalidOperationException ioe)
            {
                // tx is null when Open or BeginTransaction itself failed. tx.Connection becomes
                // null once the transaction has ended, including when the server already rolled it
                // back after a severe error. The check therefore calls Rollback only on a live
                // transaction, where it would otherwise throw instead of rethrowing the original
                // error.
                if (tx != null && tx.Connection != null)
                {
                    tx.Rollback();
                }
                throw ioe;
            }
            catch (SqlException sqle)
            {
                if (tx != null && tx.Connection != null)
                {
                    tx.Rollback();
                }
                throw sqle;
            }
            catch (Exception ex)
            {
                if (tx != null && tx.Connection != null)
                {
                    tx.Rollback();
                }
                throw ex;
            }
        }

        /// <summary>
        /// 批量执行SQL语句
        /// </summary>
        /// <param name="SQLStringList">sql命令字哈希表</param>
        public int ExecuteSqlTran(Hashtable SQLStringList)
        {
            int affectedRows = 0;
            SqlTransaction tx = null;
            try
            {
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                tx = _conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = 1800;
                // Each key is the command text and each value must be a SqlParameter[] or null. A
                // Hashtable enumerates in hash order, not insertion order, so the statements must
                // not depend on running in a set sequence, and the same text cannot appear twice.
                foreach (DictionaryEntry myDE in SQLStringList)
                {
                    string cmdText = myDE.Key.ToString();
                    SqlParameter[] cmdParms = (SqlParameter[])myDE.Value;
                    // One command is reused for every entry. PrepareCommand resets its text,
                    // enlists it in tx and adds the entry's parameters whose Value is not null.
                    PrepareCommand(cmd, _conn, tx, cmdText, cmdParms);
                    affectedRows += cmd.ExecuteNonQuery();
                    // Clearing is needed before the next entry: old parameters would otherwise be
                    // sent with the next text, and the caller's parameter objects could not join
                    // another command.
                    cmd.Parameters.Clear();
                }
                tx.Commit();
                return affectedRows;
            }
            catch (InvalidOperationException ioe)
            {
                if (tx != null && tx.Connection != null)
                {
                    tx.Rollback();
                }
                throw ioe;
            }
            catch (SqlException sqle)
            {
                if (tx != null && tx.Connection != null)
                {
                    tx.Rollback();
                }
                throw sqle;
            }
            catch (Exception ex)
            {
                if (tx != null && tx.Connection != null)
                {
                    tx.Rollback();
                }
                throw ex;
            }
        }

        /// <summary>
        /// 批量执行SQL语句
        /// </summary>
        /// <param name="SQLStringList">sql命令及参数列表</param>
        public int ExecuteSqlTran(List<SqlTranParm> SQLStringList)
        {
            int affectedRows = 0;
            SqlTransaction tx = null;
            try
            {

                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // No isolation level is given, so the connection's default applies, unlike the
                // ReadUncommitted overloads above. Entries run in list order.
                tx = _conn.BeginTransaction();
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = 1800;
                foreach (SqlTranParm tranParm in SQLStringList)
                {
                    string cmdText = tranParm.CommandText;
                    SqlParameter[] cmdParms = tranParm.Parameters;
                    PrepareCommand(cmd, _conn, tx, cmdText, cmdParms);
                    affectedRows += cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                }
                tx.Commit();
                return affectedRows;
            }
            catch (InvalidOperationException ioe)
            {
                if (tx != null && tx.Connection != null)
                {
                    tx.Rollback();
                }
                throw ioe;
            }
            catch (SqlException sqle)
            {
                if (tx != null && tx.Connection != null)
                {
                    tx.Rollback();
                }
                throw sqle;
            }
            catch (Exception ex)
            {
                if (tx != null && tx.Connection != null)
                {
                    tx.Rollback();
                }
                throw ex;
            }
        }

        /// <summary>
        /// 执行查询语句，返回SqlDataReader
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader ExecuteReader(string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = 1800;
                PrepareCommand(cmd, _conn, null, SQLString, cmdParms);
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // CloseConnection ties _conn to the reader: closing the reader also closes _conn,
                // and the next method that checks State reopens it.
                SqlDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return myReader;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 采用SqlTransaction事务
        /// </summary>
        /// <returns></returns>
        public SqlTransaction BeginSQLTrans()
        {
            try
            {
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // The caller owns the returned transaction and must commit or roll it back. While
                // it is pending, commands on _conn must be enlisted in it, so methods here that
                // build commands without a transaction, such as GetSingle, GetData or
                // ExecuteSql(string), fail on that connection. Use the overloads that take an
                // IDbTransaction instead.
                return _conn.BeginTransaction();
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 采用SqlTransaction事务， 指定隔离方法
        /// </summary>
        /// <param name="isoLevel"></param>
        /// <returns></returns>
        public SqlTransaction BeginSQLTrans(IsolationLevel isoLevel)
        {
            try
            {
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                return _conn.BeginTransaction(isoLevel);
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 在指定事务中执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString"></param>
        /// <param name="iTrans"></param>
        /// <returns></returns>
        public int ExecuteSql(string SQLString, IDbTransaction iTrans)
        {
            // The command runs on the transaction's own connection, which is open while the
            // transaction exists, so no Open is attempted. iTrans must be a SqlTransaction, or the
            // casts throw InvalidCastException.
            using (SqlCommand cmd = new SqlCommand(SQLString, (SqlConnection)iTrans.Connection, (SqlTransaction)iTrans))
            {
                try
                {
                    cmd.CommandTimeout = 1800;
                    int rows = cmd.ExecuteNonQuery();
                    return rows;
                }
                catch (InvalidOperationException ioe)
                {
                    throw ioe;
                }
                catch (SqlException sqle)
                {
                    throw sqle;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 采用SqlTransaction事务
        /// </summary>
        /// <param name="SQLString"></param>
        /// <param name="cmdParms"></param>
        /// <param name="iTrans"></param>
        /// <returns></returns>
        public int ExecuteSql(string SQLString, SqlParameter[] cmdParms,IDbTransaction iTrans)
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    cmd.CommandTimeout = 1800;
                    // PrepareCommand enlists the command in the transaction and drops parameters
                    // whose Value is null.
                    PrepareCommand(cmd, (SqlConnection)iTrans.Connection, (SqlTransaction)iTrans, SQLString, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    // Parameters are detached so the caller's objects can be reused in the next
                    // statement of the same transaction.
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch (InvalidOperationException ioe)
                {
                    throw ioe;
                }
                catch (SqlException sqle)
                {
                    throw sqle;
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
        /// <param name="SQLString">sql语句</param>
        /// <param name="cmdParms">参数列表</param>
        /// <param name="iTrans">事务</param>
        /// <returns>影响的记录数</returns>
        public int ExecuteSqlEx(string SQLString, List<SqlParameter> cmdParms,IDbTransaction iTrans)
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    cmd.Connection = (SqlConnection)iTrans.Connection;
                    cmd.CommandText = SQLString;
                    cmd.Transaction = iTrans as SqlTransaction;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 1800;
                    // Same filtering as PrepareCommand: a parameter meant to send SQL NULL must
                    // carry DBNull.Value, or it is left off the command.
                    if (cmdParms != null)
                    {
                        foreach (SqlParameter parameter in cmdParms)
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
                catch (InvalidOperationException ioe)
                {
                    throw ioe;
                }
                catch (SqlException sqle)
                {
                    throw sqle;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Like the three-argument ExecuteSqlEx, but with isStore true SQLString is a stored
        /// procedure name and the filtered parameters become its arguments. Enlistment, filtering
        /// of null-valued parameters and clearing otherwise match that overload.
        /// </summary>
        public int ExecuteSqlEx(string SQLString, List<SqlParameter> cmdParms, IDbTransaction iTrans,bool isStore)
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    cmd.Connection = (SqlConnection)iTrans.Connection;
                    cmd.CommandText = SQLString;
                    cmd.Transaction = iTrans as SqlTransaction;
                    if (isStore)
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                    }
                    else
                    {
                        cmd.CommandType = CommandType.Text;
                    }
                    cmd.CommandTimeout = 1800;                   
                    if (cmdParms != null)
                    {
                        foreach (SqlParameter parameter in cmdParms)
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
                catch (InvalidOperationException ioe)
                {
                    throw ioe;
                }
                catch (SqlException sqle)
                {
                    throw sqle;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 采用stored procedure,返回受影响的行数
        /// </summary>
        /// <param name="storedProcName"></param>
        /// <param name="parameters"></param>
        /// <param name="objTrans"></param>
        /// <returns>返回受影响的行数</returns>
        public int RunProcedure(string storedProcName, IDataParameter[] parameters, IDbTransaction objTrans)
        {
            try
            {
                // BuildQueryCommand replaces null input values with DBNull.Value on the caller's
                // parameter objects, so unlike PrepareCommand no parameter is dropped.
                SqlCommand cmd = BuildQueryCommand(objTrans.Connection as SqlConnection, storedProcName, parameters);
                cmd.Transaction = objTrans as SqlTransaction;

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = 1800;
                // For a procedure, ExecuteNonQuery reports the rows affected by its insert, update
                // and delete statements, or -1 when it runs with SET NOCOUNT ON. The parameters
                // stay attached to this command.
                return cmd.ExecuteNonQuery();
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行存储过程
        /// </summary>
        /// <param name="storedProcName">存储过程名</param>
        /// <param name="parameters">存储过程参数</param>
        /// <param name="rowsAffected">影响行数</param>
        ///  <returns></returns>
        public int RunProcedure(string storedProcName, IDataParameter[] parameters, out int rowsAffected)
        {
            try
            {
                // BuildIntCommand appends a ReturnValue parameter that receives the procedure's
                // RETURN value.
                SqlCommand cmd = BuildIntCommand(_conn, storedProcName, parameters);
                cmd.CommandTimeout = 1800;
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // For a procedure that updates 3 rows and ends with RETURN 5, rowsAffected is 3
                // and the method returns 5. A procedure without an explicit RETURN yields 0.
                rowsAffected = cmd.ExecuteNonQuery();
                return (int)cmd.Parameters["ReturnValue"].Value;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 构建SqlCommand对象(用来返回一个结果集，而不是一个整数值)
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="storedProcName">存储过程名</param>
        /// <param name="parameters">存储过程参数</param>
        /// <returns>SqlCommand</returns>
        private SqlCommand BuildQueryCommand(SqlConnection connection, string storedProcName, IDataParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(storedProcName, connection);
            command.CommandType = CommandType.StoredProcedure;
            command.CommandTimeout = 1800;
            if (parameters != null)
            {
                // Each element is cast to SqlParameter during the loop, so any other
                // IDataParameter implementation throws InvalidCastException; null elements are
                // skipped.
                foreach (SqlParameter parameter in parameters)
                {
                    if (parameter != null)
                    {
                        // 检查未分配值的输入参数,将其分配以DBNull.Value.
                        if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) &&
                            (parameter.Value == null))
                        {
                            // This changes the caller's parameter object, which keeps DBNull.Value
                            // after the call.
                            parameter.Value = DBNull.Value;
                        }
                        command.Parameters.Add(parameter);
                    }
                }
            }

            return command;
        }

        /// <summary>
        /// 构建 SqlCommand 对象(用来返回一个整数值)	
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="storedProcName">存储过程名</param>
        /// <param name="parameters">存储过程参数</param>
        /// <returns>SqlCommand</returns>
        private SqlCommand BuildIntCommand(SqlConnection connection, string storedProcName, IDataParameter[] parameters)
        {
            SqlCommand command = BuildQueryCommand(connection, storedProcName, parameters);
            command.CommandTimeout = 1800;
            // The parameter is named ReturnValue without an @ prefix, and RunProcedure reads it
            // back by that exact name after execution.
            command.Parameters.Add(new SqlParameter("ReturnValue", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, string.Empty, DataRowVersion.Default, null));
            return command;
        }

        /// <summary>
        /// 为执行命令准备参数
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="conn"></param>
        /// <param name="trans"></param>
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>
        private void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            //数据库链接
            cmd.Connection = conn;
            //命令文本
            cmd.CommandText = cmdText;
            //事务
            if (trans != null)
                cmd.Transaction = trans;
            //命令类型
            cmd.CommandType = CommandType.Text;
            // This 1800-second timeout overrides any value set on the command earlier, so a caller
            // wanting another timeout must set it after this call, as ExecuteSql(string, params
            // SqlParameter[]) does. The transaction is assigned only when non-null, so a reused
            // command keeps one set by an earlier call.
            cmd.CommandTimeout = 1800;
            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                {
                    // Only parameters whose Value is a C# null are skipped; DBNull.Value still
                    // passes. A skipped parameter is simply not bound, so SQL that refers to it
                    // gets no value for it.
                    if (parameter.Value != null)
                    {
                        cmd.Parameters.Add(parameter);
                    }
                }
            }
        }

        /// <summary>
        /// 表格分页查询
        /// </summary>
        /// <param name="sqlStr">执行的sql语句</param>
        /// <param name="cmdParms">执行sql语句参数</param>
        /// <param name="orderStr">需要排序的字符串</param>
        /// <param name="start">开始查询的位置</param>
        /// <param name="limit">执行几条数据</param>
        /// <param name="dicSum">返回合计的表格</param>
        /// <param name="total">总记录数</param>
        /// <returns></returns>
        public DataTable GetPagingDataTable(string sqlStr, ArrayList arrUserFunctions, SqlParameter[] cmdParms, string orderStr, int start, int limit, Dictionary<string, decimal> dicSum, out int total)
        {
            // Both overloads forward to ExcutePagingDataTable, which pages through a temp table on
            // _conn and closes _conn when it is done.
            return ExcutePagingDataTable(sqlStr, arrUserFunctions, cmdParms, orderStr, start, limit, dicSum, out total);
        }

        /// <summary>
        /// 表格分页查询
        /// </summary>
        /// <param name="sqlStr">执行的sql语句</param>
        /// <param name="cmdParms">执行sql语句参数</param>
        /// <param name="orderStr">需要排序的字符串</param>
        /// <param name="start">开始查询的位置</param>
        /// <param name="limit">执行几条数据</param>
        /// <param name="dicSum">返回合计的表格</param>
        /// <param name="total">总记录数</param>
        /// <returns></returns>
        public DataTable GetPagingDataTable(string sqlStr, SqlParameter[] cmdParms, string orderStr, int start, int limit, Dictionary<string, decimal> dicSum, out int total)
        {
            return ExcutePagingDataTable(sqlStr, null, cmdParms, orderStr, start, limit, dicSum, out total);
        }

        /// <summary>
        /// Runs up to three queries in one batch without paging. It returns the row count of
        /// sqlStr, then all its rows with a constant rownum of 1 plus any extra select expressions,
        /// then, when dicSum has keys, one row of sum(key) per key. These land in Tables[0],
        /// Tables[1] and Tables[2], and dicSum values are overwritten with the sums.
        /// </summary>
        public DataTable GetAllDataTable(string sqlStr, ArrayList arrUserFunctions, SqlParameter[] cmdParms, string orderStr, Dictionary<string, decimal> dicSum, out int total)
        {
            DataTable dt = new DataTable();
            total = 0;
            // An empty query returns an empty table with total 0 without touching the database.
            if (string.IsNullOrEmpty(sqlStr)) return dt;
            StringBuilder sbResult = new StringBuilder();
            sbResult.Append("select count(*) from(");
            sbResult.Append(sqlStr);
            sbResult.Append(") a ");
            sbResult.Append("select * from (");
            sbResult.Append("select 1 rownum,t.* ");
            // Each element is appended as another select expression, for example "dbo.f(t.id) as
            // f", and may refer to columns of sqlStr through the alias t.
            if (arrUserFunctions != null && arrUserFunctions.Count > 0)
            {
                for (int i = 0; i < arrUserFunctions.Count; i++)
                {
                    sbResult.Append("," + arrUserFunctions[i]);
                }
            }
            sbResult.Append(" from(");
            sbResult.Append(sqlStr);
            sbResult.Append(") t) tb ");

            if (dicSum != null && dicSum.Count > 0)
            {
                sbResult.Append("select ");
                foreach (string key in dicSum.Keys)
                {
                    // Each dicSum key must be a column of sqlStr and becomes both the summed
                    // column and its alias. The Remove call below drops the comma after the last
                    // term, so keys a and b give "sum(a) as a, sum(b) as b".
                    sbResult.Append(" sum(" + key + ") as " + key + ",");
                }
                sbResult.Remove(sbResult.Length - 1, 1);
                sbResult.Append(" from (");
                sbResult.Append(sqlStr);
                sbResult.Append(") s ");
            }

            // PrepareCommand sets the same text again and adds the parameters whose Value is not
            // null. _conn is not opened here, so a closed connection is opened by the adapter for
            // Fill and closed again afterwards.
            SqlCommand cmd = new SqlCommand(sbResult.ToString(), _conn);
            PrepareCommand(cmd, _conn, null, sbResult.ToString(), cmdParms);

            try
            {
                DataSet ds = new DataSet();
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(ds);
                // With fewer than two result tables, dt stays empty and total stays 0.
                if (ds != null && ds.Tables.Count > 1)
                {
                    dt = ds.Tables[1];
                    DataTable dtTotal = ds.Tables[0];
                    if (!string.IsNullOrEmpty(dtTotal.Rows[0][0].ToString()))
                        total = Convert.ToInt32(dtTotal.Rows[0][0].ToString());
                    if (dicSum != null && dicSum.Count > 0)
                    {
                        DataRow drSum = ds.Tables[2].Rows[0];
                        foreach (DataColumn dc in ds.Tables[2].Columns)
                        {
                            // A NULL sum, as produced over zero rows, is stored as 0.
                            if (drSum[dc.ColumnName] == null || drSum[dc.ColumnName] == DBNull.Value)
                                dicSum[dc.ColumnName] = 0;
                            else
                                dicSum[dc.ColumnName] = Convert.ToDecimal(drSum[dc.ColumnName]);
                        }
                    }
                }
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Sorting happens in memory after the load. DefaultView.Sort takes ADO.NET sort syntax
            // such as "name ASC, qty DESC" over the loaded columns, and ToTable returns a sorted
            // copy.
            if (!string.IsNullOrEmpty(orderStr))
            {
                dt.DefaultView.Sort = orderStr;
                return dt.DefaultView.ToTable();
            }
            return dt;
        }

        /// <summary>
        /// 执行分页查询
        /// </summary>
        /// <param name="sqlStr">执行的sql语句</param>
        /// <param name="cmdParms">执行sql语句参数</param>
        /// <param name="orderStr">需要排序的字符串</param>
        /// <param name="start">开始查询的位置</param>
        /// <param name="limit">执行几条数据</param>
        /// <param name="dicSum">返回合计的表格</param>
        /// <param name="total">总记录数</param>
        /// <returns></returns>
        private DataTable ExcutePagingDataTable(string sqlStr, ArrayList arrUserFunctions, SqlParameter[] cmdParms,
            string orderStr, int start, int limit, Dictionary<string, decimal> dicSum, out int total)
        {
            DataTable dt = new DataTable();
            total = 0;
            if (string.IsNullOrEmpty(sqlStr)) return dt;

            StringBuilder sbResult = new StringBuilder();
            // A GUID without dashes makes the temp table name unique for each call, so repeated
            // calls on the same session do not collide.
            string tmpTableName = Guid.NewGuid().ToString().Replace("-", "");

            // The same drop-if-exists guard opens and closes the batch, so the temp table never
            // outlives the batch when it completes.
            sbResult.Append(" if object_id(N'tempdb.dbo.#tmpPagingDataTable" + tmpTableName + "',N'U') is not null ");
            sbResult.Append(" drop table #tmpPagingDataTable" + tmpTableName);

            // SELECT INTO with identity(int,1,1) numbers the rows 1, 2, 3 and onward as they go
            // into the temp table, and this rownum column drives the page filter below.
            sbResult.Append(" select identity(int ,1,1) as rownum,t.* into #tmpPagingDataTable" + tmpTableName);
            sbResult.Append(" from(");
            sbResult.Append(sqlStr);
            sbResult.Append(" ) t ");

            // orderStr sets the numbering order in SQL unless it contains residual_num; in that
            // case the rows are numbered in whatever order the server inserts them.
            if (!string.IsNullOrEmpty(orderStr) && !orderStr.Contains("residual_num"))
            {
                sbResult.Append(" order by " + orderStr);
            }
            // The batch returns up to three result sets in this order: the total row count, the
            // requested page and, optionally, the sums. The code below reads them as Tables[0],
            // Tables[1] and Tables[2].
            sbResult.Append(" select count(1) from #tmpPagingDataTable" + tmpTableName);

            sbResult.Append(" select * ");
            if (arrUserFunctions != null && arrUserFunctions.Count > 0)
            {
                for (int i = 0; i < arrUserFunctions.Count; i++)
                {
                    sbResult.Append("," + arrUserFunctions[i]);
                }
            }

            // @start and @end are bound below from the zero-based start offset. For example, start
            // 20 with limit 10 gives @start 21 and @end 30, the 21st to 30th numbered rows.
            sbResult.Append(" from #tmpPagingDataTable" + tmpTableName + " where rownum between @start and @end ");

            // The sums cover every row of the temp table, not only the current page.
            if (dicSum != null && dicSum.Count > 0)
            {
                sbResult.Append(" select ");
                foreach (string key in dicSum.Keys)
                {
                    sbResult.Append(" sum(" + key + ") as " + key + ",");
                }
                sbResult.Remove(sbResult.Length - 1, 1);
                sbResult.Append(" from #tmpPagingDataTable" + tmpTableName);
            }
            sbResult.Append(" if object_id(N'tempdb.dbo.#tmpPagingDataTable" + tmpTableName + "',N'U') is not null ");
            sbResult.Append("  drop table #tmpPagingDataTable" + tmpTableName);


            SqlCommand cmd = new SqlCommand(sbResult.ToString(), _conn);
            if (_conn.State != ConnectionState.Open)
            {
                _conn.Open();
            }
            // The whole batch runs in one ReadUncommitted transaction on _conn, so no other
            // transaction may be pending on _conn when this is called.
            SqlTransaction tran = _conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            PrepareCommand(cmd, _conn, tran, sbResult.ToString(), cmdParms);
            // These are added after PrepareCommand, so they are bound even though PrepareCommand
            // filtered the caller's list; the caller's SQL must not declare its own parameters
            // named @start or @end.
            cmd.Parameters.Add(new SqlParameter("@start", start + 1));
            cmd.Parameters.Add(new SqlParameter("@end", (start + limit)));

            DataSet ds = new DataSet();
            SqlDataAdapter sda = null;
            try
            {
                sda = new SqlDataAdapter(cmd);
                sda.Fill(ds);
                // Commit ends the transaction that wrapped the reads; the temp table has already
                // been dropped by the last statements of the batch.
                tran.Commit();
                if (ds != null && ds.Tables.Count > 1)
                {
                    dt = ds.Tables[1];
                    DataTable dtTotal = ds.Tables[0];
                    if (!string.IsNullOrEmpty(dtTotal.Rows[0][0].ToString()))
                        total = Convert.ToInt32(dtTotal.Rows[0][0].ToString());
                    if (dicSum != null && dicSum.Count > 0)
                    {
                        DataRow drSum = ds.Tables[2].Rows[0];
                        foreach (DataColumn dc in ds.Tables[2].Columns)
                        {
                            if (drSum[dc.ColumnName] == null || drSum[dc.ColumnName] == DBNull.Value)
                                dicSum[dc.ColumnName] = 0;
                            else
                                dicSum[dc.ColumnName] = Convert.ToDecimal(drSum[dc.ColumnName]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the transaction is rolled back and the error logged before it is
                // rethrown.
                tran.Rollback();
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                // _conn is closed after every call, success or failure, and the next method that
                // checks State reopens it.
                tran.Dispose();
                if (_conn != null)
                {
                    _conn.Close();
                }
            }
            return dt;
        }

        /// <summary>
        /// 执行表格分页
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <param name="cmdParms"></param>
        /// <param name="OrderStr"></param>
        /// <param name="IndexPage"></param>
        /// <param name="PageSize"></param>
        /// <param name="dicSum"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public DataTable ExcutePagingTable(string sqlStr, SqlParameter[] cmdParms, string OrderStr, int IndexPage, int PageSize, Dictionary<string, decimal> dicSum, out int total)
        {
            // Column alias for the row count. The sums loop below copies every column, so this
            // name also ends up as a key in dicSum.
            string countName = "_TOTAL";

            StringBuilder sbResult = new StringBuilder();
            sbResult.Append("SELECT * FROM (");
            // OrderStr is prefixed with "a.", so it must name one column of sqlStr, optionally
            // followed by ASC or DESC. ROW_NUMBER() - 1 numbers the rows from 0, and that number
            // appears as a ROW_NUMBER column in the returned page.
            sbResult.AppendFormat(" SELECT ROW_NUMBER() OVER (ORDER BY a.{0} )-1 AS [ROW_NUMBER],* FROM ({1}) AS a ", OrderStr, sqlStr);
            sbResult.Append(") AS t");
            // IndexPage is 1-based: IndexPage 2 with PageSize 10 keeps numbers 10 to 19, the 11th
            // to 20th rows in the chosen order.
            sbResult.AppendFormat(" WHERE t.[ROW_NUMBER]  between {0} and {1}", (IndexPage - 1) * PageSize, IndexPage * PageSize - 1);

            // The second query returns one row with the total count and, for each dicSum key, the
            // sum over all rows of sqlStr rather than only the page.
            sbResult.AppendFormat("SELECT COUNT(1) as {0}", countName);
            if (dicSum != null)
            {
                foreach (string key in dicSum.Keys)
                {
                    sbResult.AppendFormat(",sum({0}) as {0}", key);
                }
            }
            sbResult.AppendFormat(" FROM ({0}) as t ", sqlStr);


            // This binds to the GetDataSet(tableName, SQLString, params) overload, so the page
            // lands in Tables[0] as TemTable and the totals in Tables[1] as TemTable1. sqlStr
            // appears twice in the batch, so the same parameters serve both queries.
            DataSet ds = GetDataSet("TemTable", sbResult.ToString(), cmdParms);
            DataTable dt = ds.Tables[0];
            total = Convert.ToInt32(ds.Tables[1].Rows[0][countName]);
            if (dicSum != null)
            {
                DataRow drSum = ds.Tables[1].Rows[0];
                // Every column of the totals row is copied, so besides the sums dicSum gains an
                // entry named _TOTAL holding the row count.
                foreach (DataColumn dc in ds.Tables[1].Columns)
                {
                    if (drSum[dc.ColumnName] == null || drSum[dc.ColumnName] == DBNull.Value)
                        dicSum[dc.ColumnName] = 0;
                    else
                        dicSum[dc.ColumnName] = Convert.ToDecimal(drSum[dc.ColumnName]);
                }
            }
            return dt;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Errors from closing are swallowed, so Dispose does not throw; the SqlConnection
                // stays referenced in _conn and can be opened again.
                CloseSqlConn();
            }
            catch { }
        }


        /// <summary>
        /// 执行查询语句，返回查询结果（DataTable）
        /// </summary>
        /// <param name="SQLString">查询SQL语句或存储过程名</param>
        /// <returns>查询结果（DataTable）</returns>
        public DataTable GetData(string SQLString, SqlParameter[] cmdParms, bool isStore)
        {
            try
            {
                // Unlike the GetData overloads that go through PrepareCommand, every parameter is
                // added here, including ones whose Value is null. None are removed afterwards, so
                // the caller's SqlParameter objects stay attached to this command.
                DataTable dt = new DataTable();
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = 1800;
                cmd.Connection = _conn;
                cmd.CommandText = SQLString;
                // With isStore true, SQLString is a stored procedure name and the parameters are
                // its arguments.
                if (isStore)
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                }
                else
                {
                    cmd.CommandType = CommandType.Text;
                }
                if (cmdParms != null)
                {
                    foreach (SqlParameter parameter in cmdParms)
                    {
                        cmd.Parameters.Add(parameter);
                    }
                }

                SqlDataAdapter adp = new SqlDataAdapter();
                adp.SelectCommand = cmd;
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // Fill(DataTable) loads only the first result set, and _conn stays open afterwards
                // because it was opened before Fill.
                adp.Fill(dt);
                return dt;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行查询语句，返回查询结果（DataTable）
        /// </summary>
        /// <param name="SQLString">查询SQL语句或存储过程名</param>
        /// <returns>查询结果（DataTable）</returns>
        public DataTable GetData(string SQLString, SqlParameter[] cmdParms, bool isStore, ref object retValue)
        {
            try
            {
                // retValue is reset first, so it stays null when no parameter other than Input is
                // supplied.
                retValue = null;
                bool hasOut = false;
                string outName = string.Empty;

                DataTable dt = new DataTable();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = _conn;
                cmd.CommandText = SQLString;
                cmd.CommandTimeout = 1800;
                if (isStore)
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                }
                else
                {
                    cmd.CommandType = CommandType.Text;
                }
                if (cmdParms != null)
                {
                    foreach (SqlParameter parameter in cmdParms)
                    {
                        // Any parameter that is not plain Input, that is Output, InputOutput or
                        // ReturnValue, marks the call as having an output. When several exist,
                        // only the last one's name is kept, so retValue reports that one.
                        if (parameter.Direction != ParameterDirection.Input)
                        {
                            hasOut = true;
                            outName = parameter.ParameterName;
                        }
                        cmd.Parameters.Add(parameter);
                    }
                }

                SqlDataAdapter adp = new SqlDataAdapter();
                adp.SelectCommand = cmd;
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // Output and return values are available only after every result has been read,
                // which Fill has done by the time it returns, so retValue is read afterwards. If a
                // procedure sets an Output parameter @total to 57, retValue becomes 57.
                adp.Fill(dt);
                if (hasOut)
                {
                    retValue = cmd.Parameters[outName].Value;
                }
                return dt;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <returns>影响的记录数</returns>
        public int ExecuteSql(List<SqlServerParam> lstSqlServerParam, ref object retValue)
        {
            // A null or empty list counts as success and returns 1 without opening the connection.
            if (lstSqlServerParam == null || lstSqlServerParam.Count <= 0)
            {
                return 1;
            }
            bool hasOut = false;
            string outName = string.Empty;
            SqlTransaction sqlTrans = null;
            int cmdResult = 0;
            try
            {
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // All entries share one transaction on _conn at the connection's default isolation
                // level, so a failure in any entry rolls back the earlier ones too.
                sqlTrans = _conn.BeginTransaction();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandTimeout = 1800;
                    cmd.Connection = _conn;
                    cmd.Transaction = sqlTrans;
                    foreach (SqlServerParam temp in lstSqlServerParam)
                    {
                        hasOut = false;
                        cmdResult = -1;
                        cmd.CommandText = temp.CommandText;
                        if (temp.IsStore)
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                        }
                        else
                        {
                            cmd.CommandType = CommandType.Text;
                        }
                        if (temp.SqlParam != null)
                        {
                            foreach (SqlParameter parameter in temp.SqlParam)
                            {
                                if (parameter.Direction != ParameterDirection.Input)
                                {
                                    hasOut = true;
                                    outName = parameter.ParameterName;
                                }
                                cmd.Parameters.Add(parameter);
                            }
                        }
                        // A negative count is treated as failure and rolls back the whole list.
                        // ExecuteNonQuery reports -1 for statements other than insert, update and
                        // delete, and for procedures under SET NOCOUNT ON, while a count of 0
                        // passes.
                        cmdResult = cmd.ExecuteNonQuery();
                        if (cmdResult < 0)
                        {
                            throw new Exception("影响行数为0，执行失败!");
                        }
                        // retValue takes the output of each entry that has one, so after the loop
                        // it holds the value from the last such entry.
                        if (hasOut)
                        {
                            retValue = cmd.Parameters[outName].Value;
                        }
                        cmd.Parameters.Clear();
                    }
                }
                sqlTrans.Commit();
                // The result is 1 on success regardless of the individual row counts.
                return 1;
            }
            catch (InvalidOperationException ioe)
            {
                // sqlTrans is null when Open or BeginTransaction itself failed, and then nothing
                // is rolled back.
                if (_conn != null && sqlTrans != null)
                {
                    sqlTrans.Rollback();
                }
                throw ioe;
            }
            catch (SqlException sqle)
            {
                if (_conn != null && sqlTrans != null)
                {
                    sqlTrans.Rollback();
                }
                throw sqle;
            }
            catch (Exception ex)
            {
                if (_conn != null && sqlTrans != null)
                {
                    sqlTrans.Rollback();
                }
                throw ex;
            }
            finally
            {
                // _conn is closed on every outcome, and later calls reopen it on demand.
                if (_conn.State != ConnectionState.Closed)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <returns>影响的记录数</returns>
        public int ExecuteSql(SqlServerParam sqlParam, SqlTransaction trans, ref object retValue)
        {
            // A null request is treated as success and returns 1. Otherwise trans must be
            // non-null, since its connection is used directly and is never opened or closed here.
            if (sqlParam == null)
            {
                return 1;
            }
            bool hasOut = false;
            string outName = string.Empty;
            try
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandTimeout = 1800;
                    cmd.Connection = trans.Connection;
                    cmd.Transaction = trans;
                    cmd.CommandText = sqlParam.CommandText;
                    if (sqlParam.IsStore)
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                    }
                    else
                    {
                        cmd.CommandType = CommandType.Text;
                    }
                    if (sqlParam.SqlParam != null)
                    {
                        foreach (SqlParameter parameter in sqlParam.SqlParam)
                        {
                            if (parameter.Direction != ParameterDirection.Input)
                            {
                                hasOut = true;
                                outName = parameter.ParameterName;
                            }
                            cmd.Parameters.Add(parameter);
                        }
                    }
                    // The row count is ignored here, so unlike the non-transactional overloads a
                    // negative count is not treated as failure.
                    cmd.ExecuteNonQuery();
                    if (hasOut)
                    {
                        retValue = cmd.Parameters[outName].Value;
                    }
                    cmd.Parameters.Clear();
                }
                // Commit or rollback stays with the caller, who owns trans.
                return 1;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs one SqlServerParam on _conn without a transaction, opening _conn if needed and
        /// closing it at the end on every outcome. A negative row count raises an exception, and
        /// retValue receives the value of the last parameter that is not Input.
        /// </summary>
        public int ExecuteSql(SqlServerParam sqlParam, ref object retValue)
        {
            if (sqlParam == null)
            {
                return 1;
            }
            bool hasOut = false;
            string outName = string.Empty;
            int cmdResult = -1;
            try
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandTimeout = 1800;
                    cmd.Connection = _conn;
                    cmd.CommandText = sqlParam.CommandText;
                    if (sqlParam.IsStore)
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                    }
                    else
                    {
                        cmd.CommandType = CommandType.Text;
                    }
                    if (sqlParam.SqlParam != null)
                    {
                        foreach (SqlParameter parameter in sqlParam.SqlParam)
                        {
                            if (parameter.Direction != ParameterDirection.Input)
                            {
                                hasOut = true;
                                outName = parameter.ParameterName;
                            }
                            cmd.Parameters.Add(parameter);
                        }
                    }
                    if (_conn.State != ConnectionState.Open)
                    {
                        _conn.Open();
                    }
                    cmdResult = cmd.ExecuteNonQuery();
                    if (cmdResult < 0)
                    {
                        throw new Exception("影响行数为0，执行失败!");
                    }
                    if (hasOut)
                    {
                        retValue = cmd.Parameters[outName].Value;
                    }
                    cmd.Parameters.Clear();
                }
                return 1;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closing here on every outcome leaves _conn closed for the next caller, which
                // reopens it on demand.
                if (_conn.State != ConnectionState.Closed)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// 将内存中的DataTable数据批量写入到数据库
        /// </summary>
        /// <param name="dt">待写入的DataTable</param>
        /// <param name="batchSize">批量写入的批量大小： &lt;= 0:采用默认一次性写入</param>
        /// <param name="timeout">超时时间为秒：&lt;= 0:采用默认1800秒</param>
        /// <param name="options">写入数据的设置</param>
        /// <returns>写入成功返回：true,失败返回：false</returns>
        public bool BulkWriteData(DataTable dt, int batchSize, int timeout, SqlBulkCopyOptions options = SqlBulkCopyOptions.Default)
        {
            // A separate connection built from _connectString is used, so the bulk copy and its
            // transaction never touch _conn. _connectString must already be set by SetSqlConn with
            // arguments or by the ConnectString property.
            using (SqlConnection conn = new SqlConnection(_connectString))
            {
                SqlTransaction tran = null;
                try
                {
                    if (timeout <= 0)
                    {
                        //采用默认超时时间
                        timeout = 1800;
                    }
                    // A batchSize of 0 or less means one batch holding every row, so 2,500 rows
                    // give BatchSize 2500. With batchSize 1000, the same rows go as batches of
                    // 1000, 1000 and 500, all inside the one transaction below.
                    if (batchSize <= 0)
                    {
                        //整批写入
                        batchSize = dt.Rows.Count;
                    }
                    conn.Open();
                    // The external transaction means every batch is committed together or none is,
                    // whatever BatchSize is.
                    tran = conn.BeginTransaction();
                    using (SqlBulkCopy copy = new SqlBulkCopy(conn, options, tran))
                    {
                        copy.BatchSize = batchSize;
                        copy.BulkCopyTimeout = timeout;
                        //指定目标表的名称
                        copy.DestinationTableName = dt.TableName;

                        //列对应关系，可不指定。 
                        //内存DataTable的列名和数据库表的列名必须保持一致，否则会报错。
                        foreach (DataColumn col in dt.Columns) { copy.ColumnMappings.Add(col.ColumnName, col.ColumnName); }
                        // The rows are sent in BatchSize chunks under the BulkCopyTimeout limit,
                        // with the destination table taken from dt.TableName. The options passed
                        // in, such as CheckConstraints or FireTriggers, change how the server
                        // treats the copied rows.
                        copy.WriteToServer(dt);
                        tran.Commit();
                    }
                    // dt is disposed on success and on failure alike, so callers must not use the
                    // table after this call.
                    dt.Dispose();
                    return true;
                }
                catch (Exception e)
                {
                    // Rollback runs only when the transaction was begun and the connection is
                    // still open; the exception is then rethrown.
                    if (tran != null && conn.State == ConnectionState.Open)
                    {
                        tran.Rollback();
                    }
                    dt.Dispose();
                    throw e;
                }
            }
        }
    }
}
