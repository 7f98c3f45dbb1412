// Stand-in for SQL Server, used because no SQL Server is available here.
// TDS (MS-TDS) wire helpers: token writer, packet framing, type info and value decoding.
using System.Numerics;
using System.Text;

namespace SqlServerStub;

// One result column as sent in COLMETADATA. Kind: 0 nvarchar, 1 nchar, 2 intN, 3 numeric,
// 4 datetime, 5 bit, 6 float8, 7 varbinary(max), 8 float4. Len: chars for strings (-1 = max), bytes for ints.
sealed class OutCol
{
    public string Name;
    public int Kind;
    public int Len;
    public byte Prec;
    public byte Scale;
    public bool Ident;
    public bool Nullable = true;
}

// Client-side TYPE_INFO (RPC parameters, bulk load columns).
sealed class TypeInfo
{
    public byte T;
    public int Len;
    public byte Prec;
    public byte Scale;
    public bool Plp;
}

sealed class TdsOut
{
    /// <summary>
    /// Every string column gets this one fixed collation, unlike SQL Server, which sends each
    /// column's own collation.
    /// </summary>
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
    public MemoryStream Ms = new MemoryStream();

    public void B(int v) => Ms.WriteByte((byte)v);
    public void U16(int v) { B(v); B(v >> 8); }
    public void U32(long v) { for (int i = 0; i < 4; i++) B((int)(v >> (8 * i))); }
    public void U64(long v) { for (int i = 0; i < 8; i++) B((int)(v >> (8 * i))); }
    public void Raw(byte[] b) => Ms.Write(b, 0, b.Length);
    public void UStr(string s) => Raw(Encoding.Unicode.GetBytes(s));
    public void BVar(string s) { B(s.Length); UStr(s); }

    public void Done(int token, int status, int cmd, long count)
    {
        B(token);
        U16(status);
        U16(cmd);
        U64(count);
    }

    public void Error(int number, int cls, string msg, bool info = false)
    {
        if (msg.Length > 4000)
        {
            msg = msg.Substring(0, 4000);
        }
        B(info ? 0xAB : 0xAA);
        U16(4 + 1 + 1 + 2 + 2 * msg.Length + 1 + 2 * 4 + 1 + 4);
        U32(number);
        // The error state is always 1, the server name always STUB, the procedure name empty and
        // the line number 1, where SQL Server reports its own name and the actual procedure and
        // line.
        B(1);
        B(cls);
        U16(msg.Length);
        UStr(msg);
        BVar("STUB");
        B(0);
        U32(1);
    }

    public void Env(int type, string nv, string ov)
    {
        B(0xE3);
        U16(1 + 1 + 2 * nv.Length + 1 + 2 * ov.Length);
        B(type);
        BVar(nv);
        BVar(ov);
    }

    public void EnvBytes(int type, byte[] nv, byte[] ov)
    {
        B(0xE3);
        U16(1 + 1 + nv.Length + 1 + ov.Length);
        B(type);
        B(nv.Length);
        Raw(nv);
        B(ov.Length);
        Raw(ov);
    }

    public void LoginAck()
    {
        string prog = "Microsoft SQL Server";
        B(0xAD);
        U16(1 + 4 + 1 + 2 * prog.Length + 4);
        B(1);
        // The TDS version and the server version in this acknowledgement are fixed bytes, whatever
        // the login asked for, while SQL Server answers with the version it agreed on and its own
        // build.
        Raw(new byte[] { 0x74, 0, 0, 4 });
        BVar(prog);
        Raw(new byte[] { 10, 50, 0x06, 0x40 });
    }

    public void ColMeta(IList<OutCol> cols)
    {
        B(0x81);
        U16(cols.Count);
        foreach (var c in cols)
        {
            U32(0);
            U16((c.Nullable ? 1 : 0) | 0x04 | (c.Ident ? 0x10 : 0));
            // Only these kinds are described, and any other kind is sent as varbinary(max), where
            // SQL Server describes each column by its real type.
            switch (c.Kind)
            {
                case 0:
                case 1:
                    B(c.Kind == 0 ? 0xE7 : 0xEF);
                    U16(c.Len < 0 ? 0xFFFF : c.Len * 2);
                    Raw(Collation);
                    break;
                case 2: B(0x26); B(c.Len); break;
                case 3: B(0x6C); B(DecLen(c.Prec)); B(c.Prec); B(c.Scale); break;
                case 4: B(0x6F); B(8); break;
                case 5: B(0x68); B(1); break;
                case 6: B(0x6D); B(8); break;
                case 8: B(0x6D); B(4); break;
                default: B(0xA5); U16(0xFFFF); break;
            }
            BVar(c.Name);
        }
    }

    public static int DecLen(int prec) => prec <= 9 ? 5 : prec <= 19 ? 9 : prec <= 28 ? 13 : 17;

    void Plp(byte[] b)
    {
        if (b == null)
        {
            U64(-1);
            return;
        }
        U64(b.Length);
        if (b.Length > 0)
        {
            U32(b.Length);
            Raw(b);
        }
        U32(0);
    }

    public void Row(IList<OutCol> cols, object[] vals)
    {
        B(0xD1);
        for (int i = 0; i < cols.Count; i++)
        {
            var c = cols[i];
            object v = vals[i] is DBNull ? null : vals[i];
            switch (c.Kind)
            {
                case 0:
                case 1:
                    {
                        byte[] b = v == null ? null : Encoding.Unicode.GetBytes(Session.ToText(v));
                        if (c.Len < 0)
                        {
                            Plp(b);
                        }
                        else if (b == null)
                        {
                            U16(0xFFFF);
                        }
                        else
                        {
                            U16(b.Length);
                            Raw(b);
                        }
                        break;
                    }
                case 2:
                    if (v == null)
                    {
                        B(0);
                        break;
                    }
                    B(c.Len);
                    long l = Convert.ToInt64(v);
                    for (int k = 0; k < c.Len; k++) B((int)(l >> (8 * k)));
                    break;
                case 3:
                    if (v == null)
                    {
                        B(0);
                        break;
                    }
                    WriteDec(Convert.ToDecimal(v), c.Prec, c.Scale);
                    break;
                case 4:
                    if (v == null)
                    {
                        B(0);
                        break;
                    }
                    B(8);
                    WriteDateTime(ToDateTime(v));
                    break;
                case 5:
                    if (v == null)
                    {
                        B(0);
                        break;
                    }
                    B(1);
                    B(Convert.ToBoolean(v) ? 1 : 0);
                    break;
                case 6:
                case 8:
                    if (v == null)
                    {
                        B(0);
                        break;
                    }
                    if (c.Kind == 6)
                    {
                        B(8);
                        Raw(BitConverter.GetBytes(Convert.ToDouble(v)));
                    }
                    else
                    {
                        B(4);
                        Raw(BitConverter.GetBytes(Convert.ToSingle(v)));
                    }
                    break;
                default:
                    Plp(v == null ? null : v as byte[] ?? Encoding.UTF8.GetBytes(v.ToString()));
                    break;
            }
        }
    }

    static DateTime ToDateTime(object v) => v switch
    {
        DateTime d => d,
        DateOnly d => d.ToDateTime(TimeOnly.MinValue),
        DateTimeOffset d => d.LocalDateTime,
        _ => Convert.ToDateTime(v),
    };

    void WriteDateTime(DateTime d)
    {
        int days = (int)(d.Date - Base1900).TotalDays;
        long ticks = (long)Math.Round(d.TimeOfDay.Ticks / 10000.0 * 0.3);
        if (ticks >= 300L * 86400)
        {
            days++;
            ticks = 0;
        }
        U32(days);
        U32(ticks);
    }

    void WriteDec(decimal d, int prec, int scale)
    {
        int[] bits = decimal.GetBits(d);
        var mag = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
        int s = (bits[3] >> 16) & 0xFF;
        if (s < scale)
        {
            mag *= BigInteger.Pow(10, scale - s);
        }
        else if (s > scale)
        {
            var p = BigInteger.Pow(10, s - scale);
            mag = (mag + p / 2) / p;
        }
        int len = DecLen(prec);
        B(len);
        B(d < 0 ? 0 : 1);
        byte[] mb = mag.ToByteArray();
        for (int k = 0; k < len - 1; k++) B(k < mb.Length ? mb[k] : 0);
    }

    // Splits the buffered message into TDS packets and writes them.
    public void Send(Stream s, int packetSize, int type = 4)
    {
        byte[] data = Ms.ToArray();
        int max = packetSize - 8;
        int off = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n >= data.Length;
            // Every packet header gets the same fixed SPID bytes, unlike SQL Server, which puts
            // the session's own process id there.
            var hdr = new byte[] { (byte)type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x33, id++, 0 };
            s.Write(hdr, 0, 8);
            s.Write(data, off, n);
            off += n;
        } while (off < data.Length);
        s.Flush();
        Ms = new MemoryStream();
    }
}

sealed class TdsIn
{
    public byte[] Buf;
    public int P;

    public TdsIn(byte[] b, int p = 0)
    {
        Buf = b;
        P = p;
    }

    public bool More => P < Buf.Length;
    public int B() => Buf[P++];
    public int U16() { int v = Buf[P] | (Buf[P + 1] << 8); P += 2; return v; }
    public long U32() { long v = BitConverter.ToUInt32(Buf, P); P += 4; return v; }
    public long I64() { long v = BitConverter.ToInt64(Buf, P); P += 8; return v; }
    public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(Buf, P, r, 0, n); P += n; return r; }
    public string UStr(int chars) { var s = Encoding.Unicode.GetString(Buf, P, chars * 2); P += chars * 2; return s; }
    public string BVar() => UStr(B());

    // Skips ALL_HEADERS at the start of a batch, RPC or TM request.
    public void SkipAllHeaders()
    {
        if (Buf.Length >= 4)
        {
            long total = BitConverter.ToUInt32(Buf, 0);
            if (total >= 4 && total <= Buf.Length)
            {
                P = (int)total;
            }
        }
    }

    public TypeInfo ReadTypeInfo(bool bulk)
    {
        var t = new TypeInfo { T = (byte)B() };
        switch (t.T)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                t.Len = B();
                break;
            case 0x6A: case 0x6C:
                t.Len = B();
                t.Prec = (byte)B();
                t.Scale = (byte)B();
                break;
            case 0x29: case 0x2A: case 0x2B:
                t.Scale = (byte)B();
                break;
            case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                t.Len = U16();
                P += 5;
                t.Plp = t.Len == 0xFFFF;
                break;
            case 0xA5: case 0xAD:
                t.Len = U16();
                t.Plp = t.Len == 0xFFFF;
                break;
            case 0x23: case 0x63: case 0x22:
                t.Len = (int)U32();
                if (t.T != 0x22)
                {
                    P += 5;
                }
                if (bulk)
                {
                    int parts = B();
                    for (int i = 0; i < parts; i++) UStr(U16());
                }
                break;
            case 0xF1:
                if (B() != 0)
                {
                    BVar();
                    BVar();
                    UStr(U16());
                }
                t.Plp = true;
                break;
        }
        return t;
    }

    byte[] ReadPlp()
    {
        long total = I64();
        if (total == -1)
        {
            return null;
        }
        var ms = new MemoryStream();
        while (true)
        {
            int n = (int)U32();
            if (n == 0)
            {
                break;
            }
            ms.Write(Buf, P, n);
            P += n;
        }
        return ms.ToArray();
    }

    static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

    static object Str(byte t, byte[] b) => b == null ? null
        : t == 0xE7 || t == 0xEF || t == 0x63 || t == 0xF1 ? Encoding.Unicode.GetString(b)
        : t == 0xA5 || t == 0xAD || t == 0x22 ? b : Encoding.Latin1.GetString(b);

    long Int(int n)
    {
        long v = 0;
        for (int i = 0; i < n; i++) v |= (long)Buf[P + i] << (8 * i);
        P += n;
        return n == 8 ? v : n == 4 ? (int)v : n == 2 ? (short)v : v;
    }

    object DateTimeVal(int n)
    {
        if (n == 4)
        {
            int d = U16(), m = U16();
            return Base1900.AddDays(d).AddMinutes(m);
        }
        int days = (int)U32();
        long ticks = U32();
        return Base1900.AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3));
    }

    long Time(int scale)
    {
        int n = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
        long v = Int(n);
        if (n == 3) v &= 0xFFFFFF;
        for (int i = scale; i < 7; i++) v *= 10;
        return v;
    }

    DateTime Date() => new DateTime(1, 1, 1).AddDays(Int(3) & 0xFFFFFF);

    public object ReadValue(TypeInfo t, bool bulk)
    {
        if (t.Plp)
        {
            return Str(t.T, ReadPlp());
        }
        switch (t.T)
        {
            case 0x1F: return null;
            case 0x30: return B();
            case 0x32: return B() != 0;
            case 0x34: return (short)Int(2);
            case 0x38: return (int)Int(4);
            case 0x7F: return Int(8);
            case 0x3B: { var f = BitConverter.ToSingle(Buf, P); P += 4; return f; }
            case 0x3E: { var f = BitConverter.ToDouble(Buf, P); P += 8; return f; }
            case 0x3D: return DateTimeVal(8);
            case 0x3A: return DateTimeVal(4);
            case 0x3C: return Money(8);
            case 0x7A: return Money(4);
        }
        if (t.T == 0x23 || t.T == 0x63 || t.T == 0x22)
        {
            if (bulk)
            {
                int tp = B();
                if (tp == 0)
                {
                    return null;
                }
                P += tp + 8;
            }
            long len = U32();
            return len == 0xFFFFFFFF ? null : Str(t.T, Bytes((int)len));
        }
        if (t.T == 0xA7 || t.T == 0xAF || t.T == 0xE7 || t.T == 0xEF || t.T == 0xA5 || t.T == 0xAD)
        {
            int len = U16();
            return len == 0xFFFF ? null : Str(t.T, Bytes(len));
        }
        int n = B();
        if (n == 0)
        {
            return null;
        }
        switch (t.T)
        {
            case 0x26: return n == 1 ? (long)B() : Int(n);
            case 0x68: return B() != 0;
            case 0x6D:
                {
                    object f = n == 4 ? BitConverter.ToSingle(Buf, P) : BitConverter.ToDouble(Buf, P);
                    P += n;
                    return f;
                }
            case 0x6E: return Money(n);
            case 0x6F: return DateTimeVal(n);
            case 0x24: return new Guid(Bytes(16));
            case 0x6A:
            case 0x6C:
                {
                    // SqlClient's bulk load writes 16 magnitude bytes whatever the length byte says
                    int sign = B();
                    var mag = new BigInteger(Bytes(bulk ? 16 : n - 1), true);
                    decimal d = (decimal)mag / (decimal)BigInteger.Pow(10, t.Scale);
                    return sign == 0 ? -d : d;
                }
            case 0x28: return Date();
            case 0x29: return new TimeSpan(Time(t.Scale));
            case 0x2A:
                {
                    long tm = Time(t.Scale);
                    return Date().AddTicks(tm);
                }
            case 0x2B:
                {
                    long tm = Time(t.Scale);
                    var d = Date().AddTicks(tm);
                    int off = (short)U16();
                    return new DateTimeOffset(d, TimeSpan.Zero).ToOffset(TimeSpan.FromMinutes(off));
                }
        }
        P += n;
        return null;
    }

    decimal Money(int n)
    {
        long v;
        if (n == 4)
        {
            v = (int)Int(4);
        }
        else
        {
            long hi = (int)Int(4);
            long lo = (uint)Int(4);
            v = (hi << 32) | lo;
        }
        return v / 10000m;
    }
}
