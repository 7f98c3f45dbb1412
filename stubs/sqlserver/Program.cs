// Stand-in for SQL Server, used because no SQL Server is available here.
// Listens for TDS clients and runs their SQL on PostgreSQL (see README.md for settings).
using System.Net;
using System.Net.Sockets;

namespace SqlServerStub;

static class Program
{
    public static string PgConn;
    public static bool Trace;
    public static Dictionary<string, string> Logins = new Dictionary<string, string>();

    static void Main()
    {
        int port = int.TryParse(Environment.GetEnvironmentVariable("SQLSTUB_PORT"), out var p) ? p : 1433;
        PgConn = Environment.GetEnvironmentVariable("SQLSTUB_PG")
            ?? "Host=127.0.0.1;Port=5432;Username=datatrans_stub;Password=datatrans_stub;Database=datatrans_stub;Pooling=true";
        Trace = Environment.GetEnvironmentVariable("SQLSTUB_TRACE") == "1";
        string logins = Environment.GetEnvironmentVariable("SQLSTUB_LOGINS") ?? "logins.txt";
        foreach (var line in File.ReadAllLines(logins))
        {
            var f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length == 2 && !f[0].StartsWith("#"))
            {
                Logins[f[0].ToLowerInvariant()] = f[1];
            }
        }
        // Binds to loopback only, so remote clients cannot connect, unlike SQL Server, which by
        // default listens on all addresses once TCP is enabled.
        var l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            var c = l.AcceptTcpClient();
            c.NoDelay = true;
            var s = new Session(c);
            new Thread(s.Run) { IsBackground = true }.Start();
        }
    }
}
