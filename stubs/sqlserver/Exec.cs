// Stand-in for SQL Server, used because no SQL Server is available here.
// Statement execution: T-SQL statements run on PostgreSQL, stored procedures, bulk load.
using System.Text;
using Npgsql;

namespace SqlServerStub;

sealed partial class Session
{
    void RunSimple(List<Tok> raw, Ctx c)
    {
        var t = Sql.Prepare(raw);
        if (t.Count == 0)
        {
            return;
        }
        string w = t[0].L ?? "";
        string w1 = t.Count > 1 ? t[1].L ?? "" : "";
        switch (w)
        {
            case "set":
                RunSet(t, c);
                return;
            case "declare":
                foreach (var d in SplitCommas(t, 1, t.Count))
                {
                    if (d.Count == 0 || d[0].K != TK.Var)
                    {
                        continue;
                    }
                    int eq = d.FindIndex(x => x.Is("="));
                    c.Vars[d[0].L] = eq > 0 ? Eval(d.GetRange(eq + 1, d.Count - eq - 1), c) : null;
                }
                return;
            // These statements do nothing in this stub; SQL Server runs them, so print sends a
            // message, fetch moves a cursor and continue restarts a while loop.
            case "print": case "dbcc": case "grant": case "deallocate": case "open": case "close": case "fetch":
            case "goto": case "save": case "continue":
                return;
            case "use":
                {
                    string name = t[1].S;
                    if (!SchemaExists(name))
                    {
                        throw new StubError(911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
                    }
                    string old = db;
                    SetDb(name);
                    o.Env(1, db, old);
                    return;
                }
            case "exec":
            case "execute":
                RunExec(t, c);
                return;
            case "return":
                c.Returned = true;
                return;
            case "break":
                c.Break = true;
                return;
            case "raiserror":
                {
                    var args = SplitCommas(t, 2, t.Count - 1);
                    // Every raiserror becomes error 50000 here, whatever its severity; in SQL
                    // Server a severity of 10 or lower only sends an informational message.
                    throw new StubError(50000, Convert.ToString(Eval(args[0], c)));
                }
            case "begin":
                Begin();
                return;
            case "commit":
            case "rollback":
                EndTran(w == "commit");
                return;
            case "drop":
                if (w1 == "proc" || w1 == "procedure")
                {
                    int i = 2;
                    if (t.Count > 3 && t[2].Is("if") && t[3].Is("exists")) i = 4;
                    foreach (var n in SplitCommas(t, i, t.Count))
                    {
                        using var cmd = new NpgsqlCommand("delete from stub_sys.procs where db = @d and name = @n", pg);
                        cmd.Parameters.AddWithValue("d", n.Count > 2 ? n[0].S.ToLowerInvariant() : db);
                        cmd.Parameters.AddWithValue("n", n.Last().S.ToLowerInvariant());
                        // Even with if exists this stub raises error 3701 for a missing procedure,
                        // while SQL Server skips it silently.
                        if (cmd.ExecuteNonQuery() == 0)
                        {
                            throw new StubError(3701, "Cannot drop the procedure '" + n.Last().S + "', because it does not exist or you do not have permission.", 11);
                        }
                    }
                    Done(c, -1, 0);
                    return;
                }
                break;
            case "alter":
                // Enabling or disabling triggers is accepted but changes nothing here; SQL Server
                // changes the trigger state.
                if (w1 == "table" && t.Any(x => x.Is("trigger")) && t.Any(x => x.Is("disable") || x.Is("enable")))
                {
                    Done(c, -1, 0);
                    return;
                }
                break;
            case "select":
                if (t.Count > 2 && t[1].K == TK.Var && t[2].Is("="))
                {
                    SelectAssign(t, c);
                    return;
                }
                break;
        }
        string sql = Translate(t, c, out var tr);
        RunPg(sql, c, tr, w);
    }

    void RunSet(List<Tok> t, Ctx c)
    {
        if (t.Count > 2 && t[1].K == TK.Var)
        {
            int eq = t.FindIndex(x => x.Is("="));
            if (eq > 0)
            {
                c.Vars[t[1].L] = Eval(t.GetRange(eq + 1, t.Count - eq - 1), c);
            }
            return;
        }
        // Besides variable assignment only fmtonly is honoured; other set options such as nocount
        // are ignored here, whereas SQL Server applies them.
        if (t.Count > 2 && t[1].Is("fmtonly"))
        {
            fmtOnly = t[2].Is("on");
        }
    }

    void SelectAssign(List<Tok> t, Ctx c)
    {
        var names = new List<string>();
        var q = new List<Tok> { t[0] };
        int d = 0;
        bool item = true, inList = true;
        for (int i = 1; i < t.Count; i++)
        {
            if (t[i].Is("(")) d++;
            else if (t[i].Is(")")) d--;
            if (d == 0 && inList && t[i].Is("from")) inList = false;
            if (inList && item && d == 0 && t[i].K == TK.Var && i + 1 < t.Count && t[i + 1].Is("="))
            {
                names.Add(t[i].L);
                i++;
                item = false;
                continue;
            }
            item = d == 0 && t[i].Is(",");
            q.Add(t[i]);
        }
        string sql = Translate(q, c, out _);
        using var cmd = new NpgsqlCommand(sql, pg);
        using var rd = cmd.ExecuteReader();
        while (rd.Read())
        {
            for (int i = 0; i < names.Count && i < rd.FieldCount; i++) c.Vars[names[i]] = rd.IsDBNull(i) ? null : rd.GetValue(i);
        }
    }

    static int CmdOf(string w) => w switch
    {
        "insert" => 0xC3,
        "delete" => 0xC4,
        "update" => 0xC5,
        "select" => 0xC1,
        _ => 0,
    };

    void RunPg(string sql, Ctx c, Translator tr, string first)
    {
        // Only statements starting with select are limited under fmtonly; with fmtonly on, SQL
        // Server returns metadata without processing rows for any statement.
        bool fmt = fmtOnly && first == "select";
        if (fmt)
        {
            sql = sql.Contains(" limit ") ? "select * from (" + sql + ") _fmt limit 0" : sql + " limit 0";
        }
        if (Program.Trace)
        {
            Console.WriteLine("  pg: " + sql);
        }
        using var cmd = new NpgsqlCommand(sql, pg);
        using var rd = cmd.ExecuteReader();
        if (rd.FieldCount == 0)
        {
            long n = rd.RecordsAffected;
            Done(c, first == "insert" || first == "update" || first == "delete" || first == "select" ? n : -1, CmdOf(first));
            return;
        }
        var cols = new List<OutCol>();
        var schema = fmt ? rd.GetColumnSchema() : null;
        for (int i = 0; i < rd.FieldCount; i++)
        {
            string name = rd.GetName(i);
            if (name == "?column?")
            {
                name = "";
            }
            if (tr != null && tr.Aliases.TryGetValue(name, out var orig))
            {
                name = orig;
            }
            var col = MakeCol(name, rd.GetDataTypeName(i));
            if (schema != null)
            {
                col.Ident = schema[i].IsIdentity == true;
                col.Nullable = schema[i].AllowDBNull != false;
            }
            cols.Add(col);
        }
        var rows = new List<object[]>();
        while (rd.Read())
        {
            var v = new object[rd.FieldCount];
            for (int i = 0; i < v.Length; i++)
            {
                try
                {
                    v[i] = rd.IsDBNull(i) ? null : rd.GetValue(i);
                }
                catch (InvalidCastException)
                {
                    v[i] = rd.GetFieldValue<string>(i);
                }
            }
            rows.Add(v);
        }
        for (int i = 0; i < cols.Count; i++)
        {
            if (cols[i].Kind == 3 && cols[i].Prec == 0)
            {
                int scale = 0;
                foreach (var r in rows)
                {
                    if (r[i] is decimal m)
                    {
                        scale = Math.Max(scale, (decimal.GetBits(m)[3] >> 16) & 0xFF);
                    }
                }
                cols[i].Prec = 38;
                cols[i].Scale = (byte)Math.Min(scale, 20);
            }
        }
        o.ColMeta(cols);
        foreach (var r in rows) o.Row(cols, r);
        Done(c, rows.Count, 0xC1);
    }

    static OutCol MakeCol(string name, string type)
    {
        var c = new OutCol { Name = name, Kind = 0, Len = -1 };
        int p = type.IndexOf('(');
        string bas = p < 0 ? type : type.Substring(0, p);
        var args = p < 0 ? Array.Empty<int>() : type.Substring(p + 1, type.IndexOf(')') - p - 1).Split(',').Select(x => int.Parse(x.Trim())).ToArray();
        if (bas.StartsWith("timestamp"))
        {
            bas = "timestamp";
        }
        switch (bas)
        {
            case "character varying":
                c.Len = args.Length > 0 && args[0] <= 4000 ? args[0] : -1;
                break;
            case "character":
                c.Kind = 1;
                c.Len = args.Length > 0 ? Math.Min(args[0], 4000) : 1;
                break;
            case "integer": c.Kind = 2; c.Len = 4; break;
            case "smallint": c.Kind = 2; c.Len = 2; break;
            case "bigint": c.Kind = 2; c.Len = 8; break;
            case "numeric":
                c.Kind = 3;
                if (args.Length > 0)
                {
                    c.Prec = (byte)Math.Min(args[0], 38);
                    c.Scale = (byte)(args.Length > 1 ? args[1] : 0);
                }
                break;
            case "timestamp": case "date": c.Kind = 4; break;
            case "boolean": c.Kind = 5; break;
            case "double precision": c.Kind = 6; break;
            case "real": c.Kind = 8; break;
            case "bytea": c.Kind = 7; break;
        }
        return c;
    }

    // ---- stored procedures ----

    void SaveProc(ProcDef d)
    {
        using var cmd = new NpgsqlCommand("insert into stub_sys.procs (db, name, params, body) values (@d, @n, @p, @b) "
            + "on conflict (db, name) do update set params = excluded.params, body = excluded.body", pg);
        cmd.Parameters.AddWithValue("d", d.Db ?? db);
        cmd.Parameters.AddWithValue("n", d.Name);
        cmd.Parameters.AddWithValue("p", d.Params);
        cmd.Parameters.AddWithValue("b", d.Body);
        cmd.ExecuteNonQuery();
    }

    void RunExec(List<Tok> t, Ctx c)
    {
        int i = 1;
        string ret = null;
        if (t.Count > 2 && t[1].K == TK.Var && t[2].Is("="))
        {
            ret = t[1].L;
            i = 3;
        }
        if (i < t.Count && t[i].Is("("))
        {
            // exec (@sql): dynamic SQL
            string text = Convert.ToString(Eval(t.GetRange(i + 1, t.Count - i - 2), c));
            // The dynamic batch shares the caller's variables here; in SQL Server exec of a string
            // runs in its own scope and cannot see the caller's local variables.
            var inner = new Ctx { Proc = c.Proc, Vars = c.Vars };
            foreach (var s in Sql.Parse(Sql.Lex(text), text)) Run(s, inner);
            return;
        }
        var parts = new List<string> { t[i].S.ToLowerInvariant() };
        i++;
        while (i + 1 < t.Count && t[i].Is(".") && t[i + 1].IsName)
        {
            parts.Add(t[i + 1].S.ToLowerInvariant());
            i += 2;
        }
        var args = new List<(string name, object val)>();
        foreach (var a in SplitCommas(t, i, t.Count))
        {
            var e = a;
            string n = null;
            if (e.Count > 2 && e[0].K == TK.Var && e[1].Is("="))
            {
                n = e[0].L;
                e = e.GetRange(2, e.Count - 2);
            }
            // The output marker is dropped and values are never written back to the caller, unlike
            // SQL Server, which returns output parameters.
            if (e.Count > 1 && (e[^1].Is("output") || e[^1].Is("out")))
            {
                e = e.GetRange(0, e.Count - 1);
            }
            args.Add((n, e.Count == 1 && e[0].Is("default") ? Default : Eval(e, c)));
        }
        string name = parts.Last();
        if (name.StartsWith("sp_tablecollations"))
        {
            string tab = string.Join(".", Convert.ToString(args[0].val).Replace("[", "").Replace("]", "").Split('.')
                .Where(x => x != "" && !x.Equals("dbo", StringComparison.OrdinalIgnoreCase)).Select(Sql.Ident));
            // Collation columns are always null here, whereas SQL Server reports the collation of
            // character columns.
            RunPg("select a.attnum::int as colid, a.attname::varchar as name, "
                + "null::bytea as tds_collation_100, null::varchar as collation_name from pg_attribute a "
                + "where a.attrelid = to_regclass(" + Sql.Lit(tab) + ") and a.attnum > 0 and not a.attisdropped order by a.attnum", c, null, "select");
            return;
        }
        if (name == "sp_executesql")
        {
            var inner = new Ctx { Proc = c.Proc };
            foreach (var a in args.Skip(2)) inner.Vars[a.name] = a.val;
            string text = Convert.ToString(args[0].val);
            foreach (var s in Sql.Parse(Sql.Lex(text), text)) Run(s, inner);
            return;
        }
        string pdb = parts.Count > 1 && parts[0] != "dbo" ? parts[0] : null;
        RunProc(pdb, name, args, c);
        if (ret != null)
        {
            // The return value is always 0 here, whatever the procedure's return statement gives;
            // SQL Server passes back that value.
            c.Vars[ret] = 0L;
        }
    }

    static readonly object Default = new object();

    void RunProc(string pdb, string name, List<(string name, object val)> args, Ctx outer)
    {
        string ps, body;
        using (var cmd = new NpgsqlCommand("select params, body from stub_sys.procs where db = @d and name = @n", pg))
        {
            cmd.Parameters.AddWithValue("d", pdb ?? db);
            cmd.Parameters.AddWithValue("n", name);
            using var rd = cmd.ExecuteReader();
            if (!rd.Read())
            {
                throw new StubError(2812, "Could not find stored procedure '" + name + "'.");
            }
            ps = rd.GetString(0);
            body = rd.GetString(1);
        }
        var ctx = new Ctx { Proc = true };
        var pt = Sql.Lex(ps);
        if (pt.Count > 0 && pt[0].Is("(") && pt[^1].Is(")"))
        {
            pt = pt.GetRange(1, pt.Count - 2);
        }
        int pos = 0;
        // Arguments that match no declared parameter are ignored here; SQL Server rejects extra
        // arguments and unknown parameter names with an error.
        foreach (var p in SplitCommas(pt, 0, pt.Count))
        {
            if (p.Count == 0 || p[0].K != TK.Var)
            {
                continue;
            }
            string pn = p[0].L;
            object v = Default;
            int k = args.FindIndex(a => a.name == pn);
            if (k >= 0)
            {
                v = args[k].val;
            }
            else if (pos < args.Count && args[pos].name == null)
            {
                v = args[pos].val;
            }
            pos++;
            if (v == Default)
            {
                int eq = p.FindIndex(x => x.Is("="));
                if (eq < 0)
                {
                    throw new StubError(201, "Procedure or function '" + name + "' expects parameter '" + p[0].S + "', which was not supplied.");
                }
                var e = p.GetRange(eq + 1, p.Count - eq - 1).Where(x => !x.Is("output") && !x.Is("out")).ToList();
                v = Eval(e, ctx);
            }
            ctx.Vars[pn] = v;
        }
        foreach (var s in Sql.Parse(Sql.Lex(body), body))
        {
            Run(s, ctx);
            if (ctx.Returned)
            {
                break;
            }
        }
    }

    // ---- bulk copy ----

    void InsertBulk(List<Tok> t)
    {
        var name = new List<string>();
        int i = 2;
        for (; i < t.Count && !t[i].Is("("); i++)
        {
            if (t[i].IsName && !t[i].S.Equals("dbo", StringComparison.OrdinalIgnoreCase))
            {
                name.Add(Sql.Ident(t[i].S));
            }
        }
        bulk = (string.Join(".", name), t.Any(x => x.Is("keep_identity")));
        o.Done(0xFD, 0, 0, 0);
    }

    void BulkLoad(byte[] data)
    {
        var r = new TdsIn(data);
        long n = 0;
        try
        {
            if (bulk == null)
            {
                throw new StubError(4804, "Bulk load data received without a preceding insert bulk statement.");
            }
            var (table, keepId) = bulk.Value;
            if (r.B() != 0x81)
            {
                throw new StubError(4804, "Bulk load data has no column metadata.");
            }
            int count = r.U16();
            var types = new TypeInfo[count];
            var names = new string[count];
            for (int i = 0; i < count; i++)
            {
                r.U32();
                r.U16();
                types[i] = r.ReadTypeInfo(true);
                names[i] = r.BVar();
            }
            var skip = new HashSet<string>();
            if (!keepId)
            {
                using var cmd = new NpgsqlCommand("select attname::text from pg_attribute where attrelid = to_regclass(@t) and attidentity <> ''", pg);
                cmd.Parameters.AddWithValue("t", table);
                using var rd = cmd.ExecuteReader();
                while (rd.Read()) skip.Add(rd.GetString(0));
            }
            var use = Enumerable.Range(0, count).Where(i => !skip.Contains(names[i])).ToList();
            string copy = "copy " + table + " (" + string.Join(", ", use.Select(i => "\"" + names[i].Replace("\"", "\"\"") + "\"")) + ") from stdin";
            if (Program.Trace)
            {
                Console.WriteLine("BULK " + copy);
            }
            using (var w = pg.BeginTextImport(copy))
            {
                var line = new StringBuilder();
                while (r.More)
                {
                    int tok = r.B();
                    if (tok == 0xFD)
                    {
                        break;
                    }
                    if (tok != 0xD1)
                    {
                        throw new StubError(4804, "Unexpected token 0x" + tok.ToString("X2") + " in bulk load data.");
                    }
                    line.Clear();
                    var vals = new object[count];
                    for (int i = 0; i < count; i++) vals[i] = r.ReadValue(types[i], true);
                    for (int k = 0; k < use.Count; k++)
                    {
                        if (k > 0) line.Append('\t');
                        line.Append(CopyText(vals[use[k]]));
                    }
                    line.Append('\n');
                    w.Write(line.ToString());
                    n++;
                }
            }
            o.Done(0xFD, 0x10, 0xF0, n);
        }
        catch (Exception e)
        {
            WriteError(e);
            o.Done(0xFD, 2, 0, 0);
        }
        bulk = null;
    }

    static string CopyText(object v)
    {
        switch (v)
        {
            case null:
                return "\\N";
            case bool b:
                return b ? "t" : "f";
            case DateTime d:
                return d.ToString("yyyy-MM-dd HH:mm:ss.fffffff", System.Globalization.CultureInfo.InvariantCulture);
            case DateTimeOffset d:
                return d.ToString("yyyy-MM-dd HH:mm:ss.fffffffzzz", System.Globalization.CultureInfo.InvariantCulture);
            case byte[] b:
                return "\\\\x" + Convert.ToHexString(b);
        }
        string s = ToText(v);
        return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
    }
}
