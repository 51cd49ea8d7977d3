// Stand-in for one SQL Server session: login, SQL batches, RPC calls and transactions of one client, run on PostgreSQL.
using System.Globalization;
using System.Net.Sockets;
using Npgsql;
using NpgsqlTypes;

/// <summary>
/// Serves one client connection: it answers the pre-login, opens a PostgreSQL connection at login,
/// then reads TDS messages and dispatches SQL batches, RPC calls and transaction requests,
/// answering each handled message with one reply built in a TdsWriter. Batches and sp_executesql
/// text are translated and run statement by statement, stopping at the first error. Inside a
/// transaction each statement runs under a savepoint, so a failing statement undoes only its own
/// work.
/// </summary>
class Session
{
    // T-SQL string + and bit = int, installed once per database (the cast needs a superuser).
    static readonly string[] Setup = {
        @"DO $$BEGIN
IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
  CREATE FUNCTION public.tsql_concat(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1 || $2';
  CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = public.tsql_concat);
END IF; END$$",
        "UPDATE pg_cast SET castcontext = 'i' WHERE castsource = 'int4'::regtype AND casttarget = 'bool'::regtype AND castcontext <> 'i'" };
    // PostgreSQL SQLSTATE -> SQL Server error number.
    static readonly Dictionary<string, int> Numbers = new()
    {
        ["42P01"] = 208, ["42703"] = 207, ["42601"] = 102, ["42883"] = 2812, ["23505"] = 2627, ["23503"] = 547,
        ["23502"] = 515, ["22P02"] = 245, ["22012"] = 8134, ["22001"] = 8152, ["42804"] = 206, ["42725"] = 2812,
    };

    readonly TcpClient client; readonly Packets net; NpgsqlConnection pg;
    long tranId; bool inTran;
    Dictionary<string, string> names = new();   // lower-case name -> its spelling in the request text

    public Session(TcpClient c) { client = c; net = new Packets(c.GetStream()); }

    public void Run()
    {
        string who = client.Client.RemoteEndPoint?.ToString();
        try
        {
            if (net.Read() is not { Type: 0x12 }) return;
            net.Send(0x04, Prelogin());
            if (net.Read() is not { Type: 0x10 } login || !Login(login.Data, who)) return;
            while (net.Read() is { } m)
            {
                if ((m.Status & 0x08) != 0 && inTran) { inTran = false; Exec("ROLLBACK"); }   // reset of a pooled connection
                var w = new TdsWriter();
                switch (m.Type)
                {
                    case 0x01: Batch(m.Data, w); break;
                    case 0x03: Rpc(m.Data, w); break;
                    case 0x0E: Tran(m.Data, w); break;
                    case 0x06: w.Done(0xFD, 0x20, 0, 0); break;   // attention: work is done synchronously, just acknowledge
                    default: return;
                }
                net.Send(0x04, w.M.ToArray());
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine($"{who}: {e}"); }
        finally { pg?.Dispose(); }
    }

    static byte[] Prelogin()
    {
        // VERSION 16.0, ENCRYPTION = NOT_SUP, INSTOPT = "", MARS off
        var opts = new (int Token, byte[] Data)[] { (0, new byte[] { 16, 0, 0, 0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (4, new byte[] { 0 }) };
        var head = new MemoryStream(); var body = new MemoryStream(); int off = opts.Length * 5 + 1;
        foreach (var (t, d) in opts)
        {
            head.Write(new[] { (byte)t, (byte)(off >> 8), (byte)off, (byte)0, (byte)d.Length }); body.Write(d); off += d.Length;
        }
        head.WriteByte(0xFF); head.Write(body.ToArray());
        return head.ToArray();
    }

    bool Login(byte[] d, string who)
    {
        string Field(int at) => System.Text.Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);
        int size = BitConverter.ToInt32(d, 8) is int s and >= 512 and <= 32767 ? s : 4096;
        // The user name is only logged and no password is read, so every login succeeds once
        // PostgreSQL opens, unlike SQL Server, which checks credentials.
        string db = Field(68), user = Field(40);
        var w = new TdsWriter();
        try
        {
            pg = new NpgsqlConnection(Program.PgConnection); pg.Open();
            foreach (var sql in Setup)
                try { Exec(sql); } catch (PostgresException e) { if (e.SqlState is not ("42723" or "23505" or "XX000")) Console.Error.WriteLine($"setup: {e.MessageText}"); }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine($"connection {who}: {e.Message}");
            w.Message(0xAA, 4060, 20, $"Cannot open database \"{db}\" requested by the login: {e.Message}"); w.Done(0xFD, 2, 0, 0);
            net.Send(0x04, w.M.ToArray()); return false;
        }
        Console.Error.WriteLine($"connection {who}: user {user}, database {db}");
        // The requested database is only echoed here, while the session always uses the database
        // in Program.PgConnection; SQL Server switches to the requested one.
        w.EnvChange(1, db, "master");
        w.EnvChange(7, TdsWriter.Collation, Array.Empty<byte>());
        w.Sized(0xAD, () => { w.B(1); w.Bytes(new byte[] { 0x74, 0, 0, 4 }); w.BVar("Microsoft SQL Server"); w.Bytes(new byte[] { 16, 0, 0, 0 }); });
        w.EnvChange(4, size.ToString(), "4096");
        w.Done(0xFD, 0, 0, 0);
        net.Send(0x04, w.M.ToArray());
        net.Size = size;
        return true;
    }

    void Exec(string sql) { using var c = new NpgsqlCommand(sql, pg); c.ExecuteNonQuery(); }

    void Batch(byte[] d, TdsWriter w)
    {
        var r = new TdsReader(d); r.SkipAllHeaders();
        if (Run(r.Ucs2((d.Length - r.Pos) / 2), new(), w, false)) w.Final(); else w.Done(0xFD, 2, 0, 0);
    }

    void Rpc(byte[] d, TdsWriter w)
    {
        var r = new TdsReader(d); r.SkipAllHeaders();
        int len = r.U16(), procId = len == 0xFFFF ? r.U16() : 0;
        string proc = procId == 0 ? r.Ucs2(len) : "";
        r.U16();
        bool ok = false;
        try
        {
            var ps = new List<(string Name, object Value)>();
            // Each parameter's status byte is skipped, so output parameters are never sent back,
            // unlike SQL Server, which returns them.
            while (!r.End && r.Pos < d.Length) { string name = r.BVar(); r.B(); ps.Add((name, r.Value())); }
            if (procId == 10 || proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                ok = Run(ps.Count > 0 ? ps[0].Value as string ?? "" : "", Vars(ps.Skip(2)), w, true);
            else
            {
                string fn = procId == 0 ? Dialect.ProcName(proc) : null;
                // Of the numbered system procedures only 10 (sp_executesql) is served, while SQL
                // Server also runs others, such as sp_prepare.
                if (fn == null) throw new TsqlError(2812, $"Could not find stored procedure '{(procId == 0 ? proc : "#" + procId)}'.");
                var vars = Vars(ps); var st = new PgStatement { Call = true, Verb = "exec" };
                var args = ps.Select((p, i) => { string k = Key(p.Name, i); st.Vars.Add(k); return (p.Name == "" ? "" : Dialect.Quote(k) + " => ") + "$" + (i + 1); });
                st.Sql = $"select * from {fn}({string.Join(", ", args)})";
                names = new();
                ok = Statement(st, vars, w, true);
            }
        }
        catch (TsqlError e) { Error(w, e.Number, e.Message, proc); }
        // The return status is always 0, where SQL Server sends the procedure's RETURN value.
        if (ok) { w.B(0x79); w.U32(0); w.Done(0xFE, 0, 0, 0); } else w.Done(0xFE, 2, 0, 0);
    }

    static string Key(string name, int i) => name == "" ? "#" + i : name.TrimStart('@').ToLowerInvariant();

    static Dictionary<string, object> Vars(IEnumerable<(string Name, object Value)> ps)
    {
        var v = new Dictionary<string, object>(); int i = 0;
        foreach (var p in ps)
            if (!v.TryAdd(Key(p.Name, i++), p.Value))
                throw new TsqlError(134, $"The variable name '{p.Name}' has already been declared. Variable names must be unique within a query batch or stored procedure.");
        return v;
    }

    void Tran(byte[] d, TdsWriter w)
    {
        var r = new TdsReader(d); r.SkipAllHeaders();
        int type = r.U16();
        try
        {
            // Only begin, commit and rollback requests are served; SQL Server also handles others,
            // such as saving a transaction.
            if (type == 5)
            {
                if (!inTran) { Exec("BEGIN"); inTran = true; tranId++; }
                w.EnvChange(8, BitConverter.GetBytes(tranId), Array.Empty<byte>());
            }
            else if (type is 7 or 8)
            {
                if (!inTran) throw new TsqlError(type == 7 ? 3902 : 3903, $"The {(type == 7 ? "COMMIT" : "ROLLBACK")} TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                inTran = false;
                try { Exec(type == 7 ? "COMMIT" : "ROLLBACK"); }
                catch (PostgresException e) { Error(w, Number(e), e.MessageText, "COMMIT"); type = 8; }
                w.EnvChange(type == 7 ? 9 : 10, Array.Empty<byte>(), BitConverter.GetBytes(tranId));
            }
            else throw new TsqlError(3910, "This transaction request is not supported by this server.");
            w.Done(0xFD, 0, 0, 0);
        }
        catch (TsqlError e) { Error(w, e.Number, e.Message, "transaction request " + type); w.Done(0xFD, 2, 0, 0); }
    }

    // Translates and runs a T-SQL batch; stops at the first error (written as an ERROR token) and returns false.
    bool Run(string text, Dictionary<string, object> vars, TdsWriter w, bool inProc)
    {
        var stmts = new List<PgStatement>();
        try
        {
            var toks = Dialect.Lex(text);
            names = toks.Where(t => t.IsName).GroupBy(t => t.Lower).ToDictionary(g => g.Key, g => g.First().Text);
            var parts = Dialect.Split(toks);
            for (int i = 0; i < parts.Count; i++) if (Dialect.Translate(parts[i], i == 0, vars.ContainsKey) is { } s) stmts.Add(s);
        }
        catch (TsqlError e) { Error(w, e.Number, e.Message, text); return false; }
        foreach (var s in stmts) if (!Statement(s, vars, w, inProc)) return false;
        return true;
    }

    bool Statement(PgStatement s, Dictionary<string, object> vars, TdsWriter w, bool inProc)
    {
        int done = inProc ? 0xFF : 0xFD;
        using var cmd = new NpgsqlCommand(s.Sql, pg);
        foreach (var v in s.Vars) cmd.Parameters.Add(Param(vars[v], s.Call));
        try
        {
            if (inTran) Exec("SAVEPOINT tsql");
            using (var rd = cmd.ExecuteReader())
            {
                if (rd.FieldCount > 0 && !(rd.FieldCount == 1 && rd.GetDataTypeName(0) == "void")) w.Done(done, 0x11, 0xC1, Result(rd, w));
                else if (rd.RecordsAffected >= 0 && !s.Call) w.Done(done, 0x11, s.Verb switch { "insert" => 0xC3, "delete" => 0xC4, "update" => 0xC5, _ => 0 }, rd.RecordsAffected);
                else w.Done(done, 0x01, 0, 0);
            }
            if (inTran) Exec("RELEASE SAVEPOINT tsql");
            return true;
        }
        catch (Exception e) when (e is not IOException && (e is not NpgsqlException || e is PostgresException))
        {
            if (inTran) { Exec("ROLLBACK TO SAVEPOINT tsql"); Exec("RELEASE SAVEPOINT tsql"); }
            Error(w, Number(e), e is PostgresException pe ? pe.MessageText : e.Message, s.Sql);
            return false;
        }
    }

    static int Number(Exception e) => e is PostgresException pe && Numbers.TryGetValue(pe.SqlState, out int n) ? n : 50000;

    static void Error(TdsWriter w, int number, string message, string sql)
    {
        Console.Error.WriteLine($"error {number}: {message} | {sql.ReplaceLineEndings(" ")}");
        w.Message(0xAA, number, 16, message);
    }

    // Strings, dates and bits (and all procedure arguments) go untyped, so PostgreSQL converts them as the context needs.
    static NpgsqlParameter Param(object v, bool untyped)
    {
        if (v == null) return new NpgsqlParameter { Value = DBNull.Value, NpgsqlDbType = NpgsqlDbType.Unknown };
        if (!untyped && v is int or decimal) return new NpgsqlParameter { Value = v };
        string s = v switch
        {
            DateTime t => t.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
            bool b => b ? "1" : "0",
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => v.ToString(),
        };
        return new NpgsqlParameter { Value = s, NpgsqlDbType = NpgsqlDbType.Unknown };
    }

    // Reads the whole result (types and sizes follow the values), then writes COLMETADATA and the rows.
    long Result(NpgsqlDataReader rd, TdsWriter w)
    {
        int n = rd.FieldCount;
        var rows = new List<object[]>();
        while (rd.Read()) { var row = new object[n]; for (int i = 0; i < n; i++) row[i] = rd.IsDBNull(i) ? null : Plain(rd.GetValue(i)); rows.Add(row); }
        var schema = rd.GetColumnSchema();
        var cols = new List<(string, Col, int)>();
        for (int i = 0; i < n; i++)
        {
            string name = rd.GetName(i);
            if (name == "?column?") name = ""; else if (name == name.ToLowerInvariant() && names.TryGetValue(name, out var sp)) name = sp;
            Type t; try { t = rd.GetFieldType(i); } catch (Exception) { t = typeof(string); }
            var vals = rows.Select(r => r[i]).Where(x => x != null).ToList();
            int scale = 0;
            Col c = Type.GetTypeCode(t) switch
            {
                TypeCode.Int32 => Col.Int, TypeCode.Int64 => Col.BigInt,
                TypeCode.Boolean => Col.Bit, TypeCode.Decimal => Col.Decimal, TypeCode.DateTime => Col.DateTime,
                _ => t == typeof(DateOnly) ? Col.DateTime : Col.NVarChar,
            };
            if (c == Col.Decimal) scale = Math.Min(28, schema[i].NumericScale ?? vals.Select(v => (decimal.GetBits((decimal)v)[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max());
            if (c == Col.NVarChar)
            {
                foreach (var r in rows) if (r[i] != null && r[i] is not string) r[i] = Convert.ToString(r[i], CultureInfo.InvariantCulture);
                if (rows.Any(r => r[i] is string str && str.Length > 4000)) c = Col.NVarCharMax;
            }
            cols.Add((name, c, scale));
        }
        w.ColMetadata(cols);
        foreach (var r in rows) { w.B(0xD1); for (int i = 0; i < n; i++) w.Value(cols[i].Item2, cols[i].Item3, r[i]); }
        return rows.Count;
    }

    static object Plain(object v) => v switch
    {
        DateOnly d => d.ToDateTime(TimeOnly.MinValue),
        _ => v,
    };
}
