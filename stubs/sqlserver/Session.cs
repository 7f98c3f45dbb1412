// Stand-in for SQL Server, used because no SQL Server is available here.
// One client connection: TDS message loop, login, batches, RPC, transactions, bulk load, execution on PostgreSQL.
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServerStub;

sealed class StubError : Exception
{
    public int Number;
    public int Class;

    public StubError(int number, string msg, int cls = 16) : base(msg)
    {
        Number = number;
        Class = cls;
    }
}

sealed class Ctx
{
    public Dictionary<string, object> Vars = new Dictionary<string, object>();
    public bool Proc;
    public bool Returned;
    public bool Break;
}

sealed partial class Session
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    readonly TcpClient client;
    readonly Stream net;
    TdsOut o = new TdsOut();
    NpgsqlConnection pg;
    NpgsqlTransaction tx;
    long tranId;
    string db;
    string loginDb;
    int packetSize = 4096;
    bool fmtOnly;
    long rowCount;
    (string table, bool keepId)? bulk;

    public Session(TcpClient c)
    {
        client = c;
        net = c.GetStream();
    }

    public static string ToText(object v) => v switch
    {
        string s => s,
        DateTime d => d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd 00:00:00.000" : "yyyy-MM-dd HH:mm:ss.fff", Inv),
        bool b => b ? "1" : "0",
        byte[] b => Convert.ToHexString(b),
        _ => Convert.ToString(v, Inv),
    };

    (int type, int status, byte[] data)? Read()
    {
        var ms = new MemoryStream();
        var hdr = new byte[8];
        int first = -1, type = 0;
        while (true)
        {
            if (!Fill(hdr, 8))
            {
                return null;
            }
            int len = (hdr[2] << 8) | hdr[3];
            var body = new byte[len - 8];
            if (!Fill(body, body.Length))
            {
                return null;
            }
            ms.Write(body, 0, body.Length);
            if (first < 0)
            {
                first = hdr[1];
                type = hdr[0];
            }
            if ((hdr[1] & 1) != 0)
            {
                return (type, first, ms.ToArray());
            }
        }
    }

    bool Fill(byte[] b, int n)
    {
        int off = 0;
        while (off < n)
        {
            int k = net.Read(b, off, n - off);
            if (k <= 0)
            {
                return false;
            }
            off += k;
        }
        return true;
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var m = Read();
                if (m == null)
                {
                    break;
                }
                var (type, status, data) = m.Value;
                if ((status & 0x18) != 0 && pg != null)
                {
                    Reset();
                }
                switch (type)
                {
                    case 0x12:
                        Prelogin();
                        break;
                    case 0x10:
                        if (!Login(data))
                        {
                            o.Send(net, packetSize);
                            return;
                        }
                        break;
                    case 0x01:
                        {
                            var r = new TdsIn(data);
                            r.SkipAllHeaders();
                            string sql = Encoding.Unicode.GetString(data, r.P, data.Length - r.P);
                            RunBatch(sql, new Ctx());
                            o.Done(0xFD, 0, 0, 0);
                            break;
                        }
                    case 0x03:
                        Rpc(data);
                        break;
                    case 0x0E:
                        Tm(data);
                        break;
                    case 0x07:
                        BulkLoad(data);
                        break;
                    case 0x06:
                        o.Done(0xFD, 0x20, 0, 0);
                        break;
                    default:
                        o.Error(50000, 16, "Unsupported TDS message type " + type);
                        o.Done(0xFD, 2, 0, 0);
                        break;
                }
                o.Send(net, packetSize);
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException)
        {
        }
        catch (Exception e)
        {
            Console.WriteLine("session error: " + e);
        }
        finally
        {
            try
            {
                tx?.Rollback();
            }
            catch
            {
            }
            pg?.Dispose();
            client.Dispose();
        }
    }

    void Prelogin()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, MARS, terminator
        var opts = new (int tok, byte[] data)[]
        {
            (0, new byte[] { 10, 50, 0x06, 0x40, 0, 0 }),
            (1, new byte[] { 2 }),
            (2, new byte[] { 0 }),
            (4, new byte[] { 0 }),
        };
        int off = opts.Length * 5 + 1;
        foreach (var (tok, d) in opts)
        {
            o.B(tok);
            o.B(off >> 8);
            o.B(off);
            o.B(d.Length >> 8);
            o.B(d.Length);
            off += d.Length;
        }
        o.B(0xFF);
        foreach (var (_, d) in opts) o.Raw(d);
    }

    bool Login(byte[] b)
    {
        packetSize = Math.Clamp(BitConverter.ToInt32(b, 8), 512, 32767);
        string Get(int at) => Encoding.Unicode.GetString(b, b[at] | (b[at + 1] << 8), (b[at + 2] | (b[at + 3] << 8)) * 2);
        string user = Get(40);
        int pib = b[44] | (b[45] << 8), pcc = b[46] | (b[47] << 8);
        var pw = new byte[pcc * 2];
        for (int i = 0; i < pw.Length; i++)
        {
            int x = b[pib + i] ^ 0xA5;
            pw[i] = (byte)(((x & 0x0F) << 4) | (x >> 4));
        }
        string pass = Encoding.Unicode.GetString(pw);
        string dbName = Get(68);
        if (dbName == "")
        {
            dbName = "master";
        }
        if (Program.Trace)
        {
            Console.WriteLine("LOGIN " + user + " db=" + dbName + "");
        }
        if (!Program.Logins.TryGetValue(user.ToLowerInvariant(), out var good) || good != pass)
        {
            o.Error(18456, 14, "Login failed for user '" + user + "'.");
            o.Done(0xFD, 2, 0, 0);
            return false;
        }
        pg = new NpgsqlConnection(Program.PgConn);
        pg.Open();
        // A database here is a PostgreSQL schema with the lowercased name, unlike SQL Server,
        // where each database is a separate catalog.
        if (!SchemaExists(dbName))
        {
            o.Error(4060, 11, "Cannot open database \"" + dbName + "\" requested by the login. The login failed.");
            o.Error(18456, 14, "Login failed for user '" + user + "'.");
            o.Done(0xFD, 2, 0, 0);
            return false;
        }
        loginDb = dbName;
        SetDb(dbName);
        o.Env(1, dbName, "master");
        o.EnvBytes(7, TdsOut.Collation, Array.Empty<byte>());
        o.Env(2, "us_english", "");
        o.LoginAck();
        o.Env(4, packetSize.ToString(Inv), "4096");
        o.Done(0xFD, 0, 0, 0);
        return true;
    }

    bool SchemaExists(string name)
    {
        using var cmd = new NpgsqlCommand("select count(*) from pg_namespace where nspname = @n", pg);
        cmd.Parameters.AddWithValue("n", name.ToLowerInvariant());
        return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
    }

    void SetDb(string name)
    {
        db = name.ToLowerInvariant();
        Exec("set search_path to " + Sql.Ident(db) + ", stub_sys");
    }

    void Exec(string sql)
    {
        using var cmd = new NpgsqlCommand(sql, pg);
        cmd.ExecuteNonQuery();
    }

    void Reset()
    {
        if (tx != null)
        {
            try
            {
                tx.Rollback();
            }
            catch
            {
            }
            tx = null;
        }
        fmtOnly = false;
        bulk = null;
        if (db != loginDb.ToLowerInvariant())
        {
            SetDb(loginDb);
        }
        o.EnvBytes(18, Array.Empty<byte>(), Array.Empty<byte>());
    }

    static byte[] Desc(long id) => BitConverter.GetBytes(id);

    void Begin()
    {
        // A nested begin does nothing here, whereas SQL Server increments @@TRANCOUNT for each
        // BEGIN TRANSACTION.
        if (tx == null)
        {
            tx = pg.BeginTransaction();
            tranId++;
            o.EnvBytes(8, Desc(tranId), Array.Empty<byte>());
        }
    }

    void EndTran(bool commit)
    {
        if (tx != null)
        {
            try
            {
                if (commit)
                {
                    tx.Commit();
                }
                else
                {
                    tx.Rollback();
                }
            }
            finally
            {
                tx = null;
                o.EnvBytes(commit ? 9 : 10, Array.Empty<byte>(), Desc(tranId));
            }
        }
        else if (commit)
        {
            // Rollback with no open transaction passes silently here, while SQL Server raises
            // error 3903 for that case.
            throw new StubError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        }
    }

    void Tm(byte[] data)
    {
        var r = new TdsIn(data);
        r.SkipAllHeaders();
        int req = r.U16();
        try
        {
            if (req == 5)
            {
                Begin();
            }
            else if (req == 7 || req == 8)
            {
                r.BVar();
                int flags = r.More ? r.B() : 0;
                if (req == 8 && tx == null)
                {
                    o.EnvBytes(10, Array.Empty<byte>(), Desc(tranId));
                }
                EndTran(req == 7);
                if ((flags & 1) != 0)
                {
                    Begin();
                }
            }
            o.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e)
        {
            WriteError(e);
            o.Done(0xFD, 2, 0, 0);
        }
    }

    void Rpc(byte[] data)
    {
        var r = new TdsIn(data);
        r.SkipAllHeaders();
        int nl = r.U16();
        // Only procedure ID 10 is recognized; SQL Server also accepts other numeric procedure IDs
        // such as sp_prepare and sp_execute, which here become an unknown name.
        string proc = nl == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "unsupported") : r.UStr(nl);
        r.U16();
        var ps = new List<(string name, object val)>();
        while (r.More && r.Buf[r.P] != 0xFF && r.Buf[r.P] != 0x80)
        {
            string n = r.BVar().ToLowerInvariant();
            r.B();
            var ti = r.ReadTypeInfo(false);
            ps.Add((n, r.ReadValue(ti, false)));
        }
        var ctx = new Ctx { Proc = true };
        bool err = false;
        if (Program.Trace)
        {
            Console.WriteLine("RPC " + proc + " " + string.Join(", ", ps.Select(p => p.name + "=" + p.val)));
        }
        try
        {
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                foreach (var p in ps.Skip(2)) ctx.Vars[p.name] = p.val;
                err = !RunBatch(Convert.ToString(ps[0].val), ctx);
            }
            else
            {
                var parts = Sql.Lex(proc).Where(x => x.IsName).Select(x => x.S.ToLowerInvariant()).ToList();
                string pdb = parts.Count > 1 && parts[0] != "dbo" ? parts[0] : null;
                RunProc(pdb, parts.Last(), ps.Select(p => (p.name == "" ? null : p.name, p.val)).ToList(), ctx);
            }
        }
        catch (Exception e)
        {
            WriteError(e);
            err = true;
        }
        o.B(0x79);
        // The return status is always 0 here, whereas SQL Server sends the value the procedure
        // returned.
        o.U32(0);
        o.Done(0xFE, err ? 2 : 0, 0xE0, 0);
    }

    void WriteError(Exception e)
    {
        switch (e)
        {
            case StubError s:
                o.Error(s.Number, s.Class, s.Message);
                break;
            case PostgresException p:
                // PostgreSQL states other than these seven are reported as 50000, where SQL Server
                // would report its own specific error number.
                int num = p.SqlState switch
                {
                    "42P01" => 208,
                    "42703" => 207,
                    "23505" => 2627,
                    "23502" => 515,
                    "42601" => 102,
                    "22001" => 8152,
                    "42P07" => 2714,
                    _ => 50000,
                };
                o.Error(num, 16, p.MessageText);
                break;
            case NpgsqlException n:
                o.Error(50000, 16, n.Message);
                break;
            default:
                o.Error(50000, 16, e.Message);
                break;
        }
        if (Program.Trace)
        {
            Console.WriteLine("ERROR " + e.Message);
        }
    }

    // Runs a T-SQL batch; writes results, errors and DONE tokens. Returns false after an error.
    bool RunBatch(string sql, Ctx ctx)
    {
        if (Program.Trace)
        {
            Console.WriteLine("BATCH " + sql);
        }
        try
        {
            var toks = Sql.Lex(sql);
            if (toks.Count > 1 && toks[0].Is("insert") && toks[1].Is("bulk"))
            {
                InsertBulk(toks);
                return true;
            }
            foreach (var s in Sql.Parse(toks, sql))
            {
                Run(s, ctx);
                if (ctx.Returned)
                {
                    break;
                }
            }
            return true;
        }
        catch (Exception e)
        {
            WriteError(e);
            o.Done(ctx.Proc ? 0xFF : 0xFD, 2 | 1, 0, 0);
            return false;
        }
    }

    void Run(Stmt s, Ctx c)
    {
        switch (s)
        {
            case Block b:
                foreach (var x in b.L)
                {
                    Run(x, c);
                    if (c.Returned || c.Break)
                    {
                        return;
                    }
                }
                break;
            case Cond k:
                if (k.Loop)
                {
                    // WHILE stops silently after a million iterations here; SQL Server has no such
                    // limit.
                    for (int n = 0; n < 1000000 && Test(k.C, c); n++)
                    {
                        Run(k.Then, c);
                        if (c.Returned)
                        {
                            return;
                        }
                        if (c.Break)
                        {
                            c.Break = false;
                            break;
                        }
                    }
                }
                else if (Test(k.C, c))
                {
                    Run(k.Then, c);
                }
                else if (k.Else != null)
                {
                    Run(k.Else, c);
                }
                break;
            case ProcDef d:
                SaveProc(d);
                Done(c, -1, 0);
                break;
            case Simple x:
                RunSimple(x.T, c);
                break;
        }
    }

    bool Test(List<Tok> cond, Ctx c)
    {
        string e = Translate(Sql.Prepare(cond), c, out _);
        return Convert.ToInt32(Scalar("select case when " + e + " then 1 else 0 end")) == 1;
    }

    object Scalar(string sql)
    {
        if (Program.Trace)
        {
            Console.WriteLine("  pg: " + sql);
        }
        using var cmd = new NpgsqlCommand(sql, pg);
        var v = cmd.ExecuteScalar();
        return v is DBNull ? null : v;
    }

    string Translate(List<Tok> t, Ctx c, out Translator tr)
    {
        tr = new Translator(t, k => VarLit(k, c));
        return tr.Run();
    }

    string VarLit(Tok k, Ctx c)
    {
        string n = k.L;
        switch (n)
        {
            case "@@version":
                return Sql.Lit("Microsoft SQL Server 2008 R2 (stand-in on PostgreSQL) - 10.50.1600.1 (X64) \n\tCopyright (c) Microsoft Corporation\n\tStandard Edition (64-bit)");
            // @@trancount is only 0 or 1 here and @@error is always 0, unlike SQL Server, which
            // reports the nesting depth and the last statement's error number.
            case "@@trancount": return tx == null ? "0" : "1";
            case "@@rowcount": return rowCount.ToString(Inv);
            case "@@identity": return "lastval()";
            case "@@error": return "0";
            case "@@spid": return "pg_backend_pid()";
            case "@@servername": return "'STUB'";
            // @@fetch_status is fixed at -1, so no cursor fetch ever reports success, unlike SQL
            // Server.
            case "@@fetch_status": return "-1";
        }
        if (!c.Vars.TryGetValue(n, out var v))
        {
            throw new StubError(137, "Must declare the scalar variable \"" + k.S + "\".", 15);
        }
        return Literal(v);
    }

    public static string Literal(object v) => v switch
    {
        null => "NULL",
        DBNull => "NULL",
        string s => Sql.Lit(s),
        bool b => b ? "'1'" : "'0'",
        DateTime d => "timestamp '" + d.ToString("yyyy-MM-dd HH:mm:ss.fffffff", Inv) + "'",
        DateTimeOffset d => "timestamptz '" + d.ToString("yyyy-MM-dd HH:mm:ss.fffffffzzz", Inv) + "'",
        TimeSpan ts => "time '" + ts.ToString("c", Inv) + "'",
        byte[] b => "'\\x" + Convert.ToHexString(b) + "'::bytea",
        Guid g => Sql.Lit(g.ToString()),
        char ch => Sql.Lit(ch.ToString()),
        double d => "(" + d.ToString("R", Inv) + ")::float8",
        float f => "(" + f.ToString("R", Inv) + ")::float4",
        _ => "(" + Convert.ToString(v, Inv) + ")",
    };

    void Done(Ctx c, long count, int cmd)
    {
        o.Done(c.Proc ? 0xFF : 0xFD, 1 | (count >= 0 ? 0x10 : 0), cmd, Math.Max(count, 0));
        if (count >= 0)
        {
            rowCount = count;
        }
    }

    static List<List<Tok>> SplitCommas(List<Tok> t, int a, int b)
    {
        var r = new List<List<Tok>>();
        var cur = new List<Tok>();
        int d = 0;
        for (int i = a; i < b; i++)
        {
            if (t[i].Is("(")) d++;
            else if (t[i].Is(")")) d--;
            if (d == 0 && t[i].Is(","))
            {
                r.Add(cur);
                cur = new List<Tok>();
                continue;
            }
            cur.Add(t[i]);
        }
        if (cur.Count > 0 || r.Count > 0)
        {
            r.Add(cur);
        }
        return r;
    }

    object Eval(List<Tok> e, Ctx c)
    {
        if (e.Count == 1)
        {
            var k = e[0];
            if (k.K == TK.Str || (k.K == TK.Word && !k.Is("null") && !k.Is("default")))
            {
                return k.S;
            }
            if (k.Is("null"))
            {
                return null;
            }
            if (k.K == TK.Num && !k.S.StartsWith("0x"))
            {
                return k.S.Contains('.') ? decimal.Parse(k.S, Inv) : long.Parse(k.S, Inv);
            }
            if (k.K == TK.Var && !k.S.StartsWith("@@") && c.Vars.TryGetValue(k.L, out var v))
            {
                return v;
            }
        }
        return Scalar("select " + Translate(Sql.Prepare(e), c, out _));
    }
}
