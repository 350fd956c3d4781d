// Stand-in for Microsoft SQL Server: reads one TDS request message (the packets up to end-of-message) and the
// typed parameter values of RPC calls. Written from the TDS specification; not SQL Server code.
using System;
using System.IO;
using System.Numerics;
using System.Text;

namespace FenteDex.Stubs.SqlServer.Tds
{
    public sealed class TdsReader
    {
        public readonly byte Type, Status;
        public readonly byte[] Data;
        public int Pos;

        TdsReader(byte type, byte status, byte[] data) { Type = type; Status = status; Data = data; }

        /// <summary>Reads packets until end-of-message; null when the client has gone. A MARS (SMP) header
        /// comes back as a message of type 0x53 holding its first 8 bytes.</summary>
        public static TdsReader ReadMessage(Stream net)
        {
            var body = new MemoryStream();
            var head = new byte[8];
            byte type = 0, status = 0, first = 0;
            bool started = false;
            while (true)
            {
                if (!Fill(net, head, 0, 8)) return null;
                if (!started && head[0] == 0x53) return new TdsReader(0x53, 0, head);
                if (!started) { type = head[0]; first = head[1]; started = true; }
                status = head[1];
                int len = (head[2] << 8) | head[3];
                var part = new byte[len - 8];
                if (!Fill(net, part, 0, part.Length)) return null;
                body.Write(part, 0, part.Length);
                if ((status & 1) != 0) break;
            }
            return new TdsReader(type, first, body.ToArray());
        }

        public static bool Fill(Stream s, byte[] buf, int got, int n)
        {
            while (got < n)
            {
                int r;
                try { r = s.Read(buf, got, n - got); } catch (IOException) { return false; }
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        public bool AtEnd => Pos >= Data.Length;
        public byte Byte() => Data[Pos++];
        public ushort UShort() { var v = BitConverter.ToUInt16(Data, Pos); Pos += 2; return v; }
        public int Int() { var v = BitConverter.ToInt32(Data, Pos); Pos += 4; return v; }
        public long Long() { var v = BitConverter.ToInt64(Data, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(Data, Pos, b, 0, n); Pos += n; return b; }
        public string Unicode(int chars) { var s = Encoding.Unicode.GetString(Data, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() => Unicode(Byte());
        public string USVarChar() => Unicode(UShort());

        /// <summary>Skips ALL_HEADERS and returns the transaction descriptor it carries (0 when none).</summary>
        public long AllHeaders()
        {
            int start = Pos, total = Int();
            long descriptor = 0;
            while (Pos < start + total)
            {
                int at = Pos, len = Int();
                // Only the transaction descriptor header (type 2) is kept. Query notification and
                // trace activity headers are stepped over, whereas SQL Server acts on them.
                if (UShort() == 2) descriptor = Long();
                Pos = at + len;
            }
            Pos = start + total;
            return descriptor;
        }

        /// <summary>Reads a TYPE_INFO followed by its value, as an RPC parameter carries them.</summary>
        public object TypedValue(ResultColumn type)
        {
            byte t = Byte();
            switch (t)
            {
                case 0x30: type.SqlType = "tinyint"; return Byte();
                case 0x32: type.SqlType = "bit"; return Byte() != 0;
                case 0x34: type.SqlType = "smallint"; return (short)UShort();
                case 0x38: type.SqlType = "int"; return Int();
                case 0x7F: type.SqlType = "bigint"; return Long();
                case 0x3B: type.SqlType = "real"; return (double)BitConverter.ToSingle(Bytes(4), 0);
                case 0x3E: type.SqlType = "float"; return BitConverter.ToDouble(Bytes(8), 0);
                case 0x3D: type.SqlType = "datetime"; return DateTime8();
                // SMALLDATETIME (0x3A) is labelled datetime here, and SMALLMONEY (0x7A, and 0x6E
                // with four bytes below) is labelled money. SQL Server keeps smalldatetime and
                // smallmoney as distinct types.
                case 0x3A: type.SqlType = "datetime"; return DateTime4();
                case 0x3C: type.SqlType = "money"; return Money8();
                case 0x7A: type.SqlType = "money"; return Int() / 10000m;
                case 0x1F: type.SqlType = "nvarchar"; return DBNull.Value;
                case 0x26:
                {
                    int size = Byte();
                    type.SqlType = size == 1 ? "tinyint" : size == 2 ? "smallint" : size == 4 ? "int" : "bigint";
                    int n = Byte();
                    return n switch { 0 => DBNull.Value, 1 => (object)Byte(), 2 => (short)UShort(), 4 => Int(), _ => Long() };
                }
                case 0x68:
                {
                    Byte(); type.SqlType = "bit";
                    return Byte() == 0 ? DBNull.Value : Byte() != 0;
                }
                case 0x6D:
                {
                    int size = Byte(); type.SqlType = size == 4 ? "real" : "float";
                    int n = Byte();
                    return n == 0 ? DBNull.Value : n == 4 ? (double)BitConverter.ToSingle(Bytes(4), 0) : BitConverter.ToDouble(Bytes(8), 0);
                }
                case 0x6E:
                {
                    Byte(); type.SqlType = "money";
                    int n = Byte();
                    return n == 0 ? DBNull.Value : n == 4 ? Int() / 10000m : Money8();
                }
                case 0x6F:
                {
                    Byte(); type.SqlType = "datetime";
                    int n = Byte();
                    return n == 0 ? DBNull.Value : n == 4 ? DateTime4() : DateTime8();
                }
                case 0x37: case 0x3F: case 0x6A: case 0x6C:
                {
                    Byte(); type.Precision = Byte(); type.Scale = Byte();
                    type.SqlType = t == 0x3F || t == 0x6C ? "numeric" : "decimal";
                    int n = Byte();
                    if (n == 0) return DBNull.Value;
                    bool positive = Byte() == 1;
                    var mag = new BigInteger(Bytes(n - 1), isUnsigned: true);
                    var value = (decimal)mag / (decimal)BigInteger.Pow(10, type.Scale);
                    return positive ? value : -value;
                }
                case 0x24:
                {
                    Byte(); type.SqlType = "uniqueidentifier";
                    int n = Byte();
                    return n == 0 ? DBNull.Value : new Guid(Bytes(16));
                }
                case 0x28:
                {
                    type.SqlType = "date";
                    return Byte() == 0 ? DBNull.Value : Date3();
                }
                case 0x29: case 0x2A: case 0x2B:
                {
                    int scale = Byte();
                    type.SqlType = t == 0x29 ? "time" : t == 0x2A ? "datetime2" : "datetimeoffset";
                    type.Scale = (byte)scale;
                    int n = Byte();
                    if (n == 0) return DBNull.Value;
                    var time = Time(scale);
                    if (t == 0x29) return time;
                    var dt = Date3().Add(time);
                    if (t == 0x2A) return dt;
                    var offset = TimeSpan.FromMinutes((short)UShort());
                    return new DateTimeOffset(dt.Add(offset), offset);
                }
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                {
                    int max = UShort();
                    bool text = t == 0xA7 || t == 0xAF, unicode = t == 0xE7 || t == 0xEF;
                    // The five collation bytes are skipped, so varchar and char values are decoded
                    // with the fixed code page 1252 of TdsWriter.Ansi whatever collation the
                    // client sent. SQL Server decodes them with that collation.
                    if (text || unicode) Bytes(5);
                    type.SqlType = t switch { 0xA5 => "varbinary", 0xAD => "binary", 0xA7 => "varchar", 0xAF => "char", 0xE7 => "nvarchar", _ => "nchar" };
                    type.MaxLength = max == 0xFFFF ? -1 : unicode ? max / 2 : max;
                    byte[] data;
                    if (max == 0xFFFF) data = Plp();
                    else { int n = UShort(); data = n == 0xFFFF ? null : Bytes(n); }
                    return Decode(data, text, unicode);
                }
                case 0x22: case 0x23: case 0x63:
                {
                    Int();
                    bool text = t == 0x23, unicode = t == 0x63;
                    if (text || unicode) Bytes(5);
                    type.SqlType = t == 0x22 ? "image" : text ? "text" : "ntext";
                    int n = Int();
                    return Decode(n == -1 ? null : Bytes(n), text, unicode);
                }
                case 0xF1:
                {
                    // The schema collection names of typed xml are read and dropped, while SQL
                    // Server validates the value against the named schema collection.
                    if (Byte() != 0) { BVarChar(); BVarChar(); USVarChar(); }
                    type.SqlType = "xml";
                    return Decode(Plp(), false, true);
                }
                default:
                    // Types outside this switch fail with error 8009 here, such as sql_variant,
                    // CLR UDT and table-valued parameters. SQL Server accepts them as RPC
                    // parameters.
                    throw new SqlServerException(8009, $"The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Type 0x{t:X2} is not supported.");
            }
        }

        static object Decode(byte[] data, bool text, bool unicode) =>
            data == null ? DBNull.Value : unicode ? Encoding.Unicode.GetString(data) : text ? TdsWriter.Ansi.GetString(data) : data;

        byte[] Plp()
        {
            long total = Long();
            if (total == -1) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int n = Int();
                if (n == 0) break;
                ms.Write(Data, Pos, n);
                Pos += n;
            }
            return ms.ToArray();
        }

        DateTime DateTime8()
        {
            int days = Int();
            uint ticks = (uint)Int();
            return new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks * (TimeSpan.TicksPerSecond / 300.0)));
        }

        DateTime DateTime4()
        {
            int days = UShort(), minutes = UShort();
            return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(minutes);
        }

        decimal Money8()
        {
            long hi = Int();
            long lo = (uint)Int();
            return ((hi << 32) | lo) / 10000m;
        }

        DateTime Date3()
        {
            int days = Data[Pos] | (Data[Pos + 1] << 8) | (Data[Pos + 2] << 16);
            Pos += 3;
            return DateTime.MinValue.AddDays(days);
        }

        TimeSpan Time(int scale)
        {
            int len = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
            long units = 0;
            for (int i = 0; i < len; i++) units |= (long)Data[Pos + i] << (8 * i);
            Pos += len;
            for (int i = scale; i < 7; i++) units *= 10;
            return TimeSpan.FromTicks(units);
        }
    }
}
