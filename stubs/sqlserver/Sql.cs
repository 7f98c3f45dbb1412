// Stand-in for SQL Server, used because no SQL Server is available here.
// T-SQL tokenizer, statement splitter and translator to PostgreSQL.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStub;

enum TK
{
    Word,
    Var,
    Str,
    Num,
    Sym,
    QId,
}

sealed class Tok
{
    public TK K;
    public string S;
    public int Pos;
    public int End;

    public string L => K == TK.Word || K == TK.Var ? S.ToLowerInvariant() : null;

    public bool Is(string w) => (K == TK.Word && string.Equals(S, w, StringComparison.OrdinalIgnoreCase)) || (K == TK.Sym && S == w);

    public bool IsName => K == TK.Word || K == TK.QId;
}

abstract class Stmt
{
}

sealed class Simple : Stmt
{
    public List<Tok> T;
}

sealed class Block : Stmt
{
    public List<Stmt> L = new List<Stmt>();
}

sealed class Cond : Stmt
{
    public List<Tok> C;
    public Stmt Then;
    public Stmt Else;
    public bool Loop;
}

sealed class ProcDef : Stmt
{
    public string Name;
    public string Params;
    public string Body;
    public string Db;
}

static class Sql
{
    static readonly HashSet<string> StartKw = new HashSet<string>
    {
        "select", "insert", "update", "delete", "truncate", "drop", "create", "alter", "exec", "execute", "set", "declare",
        "print", "return", "while", "if", "begin", "end", "else", "dbcc", "use", "raiserror", "commit", "rollback", "save",
        "break", "continue", "grant", "open", "close", "fetch", "deallocate", "goto",
    };

    public static List<Tok> Lex(string s)
    {
        var r = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            int st = i;
            if (char.IsWhiteSpace(c))
            {
                i++;
                continue;
            }
            if (c == '-' && i + 1 < n && s[i + 1] == '-')
            {
                while (i < n && s[i] != '\n') i++;
                continue;
            }
            if (c == '/' && i + 1 < n && s[i + 1] == '*')
            {
                // SQL Server allows block comments to nest, so a comment inside a comment ends
                // only at its matching close; this lexer ends the comment at the first close it
                // finds, and any text after that is lexed as code.
                int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = e < 0 ? n : e + 2;
                continue;
            }
            var t = new Tok { Pos = st };
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
            {
                if (c != '\'') i++;
                var sb = new StringBuilder();
                i++;
                while (i < n)
                {
                    if (s[i] == '\'')
                    {
                        if (i + 1 < n && s[i + 1] == '\'')
                        {
                            sb.Append('\'');
                            i += 2;
                            continue;
                        }
                        i++;
                        break;
                    }
                    sb.Append(s[i++]);
                }
                t.K = TK.Str;
                t.S = sb.ToString();
            }
            else if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                var sb = new StringBuilder();
                i++;
                while (i < n)
                {
                    if (s[i] == close)
                    {
                        if (i + 1 < n && s[i + 1] == close)
                        {
                            sb.Append(close);
                            i += 2;
                            continue;
                        }
                        i++;
                        break;
                    }
                    sb.Append(s[i++]);
                }
                t.K = TK.QId;
                t.S = sb.ToString();
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                {
                    i += 2;
                    while (i < n && Uri.IsHexDigit(s[i])) i++;
                }
                else
                {
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                    {
                        i += 2;
                        while (i < n && char.IsDigit(s[i])) i++;
                    }
                }
                t.K = TK.Num;
                t.S = s.Substring(st, i - st);
            }
            else if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
            {
                i++;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '@' || s[i] == '$')) i++;
                t.K = c == '@' ? TK.Var : TK.Word;
                t.S = s.Substring(st, i - st);
            }
            else
            {
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two == "<>" || two == "!=" || two == ">=" || two == "<=" || two == "!<" || two == "!>" || two == "::" || two == "||")
                {
                    i += 2;
                }
                else
                {
                    i++;
                }
                t.K = TK.Sym;
                t.S = s.Substring(st, i - st);
            }
            t.End = i;
            r.Add(t);
        }
        return r;
    }

    // ---- statement structure ----

    public static List<Stmt> Parse(List<Tok> t, string src)
    {
        int p = 0;
        var r = new List<Stmt>();
        while (true)
        {
            var s = ParseOne(t, ref p, src);
            if (s == null)
            {
                break;
            }
            r.Add(s);
        }
        return r;
    }

    static bool Kw(List<Tok> t, int p, string w) => p < t.Count && t[p].Is(w);

    static Stmt ParseOne(List<Tok> t, ref int p, string src)
    {
        while (p < t.Count && t[p].Is(";")) p++;
        if (p >= t.Count || t[p].Is("end") || t[p].Is("else"))
        {
            return null;
        }
        if (t[p].Is("begin") && !Kw(t, p + 1, "tran") && !Kw(t, p + 1, "transaction") && !Kw(t, p + 1, "distributed"))
        {
            p++;
            bool isTry = Kw(t, p, "try");
            if (isTry) p++;
            var b = new Block();
            while (true)
            {
                var s = ParseOne(t, ref p, src);
                if (s == null)
                {
                    break;
                }
                b.L.Add(s);
            }
            if (Kw(t, p, "end")) p++;
            if (isTry)
            {
                // begin try ... end try begin catch ... end catch: run the try part only
                if (Kw(t, p, "try")) p++;
                // SQL Server runs the CATCH block when an error occurs in the TRY block; this stub
                // skips the CATCH block entirely, so its statements never run, even after an
                // error.
                if (Kw(t, p, "begin") && Kw(t, p + 1, "catch"))
                {
                    int depth = 0;
                    for (; p < t.Count; p++)
                    {
                        if (t[p].Is("begin")) depth++;
                        if (t[p].Is("end") && --depth == 0)
                        {
                            p += 2;
                            break;
                        }
                    }
                }
            }
            return b;
        }
        if (t[p].Is("if") || t[p].Is("while"))
        {
            var c = new Cond { Loop = t[p].Is("while") };
            p++;
            c.C = Collect(t, ref p, true);
            c.Then = ParseOne(t, ref p, src) ?? new Block();
            while (p < t.Count && t[p].Is(";")) p++;
            if (!c.Loop && Kw(t, p, "else"))
            {
                p++;
                c.Else = ParseOne(t, ref p, src) ?? new Block();
            }
            return c;
        }
        if ((t[p].Is("create") || t[p].Is("alter")) && (Kw(t, p + 1, "proc") || Kw(t, p + 1, "procedure")))
        {
            int q = p + 2;
            var name = new List<Tok>();
            while (q < t.Count && (t[q].IsName || t[q].Is(".")) && !(name.Count > 0 && t[q - 1].IsName && t[q].IsName))
            {
                name.Add(t[q++]);
            }
            int depth = 0, asAt = -1;
            for (int k = q; k < t.Count; k++)
            {
                if (t[k].Is("(")) depth++;
                else if (t[k].Is(")")) depth--;
                else if (depth == 0 && t[k].Is("as"))
                {
                    asAt = k;
                    break;
                }
            }
            var d = new ProcDef { Name = name.Last(x => x.IsName).S.ToLowerInvariant() };
            var parts = name.Where(x => x.IsName).ToList();
            if (parts.Count >= 2 && (name.Count(x => x.Is(".")) == 2 || !parts[0].S.Equals("dbo", StringComparison.OrdinalIgnoreCase)))
            {
                d.Db = parts[0].S.ToLowerInvariant();
            }
            int pe = asAt < 0 ? src.Length : t[asAt].Pos;
            int ps = q < t.Count ? t[q].Pos : src.Length;
            d.Params = ps < pe ? src.Substring(ps, pe - ps) : "";
            // SQL Server applies WITH RECOMPILE or WITH ENCRYPTION to the procedure; this stub
            // removes both options from the parameter text, so they have no effect.
            d.Params = Regex.Replace(d.Params, @"\bwith\s+(recompile|encryption)\b", "", RegexOptions.IgnoreCase);
            d.Body = asAt < 0 ? "" : src.Substring(t[asAt].End);
            p = t.Count;
            return d;
        }
        var list = Collect(t, ref p, false);
        return new Simple { T = list };
    }

    // Collects one statement (or an if/while condition) up to the start of the next statement.
    static List<Tok> Collect(List<Tok> t, ref int p, bool cond)
    {
        var r = new List<Tok>();
        int depth = 0, cases = 0;
        string first = cond ? "" : t[p].L ?? "";
        bool setSeen = false, selectSeen = false;
        while (p < t.Count)
        {
            var k = t[p];
            if (k.Is("("))
            {
                depth++;
            }
            else if (k.Is(")"))
            {
                if (depth == 0)
                {
                    break;
                }
                depth--;
            }
            else if (k.Is("case"))
            {
                cases++;
            }
            else if (k.Is("end") && cases > 0)
            {
                cases--;
            }
            else if (depth == 0 && cases == 0)
            {
                if (k.Is(";"))
                {
                    if (!cond) p++;
                    break;
                }
                if (k.K == TK.Word && StartKw.Contains(k.L) && (r.Count > 0 || cond))
                {
                    string prev = r.Count > 0 ? r[^1].L ?? "" : "";
                    bool ok = false;
                    if (k.L == "select" && !cond)
                    {
                        ok = prev == "union" || prev == "all" || prev == "except" || prev == "intersect"
                            || (first == "insert" && !selectSeen) || (first == "declare" && prev == "for");
                        selectSeen = true;
                    }
                    else if (k.L == "set" && first == "update" && !setSeen)
                    {
                        ok = true;
                        setSeen = true;
                    }
                    else if ((k.L == "exec" || k.L == "execute") && first == "insert")
                    {
                        ok = true;
                    }
                    else if ((k.L == "drop" || k.L == "set") && first == "alter" && r.Count > 2)
                    {
                        // alter table t drop column c / alter column c set ...
                        ok = true;
                    }
                    if (!ok)
                    {
                        break;
                    }
                }
            }
            r.Add(k);
            p++;
        }
        return r;
    }

    // ---- translation ----

    static readonly HashSet<string> Reserved = new HashSet<string>
    {
        "user", "order", "group", "desc", "asc", "select", "from", "where", "table", "column", "default", "check", "end",
        "limit", "offset", "all", "and", "or", "not", "null", "to", "as", "on", "in", "is", "primary", "references", "unique",
        "union", "when", "then", "else", "case", "both", "cast", "collate", "constraint", "create", "current_date",
        "current_user", "distinct", "do", "for", "foreign", "grant", "having", "into", "leading", "only", "returning",
        "some", "trailing", "true", "false", "using", "window", "with", "array", "any", "fetch", "except", "intersect",
    };

    static readonly HashSet<string> Hints = new HashSet<string>
    {
        "nolock", "readpast", "updlock", "rowlock", "holdlock", "tablock", "tablockx", "readuncommitted", "readcommitted",
        "paglock", "xlock", "serializable", "repeatableread", "nowait", "index",
    };

    public static string Ident(string s)
    {
        string l = s.ToLowerInvariant();
        if (Regex.IsMatch(l, "^[a-z_][a-z0-9_$]*$") && !Reserved.Contains(l))
        {
            return l;
        }
        return "\"" + l.Replace("\"", "\"\"") + "\"";
    }

    public static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

    // T-SQL type name (tokens) to a PostgreSQL type name.
    public static string MapType(List<Tok> t, int a, int b)
    {
        if (a >= b)
        {
            return "text";
        }
        string n = t[a].S.ToLowerInvariant();
        string args = "";
        if (a + 1 < b && t[a + 1].Is("("))
        {
            args = string.Concat(t.Skip(a + 1).Take(b - a - 1).Select(x => x.S));
        }
        if (args.Equals("(max)", StringComparison.OrdinalIgnoreCase))
        {
            return n.Contains("binary") ? "bytea" : "text";
        }
        switch (n)
        {
            // In SQL Server, datetime2 keeps up to seven fractional-second digits by default,
            // while datetime rounds to steps of about 3 ms. This stub gives both types millisecond
            // precision, so datetime2 values lose their finer digits and datetime values are not
            // rounded the way SQL Server rounds them.
            case "datetime": case "datetime2": return "timestamp(3)";
            case "smalldatetime": return "timestamp(0)";
            case "nvarchar": case "varchar": return "varchar" + args;
            case "nchar": case "char": return "char" + args;
            case "ntext": case "text": case "xml": return "text";
            // SQL Server's tinyint holds only 0 to 255; smallint accepts negative and larger
            // values, so out-of-range values that SQL Server would reject are stored here.
            case "tinyint": return "smallint";
            // SQL Server's bit holds only 0, 1 or null and turns any other nonzero value into 1;
            // smallint keeps the value as given, so a 5 stays 5 here.
            case "bit": return "smallint";
            case "money": return "numeric(19,4)";
            case "smallmoney": return "numeric(10,4)";
            // SQL Server treats float(n) with n from 1 to 24 as a 4-byte real; this stub maps
            // every float to double precision and drops the argument.
            case "float": return "double precision";
            case "image": case "varbinary": case "binary": return "bytea";
            case "uniqueidentifier": return "uuid";
            case "sysname": return "varchar(128)";
            case "int": return "integer";
            default: return n + args;
        }
    }

    static readonly HashSet<string> CurDbKw = new HashSet<string> { "exec", "execute", "from", "join", "into", "update", "table", "insert", "delete" };

    // Normalizes qualified names and drops table hints.
    public static List<Tok> Prepare(List<Tok> src)
    {
        var t = new List<Tok>();
        for (int i = 0; i < src.Count; i++)
        {
            var k = src[i];
            if (k.IsName && !CurDbKw.Contains(k.S.ToLowerInvariant()) && i + 2 < src.Count && src[i + 1].Is(".") && src[i + 2].Is(".") && i + 3 < src.Count && src[i + 3].IsName)
            {
                // db..name
                AddQualified(t, k, src[i + 3]);
                i += 3;
                continue;
            }
            if (k.IsName && i + 4 < src.Count && src[i + 1].Is(".") && src[i + 2].IsName && src[i + 2].S.Equals("dbo", StringComparison.OrdinalIgnoreCase)
                && src[i + 3].Is(".") && src[i + 4].IsName)
            {
                AddQualified(t, k, src[i + 4]);
                i += 4;
                continue;
            }
            if (k.IsName && k.S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 2 < src.Count && src[i + 1].Is(".")
                && (i == 0 || !src[i - 1].Is(".")))
            {
                i++;
                continue;
            }
            if (k.Is(".") && i + 1 < src.Count && src[i + 1].Is(".") && (t.Count == 0 || !t[^1].IsName || CurDbKw.Contains(t[^1].S.ToLowerInvariant())))
            {
                // ..name (current database)
                i++;
                continue;
            }
            // Locking hints change how SQL Server locks and reads rows; this stub drops the hint
            // tokens, so no hint changes locking or reading here.
            if ((k.Is("with") && i + 2 < src.Count && src[i + 1].Is("(") && src[i + 2].K == TK.Word && Hints.Contains(src[i + 2].L))
                || (k.Is("(") && i + 2 < src.Count && src[i + 1].K == TK.Word && Hints.Contains(src[i + 1].L) && src[i + 2].Is(")")
                    && t.Count > 0 && t[^1].IsName))
            {
                int j = k.Is("with") ? i + 1 : i;
                int d = 0;
                for (; j < src.Count; j++)
                {
                    if (src[j].Is("(")) d++;
                    if (src[j].Is(")") && --d == 0) break;
                }
                i = j;
                continue;
            }
            // This stub renames ISNULL to coalesce. SQL Server gives ISNULL the type of its first
            // argument, so ISNULL on a varchar(2) column with 'abcdef' as the fallback returns
            // 'ab'; coalesce here returns 'abcdef'.
            if (k.Is("isnull") && i + 1 < src.Count && src[i + 1].Is("("))
            {
                t.Add(new Tok { K = TK.Word, S = "coalesce", Pos = k.Pos, End = k.End });
                continue;
            }
            t.Add(k);
        }
        return t;
    }

    static void AddQualified(List<Tok> t, Tok db, Tok name)
    {
        string d = db.S.ToLowerInvariant();
        string n = name.S.ToLowerInvariant();
        if (n.StartsWith("sys") && (d == "master" || Regex.IsMatch(n, "^sys(objects|columns|types|files|databases)$")))
        {
            d = "stub_sys";
        }
        t.Add(new Tok { K = TK.Word, S = Ident(d), Pos = db.Pos, End = db.End });
        t.Add(new Tok { K = TK.Sym, S = ".", Pos = db.End, End = db.End });
        t.Add(name);
    }
}

// Renders a prepared token list as PostgreSQL text, resolving variables through the session.
sealed class Translator
{
    readonly List<Tok> t;
    readonly Func<Tok, string> varLit;
    readonly StringBuilder o = new StringBuilder();
    readonly List<(int depth, string lim)> limits = new List<(int, string)>();
    int depth;
    bool ddl;
    public readonly Dictionary<string, string> Aliases = new Dictionary<string, string>();

    public Translator(List<Tok> tokens, Func<Tok, string> varLit)
    {
        t = tokens;
        this.varLit = varLit;
    }

    public string Run()
    {
        if (t.Count == 0)
        {
            return "";
        }
        string first = t[0].L ?? "";
        ddl = first == "create" || first == "alter" || first == "declare";
        int start = 0;
        if (first == "select")
        {
            // select ... into x from ... -> create table x as select ...
            int d = 0;
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Is("(")) d++;
                else if (t[i].Is(")")) d--;
                else if (d == 0 && t[i].Is("into") && i + 1 < t.Count && t[i + 1].IsName)
                {
                    int e = i + 2;
                    while (e + 1 < t.Count && t[e].Is(".") && t[e + 1].IsName) e += 2;
                    string name = string.Join(".", t.Skip(i + 1).Take(e - i - 1).Where(x => x.IsName).Select(x => Sql.Ident(x.S)));
                    o.Append(name.StartsWith("\"#") ? "create temp table " : "create table ").Append(name).Append(" as ");
                    t.RemoveRange(i, e - i);
                    break;
                }
            }
        }
        else if (first == "delete" && t.Count > 1 && !t[1].Is("from"))
        {
            o.Append("delete from ");
            start = 1;
        }
        else if (first == "update")
        {
            FixUpdate();
        }
        else if (first == "alter" && t.Count > 3 && t[1].Is("table"))
        {
            FixAlter();
        }
        Emit(start, t.Count);
        foreach (var l in limits) o.Append(" limit ").Append(l.lim);
        if (first == "truncate")
        {
            o.Append(" restart identity");
        }
        return o.ToString();
    }

    void FixAlter()
    {
        // alter table t add a int, b int -> add a int, add b int; alter column c type -> alter column c type T
        int i = 3;
        while (i < t.Count && (t[i].IsName || t[i].Is(".")) && !t[i].Is("add") && !t[i].Is("alter") && !t[i].Is("drop")) i++;
        if (i < t.Count && t[i].Is("add"))
        {
            int d = 0;
            for (int k = i + 1; k < t.Count; k++)
            {
                if (t[k].Is("(")) d++;
                else if (t[k].Is(")")) d--;
                else if (d == 0 && t[k].Is(",") && k + 1 < t.Count && !t[k + 1].Is("add") && !t[k + 1].Is("constraint"))
                {
                    t.Insert(k + 1, new Tok { K = TK.Word, S = "add" });
                }
            }
        }
        else if (i + 2 < t.Count && t[i].Is("alter") && t[i + 1].Is("column"))
        {
            t.Insert(i + 3, new Tok { K = TK.Word, S = "type" });
        }
    }

    void FixUpdate()
    {
        // strip alias qualification from SET targets; rewrite "update a set ... from t a" to "update t a set ... from ..."
        int setAt = t.FindIndex(x => x.Is("set"));
        if (setAt < 0)
        {
            return;
        }
        int d = 0, fromAt = -1, whereAt = -1;
        for (int i = setAt + 1; i < t.Count; i++)
        {
            if (t[i].Is("(")) d++;
            else if (t[i].Is(")")) d--;
            else if (d == 0 && (i == setAt + 1 || t[i - 1].Is(",")) && fromAt < 0 && i + 3 < t.Count && t[i].IsName && t[i + 1].Is(".") && t[i + 3].Is("="))
            {
                t.RemoveRange(i, 2);
            }
            else if (d == 0 && t[i].Is("from") && fromAt < 0) fromAt = i;
            else if (d == 0 && t[i].Is("where") && whereAt < 0) whereAt = i;
        }
        if (fromAt < 0 || setAt != 2)
        {
            return;
        }
        string target = t[1].S.ToLowerInvariant();
        int end = whereAt < 0 ? t.Count : whereAt;
        // find "tbl alias" or "tbl as alias" item at depth 0 in the FROM list
        d = 0;
        for (int i = fromAt + 1; i < end; i++)
        {
            if (t[i].Is("(")) d++;
            else if (t[i].Is(")")) d--;
            if (d != 0 || !t[i].IsName || t[i].S.ToLowerInvariant() != target || i == fromAt + 1)
            {
                continue;
            }
            int a = t[i - 1].Is("as") ? i - 1 : i;
            int tb = a - 1;
            if (!t[tb].IsName || (tb != fromAt + 1 && !t[tb - 1].Is(",")) || t[tb].Is("join"))
            {
                continue;
            }
            var item = t.GetRange(tb, i - tb + 1);
            bool onlyItem = tb == fromAt + 1 && (i + 1 >= end);
            if (onlyItem)
            {
                t.RemoveRange(fromAt, end - fromAt);
            }
            else if (tb == fromAt + 1 && i + 1 < end && t[i + 1].Is(","))
            {
                t.RemoveRange(tb, i - tb + 2);
            }
            else if (tb == fromAt + 1 && i + 1 < end && (t[i + 1].Is("join") || t[i + 1].Is("inner")))
            {
                // from t a join b on cond [where w] -> from b where cond and (w)
                int j = i + 1 + (t[i + 1].Is("inner") ? 1 : 0);
                int on = t.FindIndex(j, x => x.Is("on"));
                if (on < 0 || on > end)
                {
                    return;
                }
                var joined = t.GetRange(j + 1, on - j - 1);
                var onCond = t.GetRange(on + 1, end - on - 1);
                var rest = t.GetRange(end, t.Count - end);
                t.RemoveRange(fromAt + 1, t.Count - fromAt - 1);
                t.AddRange(joined);
                t.Add(new Tok { K = TK.Word, S = "where" });
                t.Add(new Tok { K = TK.Sym, S = "(" });
                t.AddRange(onCond);
                t.Add(new Tok { K = TK.Sym, S = ")" });
                if (rest.Count > 0)
                {
                    t.Add(new Tok { K = TK.Word, S = "and" });
                    t.Add(new Tok { K = TK.Sym, S = "(" });
                    t.AddRange(rest.Skip(1));
                    t.Add(new Tok { K = TK.Sym, S = ")" });
                }
            }
            else
            {
                t.RemoveRange(tb - 1, i - tb + 2);
            }
            t.RemoveAt(1);
            t.InsertRange(1, item);
            return;
        }
    }

    int Match(int i)
    {
        int d = 0;
        for (int k = i; k < t.Count; k++)
        {
            if (t[k].Is("(")) d++;
            else if (t[k].Is(")") && --d == 0) return k;
        }
        return t.Count;
    }

    void Sp()
    {
        if (o.Length > 0 && o[^1] != ' ' && o[^1] != '(' && o[^1] != '.')
        {
            o.Append(' ');
        }
    }

    void Emit(int a, int b)
    {
        for (int i = a; i < b; i++)
        {
            var k = t[i];
            string l = k.L;
            if (k.K == TK.Sym)
            {
                if (k.S == "(")
                {
                    depth++;
                }
                else if (k.S == ")")
                {
                    for (int j = limits.Count - 1; j >= 0; j--)
                    {
                        if (limits[j].depth == depth)
                        {
                            o.Append(" limit ").Append(limits[j].lim);
                            limits.RemoveAt(j);
                        }
                    }
                    depth--;
                }
                if (k.S == "." || k.S == ")" || k.S == ",")
                {
                    o.Append(k.S);
                }
                else
                {
                    Sp();
                    o.Append(k.S);
                }
                continue;
            }
            if (o.Length > 0 && o[^1] != '.') Sp();
            switch (k.K)
            {
                case TK.Str:
                    o.Append(Sql.Lit(k.S));
                    continue;
                case TK.Num:
                    o.Append(k.S.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? "'\\x" + k.S.Substring(2) + "'::bytea" : k.S);
                    continue;
                case TK.Var:
                    o.Append(varLit(k));
                    continue;
                case TK.QId:
                    o.Append(Sql.Ident(k.S));
                    continue;
            }
            bool call = i + 1 < b && t[i + 1].Is("(");
            if (l == "select")
            {
                o.Append(k.S);
                int j = i + 1;
                if (j < b && (t[j].Is("distinct") || t[j].Is("all")))
                {
                    o.Append(' ').Append(t[j].S);
                    j++;
                }
                if (j < b && t[j].Is("top"))
                {
                    string lim;
                    if (t[j + 1].Is("("))
                    {
                        int m = Match(j + 1);
                        var sub = new Translator(t.GetRange(j + 1, m - j), varLit);
                        sub.Emit(0, m - j);
                        lim = sub.o.ToString();
                        j = m + 1;
                    }
                    else
                    {
                        lim = t[j + 1].K == TK.Var ? varLit(t[j + 1]) : t[j + 1].S;
                        j += 2;
                    }
                    // SQL Server's TOP n PERCENT returns that share of the rows, and WITH TIES
                    // adds rows that tie with the last one; this stub drops both words, so TOP 10
                    // PERCENT yields at most 10 rows and tied rows beyond the limit are cut.
                    if (j < b && t[j].Is("percent")) j++;
                    if (j + 1 < b && t[j].Is("with") && t[j + 1].Is("ties")) j += 2;
                    limits.Add((depth, lim));
                }
                i = j - 1;
                continue;
            }
            if (l == "as" && i + 1 < b && (t[i + 1].IsName) && !(i + 2 < b && t[i + 2].Is("(")))
            {
                string alias = t[i + 1].S;
                if (alias.ToLowerInvariant() != alias)
                {
                    Aliases[alias.ToLowerInvariant()] = alias;
                }
            }
            if (l == "convert" && call)
            {
                int m = Match(i + 1);
                int c1 = -1, c2 = -1, d = 0;
                for (int j = i + 2; j < m; j++)
                {
                    if (t[j].Is("(")) d++;
                    else if (t[j].Is(")")) d--;
                    else if (d == 0 && t[j].Is(","))
                    {
                        if (c1 < 0) c1 = j;
                        else if (c2 < 0) c2 = j;
                    }
                }
                string type = Sql.MapType(t, i + 2, c1);
                string style = c2 > 0 ? t[c2 + 1].S : "";
                int ee = c2 > 0 ? c2 : m;
                // Only styles 112, 108, 102 and 111 become a formatted to_char; for any other
                // style, SQL Server formats the value by that style, while this stub ignores it
                // and emits a plain cast.
                string fmt = style == "112" ? "YYYYMMDD" : style == "108" ? "HH24:MI:SS" : style == "102" ? "YYYY.MM.DD" : style == "111" ? "YYYY/MM/DD" : null;
                o.Append(fmt != null ? "to_char(" : "cast(");
                depth++;
                Emit(c1 + 1, ee);
                depth--;
                o.Append(fmt != null ? ", '" + fmt + "')" : " as " + type + ")");
                i = m;
                continue;
            }
            if (l == "count" && call && !(Match(i + 1) + 1 < b && t[Match(i + 1) + 1].Is("over")))
            {
                int m = Match(i + 1);
                o.Append("cast(count");
                Emit(i + 1, m + 1);
                o.Append(" as integer)");
                i = m;
                continue;
            }
            if ((l == "datediff" || l == "dateadd" || l == "datepart" || l == "datename") && call && i + 3 < b && t[i + 2].K == TK.Word)
            {
                o.Append("stub_sys.").Append(l).Append("('").Append(t[i + 2].L).Append("'");
                depth++;
                i += 2;
                continue;
            }
            // SQL Server's SCOPE_IDENTITY reports only identity values from the current scope and
            // ignores those made in triggers; this stub uses lastval(), which reports the latest
            // sequence value of the session from any source.
            if ((l == "scope_identity" || l == "newid") && call)
            {
                o.Append(l == "newid" ? "gen_random_uuid()" : "lastval()");
                i += 2;
                continue;
            }
            if (l == "identity" && ddl)
            {
                o.Append("generated by default as identity");
                if (call) i = Match(i + 1);
                continue;
            }
            if ((l == "clustered" || l == "nonclustered") && ddl)
            {
                continue;
            }
            if (l == "on" && ddl && i + 1 < b && (t[i + 1].Is("primary") || (t[i + 1].K == TK.QId && t[i + 1].S.Equals("primary", StringComparison.OrdinalIgnoreCase))))
            {
                i++;
                continue;
            }
            if (l != null && TypeWords.Contains(l) && i > 0 && (GlobalTypes.Contains(l) || ddl || t[i - 1].Is("as")) && (t[i - 1].IsName || t[i - 1].K == TK.Var))
            {
                int e = i + 1;
                if (call) e = Match(i + 1) + 1;
                o.Append(Sql.MapType(t, i, e));
                i = e - 1;
                continue;
            }
            o.Append(k.S.StartsWith("#") ? Sql.Ident(k.S) : k.S);
        }
    }

    static readonly HashSet<string> TypeWords = new HashSet<string>
    {
        "datetime", "datetime2", "smalldatetime", "nvarchar", "nchar", "ntext", "tinyint", "bit", "money", "smallmoney",
        "image", "varbinary", "binary", "uniqueidentifier", "sysname", "float", "varchar", "char", "int", "xml",
    };

    static readonly HashSet<string> GlobalTypes = new HashSet<string>
    {
        "datetime", "datetime2", "smalldatetime", "nvarchar", "nchar", "ntext", "tinyint", "uniqueidentifier", "sysname",
    };
}
