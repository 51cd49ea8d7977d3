// Stand-in for SQL Server: listens on 127.0.0.1 (port from env POS_MOVE_DB_PORT, default 11433), speaks TDS 7.4 to
// SqlClient and hands the work to PostgreSQL (env POS_MOVE_PG), one PostgreSQL connection per client connection.
//
// Convention for the PostgreSQL side (src/Database follows it):
// - Everything is created in lower case (the stand-in folds unquoted and [bracketed] T-SQL names to lower case).
//   dbo objects live in schema public ("dbo." and the database part of three-part names are dropped); details,
//   phrase and com are PostgreSQL schemas of those names.
// - Every procedure is a PostgreSQL FUNCTION (never a PROCEDURE) of the same name, with parameters named like the
//   T-SQL parameters without '@' (no prefix), returning TABLE(...)/SETOF for the rows it selects, void otherwise.
//   EXEC proc a, @b = x and CommandType.StoredProcedure become `select * from proc(a, "b" => x)`: stored-procedure
//   calls pass every parameter by name, so give the function parameters DEFAULTs where callers may omit them.
//   A function returning void sends no result set. One result set per procedure.
// - Result column names go to the client as PostgreSQL names them; a lower-case name takes the spelling the request
//   text gives it (SELECT 0 AS ID returns "ID"). A function may quote mixed-case names in RETURNS TABLE.
// - bit is boolean. The stand-in installs, once per database: an implicit cast int -> boolean (so is_x = 1 and
//   SET is_x = 0 work) and an operator + (text, text) for T-SQL string concatenation.
// - Parameters: int/decimal values are bound with their types in plain statements; strings, datetimes and bits
//   (and every argument of a procedure call) are bound untyped, so PostgreSQL takes them as the type the context
//   wants (an nvarchar parameter compared with an int column works).
// - @@IDENTITY is lastval(); GETDATE() is clock_timestamp(); ISNULL is coalesce.
// - A function raising an exception is an error the client sees as a SqlException with the exception's message.
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;

static class Program
{
    public static string PgConnection;

    static void Main()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        int port = int.TryParse(Environment.GetEnvironmentVariable("POS_MOVE_DB_PORT"), out var p) ? p : 11433;
        var cs = new NpgsqlConnectionStringBuilder(Environment.GetEnvironmentVariable("POS_MOVE_PG") ?? "Host=127.0.0.1;Port=55432;Username=postgres;Database=pos_move") { Pooling = false };
        PgConnection = cs.ConnectionString;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.Error.WriteLine($"sql server stand-in on 127.0.0.1:{port} -> {cs.Host}:{cs.Port}/{cs.Database}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => { using (client) new Session(client).Run(); }) { IsBackground = true }.Start();
        }
    }
}
