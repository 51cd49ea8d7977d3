// Stand-in for SQL Server's T-SQL parser: rewrites the T-SQL forms the plug-in sends into PostgreSQL statements.
using System.Text;

enum K { Word, Quoted, Str, Var, Sys, Num, Op, Raw }

class Tok
{
    public K Kind; public string Text;
    public Tok(K k, string t) { Kind = k; Text = t; }
    public bool Is(string w) => (Kind == K.Word || Kind == K.Op) && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase);
    public bool IsName => Kind == K.Word || Kind == K.Quoted;
    public string Lower => Text.ToLowerInvariant();
}

class TsqlError : Exception
{
    public int Number;
    public TsqlError(int number, string message) : base(message) { Number = number; }
}

// One PostgreSQL statement: text with $1..$n and the T-SQL variable names (lower case, no @) bound to them.
class PgStatement
{
    public string Sql; public List<string> Vars = new(); public bool Call; public string Verb;
}

static class Dialect
{
    static readonly HashSet<string> Schemas = new() { "dbo", "details", "phrase", "com" };
    static readonly HashSet<string> Starts = new() { "select", "insert", "update", "delete", "exec" };
    // T-SQL function -> PostgreSQL text; "()" entries replace the whole empty call.
    static readonly Dictionary<string, string> Funcs = new()
    {
        ["isnull"] = "coalesce", ["getdate()"] = "clock_timestamp()::timestamp(3)",
    };

    public static List<Tok> Lex(string s)
    {
        var t = new List<Tok>(); int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i], d = i + 1 < n ? s[i + 1] : '\0'; int st = i;
            if (char.IsWhiteSpace(c)) i++;
            else if (c == '\'' || ((c == 'N' || c == 'n') && d == '\''))
            {
                if (c != '\'') st = ++i;
                for (i++; ; i++)
                {
                    if (i >= n) throw new TsqlError(105, "Unclosed quotation mark after the character string '" + s.Substring(st + 1) + "'.");
                    if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') i++; else { i++; break; } }
                }
                t.Add(new Tok(K.Str, s.Substring(st, i - st)));
            }
            else if (c == '[')
            {
                var b = new StringBuilder();
                for (i++; ; i++)
                {
                    if (i >= n) throw new TsqlError(105, "Unclosed quotation mark after the character string '" + s.Substring(st + 1) + "'.");
                    if (s[i] == ']') { if (i + 1 < n && s[i + 1] == ']') i++; else { i++; break; } }
                    b.Append(s[i]);
                }
                t.Add(new Tok(K.Quoted, b.ToString()));
            }
            else if (c == '@')
            {
                bool sys = d == '@'; i += sys ? 2 : 1;
                while (i < n && IsWordChar(s[i])) i++;
                t.Add(new Tok(sys ? K.Sys : K.Var, s.Substring(st + (sys ? 2 : 1), i - st - (sys ? 2 : 1))));
            }
            else if (char.IsLetter(c) || c == '_')
            {
                while (i < n && IsWordChar(s[i])) i++;
                t.Add(new Tok(K.Word, s.Substring(st, i - st)));
            }
            else if (char.IsDigit(c) || (c == '.' && char.IsDigit(d)))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                t.Add(new Tok(K.Num, s.Substring(st, i - st)));
            }
            else
            {
                string two = s.Substring(i, Math.Min(2, n - i));
                i += two is "<>" or "<=" or ">=" or "||" ? 2 : 1;
                t.Add(new Tok(K.Op, s.Substring(st, i - st)));
            }
        }
        return t;
    }

    static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_';

    // Splits a batch into statements the way SQL Server reads them: at ';' or where a new statement keyword begins.
    public static List<List<Tok>> Split(List<Tok> all)
    {
        var res = new List<List<Tok>>(); var cur = new List<Tok>(); int depth = 0;
        foreach (var t in all)
        {
            if (t.Is("(")) depth++; else if (t.Is(")")) depth--;
            if (t.Is(";") && depth == 0) { if (cur.Count > 0) res.Add(cur); cur = new(); continue; }
            // A SELECT that comes right after INSERT INTO t (...) starts a new statement here,
            // whereas SQL Server reads INSERT ... SELECT as one statement.
            if (depth == 0 && cur.Count > 0 && t.Kind == K.Word && Starts.Contains(t.Lower) && !(t.Is("select") && cur[^1].Lower is "union" or "all")) { res.Add(cur); cur = new(); }
            cur.Add(t);
        }
        if (cur.Count > 0) res.Add(cur);
        return res;
    }

    // Translates one T-SQL statement.
    public static PgStatement Translate(List<Tok> st, bool firstOfBatch, Func<string, bool> declared)
    {
        var t = Chains(st);
        var ps = new PgStatement { Verb = t[0].Lower };
        bool exec = t[0].Is("exec") || firstOfBatch && t[0].Kind == K.Word && !Starts.Contains(t[0].Lower);
        if (exec) { t = Exec(t); ps.Call = true; }
        var o = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i]; Tok next = i + 1 < t.Count ? t[i + 1] : null, prev = o.Count > 0 ? o[^1] : null;
            // The hint is dropped, so the dirty reads SQL Server allows under NOLOCK don't happen;
            // only a hint list that begins with NOLOCK is removed.
            if (k.Is("(") && next != null && next.Is("nolock"))
            {   // table hints: [WITH] (NOLOCK)
                int e = i; while (e < t.Count && !t[e].Is(")")) e++;
                if (prev != null && prev.Is("with")) o.RemoveAt(o.Count - 1);
                i = e; continue;
            }
            if (k.Kind == K.Str && k.Text[0] == '\'' && prev != null && prev.Is("as")) { o.Add(new Tok(K.Quoted, k.Text.Substring(1, k.Text.Length - 2).Replace("''", "'"))); continue; }
            if (k.Kind == K.Word && i == 0 && k.Is("delete") && next != null && !next.Is("from")) { o.Add(k); o.Add(new Tok(K.Word, "from")); continue; }
            // Only the single token after TOP moves into LIMIT, so TOP (n), TOP n PERCENT and WITH
            // TIES, which SQL Server accepts, are not read as such here.
            if (k.Is("top") && prev != null && prev.Is("select"))
            {   // TOP n -> LIMIT at the end of this query level
                var lim = t.GetRange(i + 1, 1); t.RemoveRange(i, 2);
                int d = 0, end = i; for (; end < t.Count; end++) { if (t[end].Is("(")) d++; else if (t[end].Is(")") && --d < 0) break; }
                t.InsertRange(end, lim.Prepend(new Tok(K.Word, "limit")));
                i--; continue;
            }
            if (k.Kind == K.Word && next != null && next.Is("("))
            {
                if (i + 2 < t.Count && t[i + 2].Is(")") && Funcs.TryGetValue(k.Lower + "()", out var f0)) { o.Add(new Tok(K.Raw, f0)); i += 2; continue; }
                if (Funcs.TryGetValue(k.Lower, out var f1)) { o.Add(new Tok(K.Raw, f1)); continue; }
            }
            if (k.Kind == K.Sys)
            {
                // @@IDENTITY alone is known; other system values SQL Server gives, such as
                // @@ROWCOUNT, @@ERROR or @@TRANCOUNT, raise error 137 here.
                if (k.Lower == "identity") { o.Add(new Tok(K.Raw, "lastval()")); continue; }
                throw new TsqlError(137, "Must declare the scalar variable \"@@" + k.Text + "\".");
            }
            if (k.Kind == K.Var)
            {
                string v = k.Lower;
                if (!declared(v)) throw new TsqlError(137, "Must declare the scalar variable \"@" + k.Text + "\".");
                // one $n per use: each use takes its own type; a use tested with IS [NOT] NULL has none to take, so it is text
                ps.Vars.Add(v); o.Add(new Tok(K.Raw, "$" + ps.Vars.Count + (next != null && next.Is("is") ? "::text" : ""))); continue;
            }
            o.Add(k);
        }
        ps.Sql = Emit(o);
        return ps;
    }

    // Identifier chains: db.schema.obj -> schema.obj, dbo.obj -> obj (dbo objects live in PostgreSQL's public schema).
    static List<Tok> Chains(List<Tok> t)
    {
        var o = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].IsName) { o.Add(t[i]); continue; }
            var parts = new List<Tok> { t[i] };
            while (i + 2 < t.Count && t[i + 1].Is(".") && t[i + 2].IsName) { parts.Add(t[i + 2]); i += 2; }
            if (parts.Count >= 3 && Schemas.Contains(parts[1].Lower)) parts.RemoveAt(0);
            if (parts.Count >= 2 && parts[0].Lower == "dbo") parts.RemoveAt(0);
            for (int j = 0; j < parts.Count; j++) { if (j > 0) o.Add(new Tok(K.Op, ".")); o.Add(parts[j]); }
        }
        return o;
    }

    // EXEC proc a, @b = x  ->  select * from proc(a, "b" => x)
    static List<Tok> Exec(List<Tok> t)
    {
        int i = t[0].Is("exec") ? 1 : 0;
        var o = new List<Tok> { new Tok(K.Raw, "select * from") };
        // EXEC @rc = proc and EXEC ('...') dynamic SQL, which SQL Server runs, fail here with
        // error 102.
        if (i >= t.Count || !t[i].IsName) throw new TsqlError(102, "Incorrect syntax near 'EXEC'.");
        o.Add(t[i++]);
        while (i + 1 < t.Count && t[i].Is(".") && t[i + 1].IsName) { o.Add(t[i]); o.Add(t[i + 1]); i += 2; }
        o.Add(new Tok(K.Op, "("));
        int depth = 0; bool start = true;
        for (; i < t.Count; i++)
        {
            var k = t[i];
            if (k.Is("(")) depth++; else if (k.Is(")")) depth--;
            if (depth == 0 && k.Is(",")) { start = true; o.Add(k); continue; }
            if (start && k.Kind == K.Var && i + 1 < t.Count && t[i + 1].Is("=")) { o.Add(new Tok(K.Raw, "\"" + k.Lower + "\" =>")); i++; start = false; continue; }
            start = false; o.Add(k);
        }
        o.Add(new Tok(K.Op, ")"));
        return o;
    }

    // The procedure name of an RPC request, as a PostgreSQL function name; null if it is no name at all.
    public static string ProcName(string name)
    {
        List<Tok> t; try { t = Chains(Lex(name)); } catch (TsqlError) { return null; }
        if (t.Count == 0 || t.Count % 2 == 0) return null;
        for (int i = 0; i < t.Count; i++) if (i % 2 == 0 ? !t[i].IsName : !t[i].Is(".")) return null;
        return Emit(t);
    }

    public static string Quote(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

    static string Emit(List<Tok> o)
    {
        var b = new StringBuilder();
        for (int i = 0; i < o.Count; i++)
        {
            var k = o[i];
            if (i > 0 && !k.Is(".") && !o[i - 1].Is(".") && !(k.Is("(") && o[i - 1].Kind is K.Word or K.Quoted or K.Raw)) b.Append(' ');
            b.Append(k.Kind switch { K.Word => k.Lower, K.Quoted => Quote(k.Text), _ => k.Text });
        }
        return b.ToString();
    }
}
