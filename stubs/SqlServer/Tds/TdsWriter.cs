// Stand-in for Microsoft SQL Server: writes the TDS 7.4 reply tokens (LOGINACK, ENVCHANGE, COLMETADATA, ROW,
// DONE*, RETURNVALUE, RETURNSTATUS, ERROR) and the value encodings of the SQL Server types, and cuts the reply
// into packets of the negotiated size. Written from the TDS specification; not SQL Server code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace FenteDex.Stubs.SqlServer.Tds
{
    public sealed class TdsWriter
    {
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        /// <summary>
        /// Every string column and parameter is described with this one collation, and Ansi fixes
        /// code page 1252. SQL Server sends each column's own collation instead.
        /// </summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        public static readonly Encoding Ansi = Encoding.GetEncoding(1252);
        static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);

        readonly MemoryStream _buf = new MemoryStream();
        public int PacketSize = 4096;

        public void Clear() => _buf.SetLength(0);
        public void Byte(byte b) => _buf.WriteByte(b);
        public void Bytes(byte[] b) => _buf.Write(b, 0, b.Length);
        public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void BVarChar(string s) { s ??= ""; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { s ??= ""; UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        /// <summary>Sends what was written as one message of packets of the given type.</summary>
        public void Flush(Stream net, byte type = 0x04)
        {
            var data = _buf.ToArray();
            _buf.SetLength(0);
            int pos = 0, id = 1, max = PacketSize - 8;
            do
            {
                int n = Math.Min(max, data.Length - pos);
                bool last = pos + n >= data.Length;
                var packet = new byte[n + 8];
                // Bytes 4 and 5 (the SPID) and byte 7 (the window) stay zero. SQL Server puts the
                // session's SPID in the header of each packet it sends.
                packet[0] = type; packet[1] = (byte)(last ? 1 : 0); packet[2] = (byte)((n + 8) >> 8); packet[3] = (byte)(n + 8);
                packet[6] = (byte)id++;
                Array.Copy(data, pos, packet, 8, n);
                net.Write(packet, 0, packet.Length);                // one write per packet: one SMP frame under MARS
                pos += n;
            } while (pos < data.Length);
            net.Flush();
        }

        // ---- tokens ----

        /// <summary>Writes a token with a two-byte length in front of the body that <paramref name="body"/> writes.</summary>
        void Sized(byte token, Action body)
        {
            Byte(token);
            long at = _buf.Position;
            UShort(0);
            body();
            long end = _buf.Position;
            _buf.Position = at;
            UShort((int)(end - at - 2));
            _buf.Position = end;
        }

        public void EnvChange(byte kind, string newValue, string oldValue) =>
            Sized(0xE3, () => { Byte(kind); BVarChar(newValue); BVarChar(oldValue); });

        public void EnvChangeBytes(byte kind, byte[] newValue, byte[] oldValue) =>
            Sized(0xE3, () =>
            {
                Byte(kind);
                Byte((byte)newValue.Length); Bytes(newValue);
                Byte((byte)oldValue.Length); Bytes(oldValue);
            });

        public void LoginAck() =>
            Sized(0xAD, () =>
            {
                Byte(1);                                   // SQL_TSQL
                // The TDS version and the server version are fixed, whatever version the client's
                // LOGIN7 asked for. SQL Server answers with the version it agrees on and its own
                // build number.
                Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
                BVarChar("Microsoft SQL Server");
                Bytes(new byte[] { 16, 0, 0x03, 0xE8 });   // 16.0.1000
            });

        public void Info(int number, string message, string server) => Message(0xAB, number, 1, 0, message, server);

        public void Error(int number, byte state, byte @class, string message, string server) =>
            Message(0xAA, number, state, @class, message, server);

        void Message(byte token, int number, byte state, byte @class, string message, string server) =>
            Sized(token, () =>
            {
                Int(number); Byte(state); Byte(@class);
                // The procedure name is always empty and the line number always 1. SQL Server
                // reports the procedure and the line of the batch that raised the message.
                USVarChar(message); BVarChar(server); BVarChar(""); Int(1);
            });

        public void Done(byte token, ushort status, ushort curCmd, long count)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(count);
        }

        public void ReturnStatus(int value) { Byte(0x79); Int(value); }

        public void ColMetadata(IList<ResultColumn> columns)
        {
            Byte(0x81);
            UShort(columns.Count);
            foreach (var c in columns)
            {
                Int(0);                                        // user type
                UShort((c.Nullable ? 1 : 0) | 0x08);            // nullable, updatable unknown
                TypeInfo(c);
                BVarChar(c.Name ?? "");
            }
        }

        public void Row(IList<ResultColumn> columns, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < columns.Count; i++)
                Value(columns[i], i < values.Length ? values[i] : DBNull.Value);
        }

        public void ReturnValue(int ordinal, string name, ResultColumn type, object value)
        {
            Byte(0xAC);
            UShort(ordinal);
            BVarChar(name);
            Byte(1);                                            // output parameter
            Int(0);
            UShort(1);
            TypeInfo(type);
            Value(type, value);
        }

        // ---- types ----

        enum Kind { Int, Bit, Decimal, Money, Float, DateTime, DateTime2, Date, Time, Offset, NChar, Char, Binary, Guid }

        static Kind KindOf(ResultColumn c, out byte size)
        {
            size = 0;
            switch ((c.SqlType ?? "").ToLowerInvariant())
            {
                case "tinyint": size = 1; return Kind.Int;
                case "smallint": size = 2; return Kind.Int;
                case "int": size = 4; return Kind.Int;
                case "bigint": size = 8; return Kind.Int;
                case "bit": size = 1; return Kind.Bit;
                case "decimal": case "numeric": return Kind.Decimal;
                // smallmoney and smalldatetime (below) are sent in the 8-byte money and datetime
                // forms. SQL Server sends 4-byte values for such columns.
                case "money": case "smallmoney": size = 8; return Kind.Money;
                case "real": size = 4; return Kind.Float;
                case "float": size = 8; return Kind.Float;
                case "datetime": case "smalldatetime": size = 8; return Kind.DateTime;
                case "datetime2": return Kind.DateTime2;
                case "date": return Kind.Date;
                case "time": return Kind.Time;
                case "datetimeoffset": return Kind.Offset;
                case "varchar": case "char": case "text": return Kind.Char;
                // timestamp and rowversion go out as varbinary of the column's MaxLength, where
                // SQL Server describes them as binary(8).
                case "varbinary": case "binary": case "image": case "timestamp": case "rowversion": return Kind.Binary;
                case "uniqueidentifier": size = 16; return Kind.Guid;
                // sql_variant and any other unlisted type are sent as nvarchar text. SQL Server
                // sends sql_variant with its own type code and a per-value base type.
                default: return Kind.NChar;                   // nvarchar, nchar, ntext, xml, sysname, anything else as text
            }
        }

        static bool IsMax(ResultColumn c, int limit) =>
            c.MaxLength < 0 || c.MaxLength > limit || c.SqlType is "text" or "ntext" or "image" or "xml";

        static byte DecimalSize(int precision) => (byte)(precision <= 9 ? 5 : precision <= 19 ? 9 : precision <= 28 ? 13 : 17);

        void TypeInfo(ResultColumn c)
        {
            var kind = KindOf(c, out var size);
            switch (kind)
            {
                case Kind.Int: Byte(0x26); Byte(size); break;
                case Kind.Bit: Byte(0x68); Byte(1); break;
                case Kind.Money: Byte(0x6E); Byte(8); break;
                case Kind.Float: Byte(0x6D); Byte(size); break;
                case Kind.DateTime: Byte(0x6F); Byte(8); break;
                case Kind.Guid: Byte(0x24); Byte(16); break;
                case Kind.Date: Byte(0x28); break;
                // time, datetime2 and datetimeoffset are always declared with scale 7 and a
                // five-byte time field, whatever scale the column has. SQL Server uses the
                // column's scale and the shorter time field that scale implies.
                case Kind.Time: Byte(0x29); Byte(7); break;
                case Kind.DateTime2: Byte(0x2A); Byte(7); break;
                case Kind.Offset: Byte(0x2B); Byte(7); break;
                case Kind.Decimal:
                    var p = Precision(c);
                    Byte(c.SqlType == "numeric" ? (byte)0x6C : (byte)0x6A); Byte(DecimalSize(p)); Byte(p); Byte(c.Scale);
                    break;
                case Kind.NChar:
                    Byte(c.SqlType == "nchar" && !IsMax(c, 4000) ? (byte)0xEF : (byte)0xE7);
                    UShort(IsMax(c, 4000) ? 0xFFFF : Math.Max(1, c.MaxLength) * 2);
                    Bytes(Collation);
                    break;
                case Kind.Char:
                    Byte(c.SqlType == "char" && !IsMax(c, 8000) ? (byte)0xAF : (byte)0xA7);
                    UShort(IsMax(c, 8000) ? 0xFFFF : Math.Max(1, c.MaxLength));
                    Bytes(Collation);
                    break;
                case Kind.Binary:
                    Byte(c.SqlType == "binary" && !IsMax(c, 8000) ? (byte)0xAD : (byte)0xA5);
                    UShort(IsMax(c, 8000) ? 0xFFFF : Math.Max(1, c.MaxLength));
                    break;
            }
        }

        static byte Precision(ResultColumn c) => c.Precision == 0 ? (byte)38 : c.Precision;

        void Value(ResultColumn c, object v)
        {
            var kind = KindOf(c, out var size);
            bool isNull = v == null || v is DBNull;
            var inv = CultureInfo.InvariantCulture;
            switch (kind)
            {
                case Kind.Int:
                    if (isNull) { Byte(0); break; }
                    Byte(size);
                    var l = v is bool b0 ? (b0 ? 1 : 0) : Convert.ToInt64(v, inv);
                    Bytes(BitConverter.GetBytes(l).AsSpan(0, size).ToArray());
                    break;
                case Kind.Bit:
                    if (isNull) { Byte(0); break; }
                    Byte(1);
                    Byte((byte)(v is string s0 ? (s0 == "1" || s0.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0) : Convert.ToInt64(v, inv) != 0 ? 1 : 0));
                    break;
                case Kind.Float:
                    if (isNull) { Byte(0); break; }
                    Byte(size);
                    var d = Convert.ToDouble(v, inv);
                    Bytes(size == 4 ? BitConverter.GetBytes((float)d) : BitConverter.GetBytes(d));
                    break;
                case Kind.Money:
                    if (isNull) { Byte(0); break; }
                    Byte(8);
                    var m = (long)Math.Round(Convert.ToDecimal(v, inv) * 10000m);
                    Int((int)(m >> 32)); Int((int)m);
                    break;
                case Kind.Decimal:
                    if (isNull) { Byte(0); break; }
                    var dec = Convert.ToDecimal(v, inv);
                    var n = Scaled(dec, c.Scale);
                    var len = DecimalSize(Precision(c));
                    Byte(len);
                    Byte((byte)(dec < 0 ? 0 : 1));
                    var mag = BigInteger.Abs(n).ToByteArray();
                    var bytes = new byte[len - 1];
                    Array.Copy(mag, bytes, Math.Min(mag.Length, bytes.Length));
                    Bytes(bytes);
                    break;
                case Kind.DateTime:
                    if (isNull) { Byte(0); break; }
                    Byte(8);
                    var dt = ToDateTime(v);
                    var days = (int)(dt.Date - Epoch1900).TotalDays;
                    var ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    Int(days); Int((int)ticks);
                    break;
                case Kind.Date:
                    if (isNull) { Byte(0); break; }
                    Byte(3); Date3(ToDateTime(v));
                    break;
                case Kind.Time:
                    if (isNull) { Byte(0); break; }
                    Byte(5); Time5(v is TimeSpan ts ? ts.Ticks : ToDateTime(v).TimeOfDay.Ticks);
                    break;
                case Kind.DateTime2:
                    if (isNull) { Byte(0); break; }
                    var dt2 = ToDateTime(v);
                    Byte(8); Time5(dt2.TimeOfDay.Ticks); Date3(dt2);
                    break;
                case Kind.Offset:
                    if (isNull) { Byte(0); break; }
                    var dto = v is DateTimeOffset o ? o : v is DateTime dd ? new DateTimeOffset(dd, TimeSpan.Zero) : DateTimeOffset.Parse(v.ToString(), inv);
                    var utc = dto.UtcDateTime;
                    Byte(10); Time5(utc.TimeOfDay.Ticks); Date3(utc); UShort((short)dto.Offset.TotalMinutes);
                    break;
                case Kind.Guid:
                    if (isNull) { Byte(0); break; }
                    Byte(16);
                    Bytes(v is Guid g ? g.ToByteArray() : v is byte[] gb ? gb : Guid.Parse(v.ToString()).ToByteArray());
                    break;
                case Kind.NChar:
                    Var(c, isNull ? null : Encoding.Unicode.GetBytes(Text(v)), 4000);
                    break;
                case Kind.Char:
                    Var(c, isNull ? null : Ansi.GetBytes(Text(v)), 8000);
                    break;
                case Kind.Binary:
                    Var(c, isNull ? null : v is byte[] bb ? bb : v is Guid gg ? gg.ToByteArray() : Encoding.UTF8.GetBytes(Text(v)), 8000);
                    break;
            }
        }

        static string Text(object v) => v switch
        {
            string s => s,
            byte[] b => Encoding.UTF8.GetString(b),
            bool b => b ? "1" : "0",
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => v.ToString()
        };

        void Var(ResultColumn c, byte[] data, int limit)
        {
            if (!IsMax(c, limit))
            {
                if (data == null) { UShort(0xFFFF); return; }
                UShort(data.Length); Bytes(data);
                return;
            }
            if (data == null) { Long(-1); return; }                // PLP NULL
            Long(data.Length);
            if (data.Length > 0) { Int(data.Length); Bytes(data); }
            Int(0);                                                // PLP terminator
        }

        void Date3(DateTime d)
        {
            var days = (int)(d.Date - DateTime.MinValue).TotalDays;
            Byte((byte)days); Byte((byte)(days >> 8)); Byte((byte)(days >> 16));
        }

        void Time5(long ticks) => Bytes(BitConverter.GetBytes(ticks).AsSpan(0, 5).ToArray());

        static DateTime ToDateTime(object v) => v switch
        {
            DateTime d => d,
            DateTimeOffset o => o.DateTime,
            string s => DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces),
            _ => Convert.ToDateTime(v, CultureInfo.InvariantCulture)
        };

        static BigInteger Scaled(decimal d, int scale)
        {
            d = Math.Round(d, Math.Min(scale, 28), MidpointRounding.AwayFromZero);
            var bits = decimal.GetBits(d);
            var lo = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
            int s = (bits[3] >> 16) & 0xFF;
            return s < scale ? lo * BigInteger.Pow(10, scale - s) : lo / BigInteger.Pow(10, s - scale);
        }
    }
}
