// Stand-in for SQL Server's TDS 7.4 wire format: packets, the token stream it sends, and the parameter values it reads.
using System.Buffers.Binary;
using System.Globalization;
using System.Numerics;
using System.Text;

/// <summary>
/// Splits a TDS message into packets with an 8-byte header and joins them back, builds a response
/// token stream in memory with TdsWriter for Packets.Send, and reads RPC parameters from a received
/// payload with TdsReader.
/// </summary>
class Packets
{
    readonly Stream s; byte packetId;
    public int Size = 4096;
    public Packets(Stream s) { this.s = s; }

    // One message: (type, status of its first packet, payload); null when the client has gone.
    public (byte Type, byte Status, byte[] Data)? Read()
    {
        var ms = new MemoryStream(); byte type = 0, status = 0, first = 0; bool start = true;
        do
        {
            var h = new byte[8];
            if (!Fill(h)) return null;
            type = h[0]; status = h[1]; if (start) { first = status; start = false; }
            var body = new byte[((h[2] << 8) | h[3]) - 8];
            if (!Fill(body)) return null;
            ms.Write(body);
        } while ((status & 1) == 0);
        return (type, first, ms.ToArray());
    }

    bool Fill(byte[] b)
    {
        for (int o = 0; o < b.Length;) { int n = s.Read(b, o, b.Length - o); if (n <= 0) return false; o += n; }
        return true;
    }

    public void Send(byte type, byte[] data)
    {
        int max = Size - 8, o = 0;
        do
        {
            int n = Math.Min(max, data.Length - o); var h = new byte[8];
            h[0] = type; h[1] = (byte)(o + n >= data.Length ? 1 : 0); h[2] = (byte)((n + 8) >> 8); h[3] = (byte)(n + 8); h[6] = ++packetId;
            s.Write(h); s.Write(data, o, n); o += n;
        } while (o < data.Length);
        s.Flush();
    }
}

enum Col { Int, BigInt, Bit, Decimal, DateTime, NVarChar, NVarCharMax }

class TdsWriter
{
    public readonly MemoryStream M = new();
    int lastDone = -1;
    // Cyrillic_General_CI_AS: VARCHAR values the client sends are in code page 1251.
    public static readonly byte[] Collation = { 0x19, 0x04, 0xD0, 0x00, 0x00 };

    public void B(int v) => M.WriteByte((byte)v);
    public void U16(int v) { B(v); B(v >> 8); }
    public void U32(long v) { U16((int)(v & 0xFFFF)); U16((int)(v >> 16)); }
    public void U64(long v) { U32(v & 0xFFFFFFFF); U32(v >> 32); }
    public void Bytes(byte[] b) => M.Write(b);
    public void BVar(string s) { B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    // A token with a USHORT length prefix written by the body.
    public void Sized(int token, Action body)
    {
        B(token); long at = M.Position; U16(0); body();
        long end = M.Position; M.Position = at; U16((int)(end - at - 2)); M.Position = end;
    }

    public void Done(int token, int status, int cmd, long count)
    {
        B(token); lastDone = (int)M.Position; U16(status); U16(cmd); U64(count);
    }

    // Clears DONE_MORE on the last DONE written, making it the final one.
    public void Final()
    {
        if (lastDone < 0) { Done(0xFD, 0, 0, 0); return; }
        var b = M.GetBuffer(); b[lastDone] &= 0xFE;
    }

    public void EnvChange(int type, byte[] nv, byte[] ov) => Sized(0xE3, () =>
    {
        B(type); B(nv.Length); Bytes(nv); B(ov.Length); Bytes(ov);
    });

    public void EnvChange(int type, string nv, string ov) => Sized(0xE3, () => { B(type); BVar(nv); BVar(ov); });

    public void Message(int token, int number, int cls, string text) => Sized(token, () =>
    {
        U32(number); B(1); B(cls); UsVar(text.Length > 4000 ? text.Substring(0, 4000) : text); BVar("POS_MOVE"); BVar(""); U32(1);
    });

    public void ColMetadata(List<(string Name, Col Type, int Scale)> cols)
    {
        B(0x81); U16(cols.Count);
        foreach (var (name, type, scale) in cols)
        {
            U32(0); U16(1);
            switch (type)
            {
                case Col.Int: B(0x26); B(4); break;
                case Col.BigInt: B(0x26); B(8); break;
                case Col.Bit: B(0x68); B(1); break;
                case Col.Decimal: B(0x6A); B(17); B(38); B(scale); break;
                case Col.DateTime: B(0x6F); B(8); break;
                case Col.NVarChar: B(0xE7); U16(8000); Bytes(Collation); break;
                case Col.NVarCharMax: B(0xE7); U16(0xFFFF); Bytes(Collation); break;
            }
            BVar(name);
        }
    }

    public void Value(Col type, int scale, object v)
    {
        bool nul = v == null || v is DBNull;
        switch (type)
        {
            case Col.Int: if (nul) B(0); else { B(4); U32(Convert.ToInt32(v)); } break;
            case Col.BigInt: if (nul) B(0); else { B(8); U64(Convert.ToInt64(v)); } break;
            case Col.Bit: if (nul) B(0); else { B(1); B((bool)v ? 1 : 0); } break;
            case Col.Decimal:
                if (nul) { B(0); break; }
                var d = Math.Round((decimal)v, scale); int[] bits = decimal.GetBits(d); int sc = (bits[3] >> 16) & 0xFF;
                var mag = (new BigInteger((uint)bits[2]) << 64 | new BigInteger((uint)bits[1]) << 32 | (uint)bits[0]) * BigInteger.Pow(10, scale - sc);
                var mb = new byte[16]; mag.TryWriteBytes(mb, out _, isUnsigned: true);
                B(17); B(d < 0 ? 0 : 1); Bytes(mb); break;
            case Col.DateTime:
                if (nul) { B(0); break; }
                var t = (DateTime)v; var day = t.Date;
                B(8); U32((int)(day - new DateTime(1900, 1, 1)).TotalDays); U32((long)Math.Round((t - day).TotalMilliseconds * 0.3)); break;
            case Col.NVarChar:
                if (nul) U16(0xFFFF); else { var b = Encoding.Unicode.GetBytes((string)v); U16(b.Length); Bytes(b); }
                break;
            case Col.NVarCharMax:
                if (nul) { U64(-1); break; }
                var p = Encoding.Unicode.GetBytes((string)v);
                U64(p.Length); if (p.Length > 0) { U32(p.Length); Bytes(p); }
                U32(0); break;
        }
    }
}

class TdsReader
{
    readonly byte[] d; public int Pos;
    public TdsReader(byte[] data, int pos = 0) { d = data; Pos = pos; }
    public bool End => Pos >= d.Length;
    public int B() => d[Pos++];
    public int U16() { int v = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(Pos)); Pos += 2; return v; }
    public int I32() { int v = BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(Pos)); Pos += 4; return v; }
    public long I64() { long v = BinaryPrimitives.ReadInt64LittleEndian(d.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Take(int n) { var b = d.AsSpan(Pos, n).ToArray(); Pos += n; return b; }
    public string Ucs2(int chars) => Encoding.Unicode.GetString(Take(chars * 2));
    public string BVar() => Ucs2(B());
    public void SkipAllHeaders() { int n = BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(Pos)); Pos += n; }

    // TYPE_INFO followed by a value, as an RPC parameter carries them.
    public object Value()
    {
        int type = B();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6F:
                {
                    B(); int n = B(); if (n == 0) return null;
                    var b = Take(n);
                    return type switch
                    {
                        0x26 => (object)BitConverter.ToInt32(b),
                        0x68 => b[0] != 0,
                        _ => new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3)),
                    };
                }
            case 0x6C:
                {
                    B(); B(); int scale = B(); int n = B(); if (n == 0) return null;
                    int sign = B(); var mag = new BigInteger(Take(n - 1), isUnsigned: true);
                    var v = (decimal)mag / (decimal)BigInteger.Pow(10, scale);
                    return sign == 0 ? -v : v;
                }
            case 0xE7: case 0xA7:
                {
                    int max = U16(); var coll = Take(5);
                    var b = max == 0xFFFF ? Plp() : Short();
                    if (b == null) return null;
                    if (type == 0xE7) return Encoding.Unicode.GetString(b);
                    // Only five language IDs map to code page 1251 and every other collation falls
                    // back to 1252. A real SQL Server uses the code page of whatever collation is
                    // sent.
                    return ((coll[3] & 0x04) != 0 ? Encoding.UTF8 : Encoding.GetEncoding((coll[0] | coll[1] << 8) is 0x419 or 0x450 or 0x402 or 0x422 or 0x423 ? 1251 : 1252)).GetString(b);
                }
            default:
                // Only the INTN, BITN, DATETIMN, NUMERICN, NVARCHAR and BIGVARCHAR parameter types
                // are accepted here. A real SQL Server accepts all TDS data types.
                throw new TsqlError(8016, "The incoming parameter type 0x" + type.ToString("X2") + " is not supported by this server.");
        }
    }

    byte[] Short() { int n = U16(); return n == 0xFFFF ? null : Take(n); }

    byte[] Plp()
    {
        long total = I64(); if (total == -1) return null;
        var ms = new MemoryStream();
        for (int n; (n = I32()) != 0;) ms.Write(Take(n));
        return ms.ToArray();
    }
}
