// Stand-in for Microsoft SQL Server: one client connection over TDS 7.4 (PRELOGIN without encryption, LOGIN7,
// SQL batches, RPC calls, transaction manager requests, attention). Statements go to the ISqlEngine.
// Written from the TDS specification; not SQL Server code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace FenteDex.Stubs.SqlServer.Tds
{
    public sealed class TdsConnection
    {
        const string ServerName = "FENTEDEX-STUB";
        readonly TcpClient _client;
        readonly NetworkStream _net;
        readonly ISqlEngine _engine;
        readonly Session _session = new Session();
        readonly TdsWriter _out = new TdsWriter();
        readonly Dictionary<int, (string Sql, string Decl)> _prepared = new Dictionary<int, (string, string)>();
        string _loginDatabase;
        long _transaction;
        static long _transactionIds;

        public TdsConnection(TcpClient client, ISqlEngine engine)
        {
            _client = client;
            _net = client.GetStream();
            _engine = engine;
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var msg = TdsReader.ReadMessage(_net);
                    if (msg == null || _session.Killed) break;
                    if (msg.Type == 0x53) { Mars(msg.Data); break; }
                    if (!Dispatch(msg, _net)) break;
                }
            }
            catch (Exception e) when (e is System.IO.IOException || e is SocketException || e is ObjectDisposedException) { }
            finally
            {
                try { _engine.Close(_session); } catch { }
                _client.Close();
            }
        }

        /// <summary>Answers one request message on the given stream; false when the connection must end.</summary>
        bool Dispatch(TdsReader msg, System.IO.Stream reply)
        {
            // Both reset bits are handled alike here: ResetConnection rolls back an open
            // transaction even for 0x10 (reset without touching the transaction), where SQL Server
            // keeps the transaction for that bit. Only the transaction, NOCOUNT, prepared handles
            // and the current database are reset, while SQL Server's reset also restores session
            // settings and drops temporary objects.
            if ((msg.Status & 0x18) != 0) ResetConnection();
            try
            {
                switch (msg.Type)
                {
                    case 0x12: PreLogin(msg); break;
                    case 0x10: if (!Login(msg)) return false; break;
                    case 0x01: Batch(msg); break;
                    case 0x03: Rpc(msg); break;
                    case 0x0E: TransactionManager(msg); break;
                    case 0x06: _out.Done(0xFD, TdsWriter.DoneAttn, 0, 0); break;
                    default: throw new SqlServerException(4002, "The incoming tabular data stream (TDS) protocol stream is incorrect.");
                }
            }
            catch (Exception e) when (!(e is System.IO.IOException || e is SocketException))
            {
                // A request the front end could not read or a value it could not encode: the reply
                // written so far is dropped and the client gets the error instead of a broken stream.
                _out.Clear();
                _out.Error(e is SqlServerException se ? se.Number : 50000, 1, 16, e.Message, ServerName);
                _out.Done(0xFD, TdsWriter.DoneError, 0, 0);
            }
            _out.Flush(reply);
            return true;
        }

        /// <summary>MARS: after login the client frames each TDS packet in an SMP header (16 bytes: 0x53, flags,
        /// session id, length, sequence number, window). All sessions share this connection's state; a request
        /// is answered whole when its last packet arrives, on the session it came from.</summary>
        void Mars(byte[] start)
        {
            const byte Syn = 0x01, Fin = 0x04, Data = 0x08;
            var sessions = new Dictionary<ushort, SmpSession>();
            var head = new byte[16];
            Array.Copy(start, head, 8);
            if (!TdsReader.Fill(_net, head, 8, 16)) return;
            while (true)
            {
                byte flags = head[1];
                ushort sid = BitConverter.ToUInt16(head, 2);
                var payload = new byte[BitConverter.ToInt32(head, 4) - 16];
                if (!TdsReader.Fill(_net, payload, 0, payload.Length)) return;
                if ((flags & Syn) != 0) sessions[sid] = new SmpSession(_net, sid);
                else if ((flags & Fin) != 0) sessions.Remove(sid);
                else if ((flags & Data) != 0 && sessions.TryGetValue(sid, out var session))
                {
                    session.Received = BitConverter.ToUInt32(head, 8);
                    session.Pending.Write(payload, 0, payload.Length);
                    if (payload.Length > 1 && (payload[1] & 1) != 0)
                    {
                        var msg = TdsReader.ReadMessage(new System.IO.MemoryStream(session.Pending.ToArray()));
                        session.Pending.SetLength(0);
                        if (_session.Killed || !Dispatch(msg, session)) return;
                    }
                    else session.Ack();
                }
                if (!TdsReader.Fill(_net, head, 0, 16)) return;
            }
        }

        void PreLogin(TdsReader r)
        {
            // The client's options: token, offset, length (big-endian) until 0xFF. MARS is granted as asked.
            byte mars = 0;
            for (int at = 0; at + 5 <= r.Data.Length && r.Data[at] != 0xFF; at += 5)
                if (r.Data[at] == 4) mars = r.Data[(r.Data[at + 1] << 8) | r.Data[at + 2]];

            // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS, then the terminator.
            var options = new (byte Token, byte[] Data)[]
            {
                (0, new byte[] { 16, 0, 0x03, 0xE8, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }),
                (3, new byte[0]), (4, new byte[] { mars })
            };
            int offset = options.Length * 5 + 1;
            foreach (var (token, data) in options)
            {
                _out.Byte(token);
                _out.Byte((byte)(offset >> 8)); _out.Byte((byte)offset);
                _out.Byte((byte)(data.Length >> 8)); _out.Byte((byte)data.Length);
                offset += data.Length;
            }
            _out.Byte(0xFF);
            foreach (var (_, data) in options) _out.Bytes(data);
        }

        bool Login(TdsReader r)
        {
            string Field(int at)
            {
                r.Pos = at;
                int offset = r.UShort(), chars = r.UShort();
                r.Pos = offset;
                return r.Unicode(chars);
            }
            // Only the packet size, application name, database and user name are read from LOGIN7;
            // the password and other credentials are never looked at. Any login succeeds when the
            // database can be opened, whereas SQL Server checks the login and answers error 18456
            // when it fails.
            r.Pos = 8;
            int packetSize = r.Int();
            _session.AppName = Field(48);
            _loginDatabase = Field(68);
            var user = Field(40);
            if (!string.IsNullOrEmpty(user)) _session.UserName = user;
            if (packetSize >= 512 && packetSize <= 32767) _out.PacketSize = packetSize;
            if (string.IsNullOrEmpty(_loginDatabase)) _loginDatabase = "master";

            try
            {
                Drain(_engine.Execute(_session, $"USE [{_loginDatabase.Replace("]", "]]")}]", Array.Empty<SqlParam>()));
                _session.Database = _loginDatabase;
            }
            catch (SqlServerException)
            {
                _out.Error(4060, 1, 11, $"Cannot open database \"{_loginDatabase}\" requested by the login. The login failed.", ServerName);
                _out.Error(18456, 1, 14, $"Login failed for user '{user}'.", ServerName);
                _out.Done(0xFD, TdsWriter.DoneError, 0, 0);
                _out.Flush(_net);
                return false;
            }
            _out.EnvChange(1, _session.Database, "master");
            _out.EnvChangeBytes(7, TdsWriter.Collation, new byte[0]);
            _out.EnvChange(2, "us_english", "");
            _out.LoginAck();
            _out.EnvChange(4, _out.PacketSize.ToString(), "4096");
            _out.Done(0xFD, 0, 0, 0);
            return true;
        }

        static void Drain(IEnumerable<Result> results) { foreach (var _ in results) { } }

        void ResetConnection()
        {
            try
            {
                if (_session.TransactionDepth > 0) _engine.Rollback(_session);
                _transaction = 0;
                _session.NoCount = false;
                _prepared.Clear();
                if (!string.Equals(_session.Database, _loginDatabase, StringComparison.OrdinalIgnoreCase))
                {
                    Drain(_engine.Execute(_session, $"USE [{_loginDatabase.Replace("]", "]]")}]", Array.Empty<SqlParam>()));
                    _session.Database = _loginDatabase;
                }
            }
            catch (SqlServerException) { }
        }

        void Batch(TdsReader r)
        {
            r.AllHeaders();
            var sql = r.Unicode((r.Data.Length - r.Pos) / 2);
            Run(sql, new List<SqlParam>(), null, false);
        }

        /// <summary>Runs a statement and writes its results; in an RPC the DONEs are DONEINPROC and output
        /// parameters come back as RETURNVALUE.</summary>
        void Run(string sql, List<SqlParam> parameters, List<ResultColumn> types, bool inProc, Action beforeReturnValues = null)
        {
            var results = new List<Result>();
            SqlServerException error = null;
            var db = _session.Database;
            int depth = _session.TransactionDepth;
            try
            {
                // The engine's results are all gathered before any token is written, so nothing
                // reaches the client until the whole statement has finished, unlike SQL Server,
                // which streams rows as they are produced.
                foreach (var result in _engine.Execute(_session, sql, parameters)) results.Add(result);
            }
            catch (SqlServerException e) { error = e; }
            catch (Exception e) { error = new SqlServerException(50000, e.Message); }

            byte done = inProc ? (byte)0xFF : (byte)0xFD;
            foreach (var result in results)
            {
                foreach (var (number, text) in result.Messages ?? new List<(int, string)>()) _out.Info(number, text, ServerName);
                if (result.NewDatabase != null && !string.Equals(result.NewDatabase, db, StringComparison.Ordinal))
                {
                    _out.EnvChange(1, result.NewDatabase, db);
                    db = result.NewDatabase;
                }
                if (result.Columns != null)
                {
                    _out.ColMetadata(result.Columns);
                    foreach (var row in result.Rows) _out.Row(result.Columns, row);
                    _out.Done(done, TdsWriter.DoneMore | TdsWriter.DoneCount, 0xC1, result.Rows.Count);
                }
                else if (result.RecordsAffected >= 0 && !_session.NoCount)
                    _out.Done(done, TdsWriter.DoneMore | TdsWriter.DoneCount, 0, result.RecordsAffected);
            }
            TransactionChanged(depth);
            if (error != null)
            {
                _out.Error(error.Number, error.State, error.Class, error.Message, ServerName);
                _out.Done(done, (ushort)(TdsWriter.DoneError | (inProc ? TdsWriter.DoneMore : 0)), 0, 0);
            }
            if (inProc)
            {
                _out.ReturnStatus(error == null ? 0 : -6);
                beforeReturnValues?.Invoke();
                var outputs = results.Where(x => x.OutputParams != null).SelectMany(x => x.OutputParams)
                    .GroupBy(x => x.Key, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.Last().Value, StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < parameters.Count; i++)
                {
                    var p = parameters[i];
                    if (!p.IsOutput) continue;
                    _out.ReturnValue(i, p.Name, types[i], outputs.TryGetValue(p.Name, out var v) ? v : p.Value);
                }
                _out.Done(0xFE, error != null ? TdsWriter.DoneError : (ushort)0, 0, 0);
            }
            else if (error == null)
                _out.Done(done, 0, 0, 0);
        }

        /// <summary>Tells the client of a transaction begun or ended by the statements (BEGIN TRAN, COMMIT).</summary>
        void TransactionChanged(int depthBefore)
        {
            if (depthBefore == 0 && _session.TransactionDepth > 0)
            {
                _transaction = ++_transactionIds;
                _out.EnvChangeBytes(8, BitConverter.GetBytes(_transaction), new byte[0]);
            }
            else if (depthBefore > 0 && _session.TransactionDepth == 0 && _transaction != 0)
            {
                _out.EnvChangeBytes(9, new byte[0], BitConverter.GetBytes(_transaction));
                _transaction = 0;
            }
        }

        void Rpc(TdsReader r)
        {
            r.AllHeaders();
            while (!r.AtEnd)
            {
                string name;
                int nameLength = r.UShort();
                // Only procedure ids 10, 11, 12, 13 and 15 get their names here. Any other id,
                // such as the cursor procedures SQL Server also serves by id, becomes a name like
                // sp_procid9 and is run as an EXEC of that name.
                if (nameLength == 0xFFFF)
                    name = r.UShort() switch
                    {
                        10 => "sp_executesql", 11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec",
                        15 => "sp_unprepare", var id => "sp_procid" + id
                    };
                else
                    name = r.Unicode(nameLength);
                r.UShort();                                            // option flags

                var values = new List<SqlParam>();
                var types = new List<ResultColumn>();
                while (!r.AtEnd && r.Data[r.Pos] != 0x80 && r.Data[r.Pos] != 0xFF && r.Data[r.Pos] != 0xFE)
                {
                    var p = new SqlParam { Name = r.BVarChar() };
                    p.IsOutput = (r.Byte() & 1) != 0;
                    var type = new ResultColumn();
                    p.Value = r.TypedValue(type);
                    p.SqlType = type.SqlType;
                    values.Add(p);
                    types.Add(type);
                }
                Call(name, values, types);
                if (!r.AtEnd) r.Byte();                              // batch separator
            }
        }

        void Call(string name, List<SqlParam> values, List<ResultColumn> types)
        {
            string Text(int i) => i < values.Count && values[i].Value is string s ? s : "";
            switch (name.ToLowerInvariant())
            {
                case "sp_executesql":
                    Run(Text(0), Named(values, types, 2, Text(1)), types.Skip(2).ToList(), true);
                    break;
                case "sp_prepare":
                case "sp_prepexec":
                {
                    int handle = _prepared.Count + 1;
                    _prepared[handle] = (Text(2), Text(1));
                    values[0].Value = handle;
                    types[0].SqlType = "int";
                    var handleParam = values[0];
                    var handleType = types[0];
                    if (name.Equals("sp_prepare", StringComparison.OrdinalIgnoreCase))
                    {
                        _out.ReturnStatus(0);
                        _out.ReturnValue(0, handleParam.Name, handleType, handle);
                        _out.Done(0xFE, 0, 0, 0);
                    }
                    else
                        Run(Text(2), Named(values, types, 3, Text(1)), types.Skip(3).ToList(), true,
                            () => _out.ReturnValue(0, handleParam.Name, handleType, handle));
                    break;
                }
                case "sp_execute":
                {
                    var handle = values.Count > 0 ? Convert.ToInt32(values[0].Value) : 0;
                    if (!_prepared.TryGetValue(handle, out var prepared))
                    {
                        _out.Error(8179, 1, 16, $"Could not find prepared statement with handle {handle}.", ServerName);
                        _out.Done(0xFE, TdsWriter.DoneError, 0, 0);
                        break;
                    }
                    Run(prepared.Sql, Named(values, types, 1, prepared.Decl), types.Skip(1).ToList(), true);
                    break;
                }
                case "sp_unprepare":
                    if (values.Count > 0) _prepared.Remove(Convert.ToInt32(values[0].Value));
                    _out.ReturnStatus(0);
                    _out.Done(0xFE, 0, 0, 0);
                    break;
                default:
                {
                    var args = string.Join(", ", values.Where(p => p.Name.Length > 0)
                        .Select(p => $"{p.Name} = {p.Name}{(p.IsOutput ? " OUTPUT" : "")}"));
                    Run($"EXEC {name} {args}", values, types, true);
                    break;
                }
            }
        }

        /// <summary>The parameters from index <paramref name="from"/> on, named from the declaration list
        /// ("@p0 int, @p1 nvarchar(10) output") where the client sent them without names.</summary>
        static List<SqlParam> Named(List<SqlParam> values, List<ResultColumn> types, int from, string declarations)
        {
            var names = declarations.Split(',').Select(d => d.Trim().Split(' ', '\t')[0]).Where(n => n.StartsWith("@")).ToList();
            var list = new List<SqlParam>();
            for (int i = from; i < values.Count; i++)
            {
                var p = values[i];
                if (string.IsNullOrEmpty(p.Name) && i - from < names.Count) p.Name = names[i - from];
                list.Add(p);
            }
            return list;
        }

        void TransactionManager(TdsReader r)
        {
            r.AllHeaders();
            int request = r.UShort();
            try
            {
                switch (request)
                {
                    case 5:                                          // TM_BEGIN_XACT
                        _engine.BeginTransaction(_session);
                        _transaction = ++_transactionIds;
                        _out.EnvChangeBytes(8, BitConverter.GetBytes(_transaction), new byte[0]);
                        break;
                    case 7:                                          // TM_COMMIT_XACT
                    case 8:                                          // TM_ROLLBACK_XACT
                    {
                        r.BVarChar();
                        bool begin = !r.AtEnd && (r.Byte() & 1) != 0;
                        if (request == 7) _engine.Commit(_session); else _engine.Rollback(_session);
                        _out.EnvChangeBytes(request == 7 ? (byte)9 : (byte)10, new byte[0], BitConverter.GetBytes(_transaction));
                        _transaction = 0;
                        if (begin)
                        {
                            _engine.BeginTransaction(_session);
                            _transaction = ++_transactionIds;
                            _out.EnvChangeBytes(8, BitConverter.GetBytes(_transaction), new byte[0]);
                        }
                        break;
                    }
                    case 9:                                          // TM_SAVE_XACT: savepoints are not kept
                        break;
                    default:
                        // Requests 0 (TM_GET_DTC_ADDRESS), 1 (TM_PROPAGATE_XACT) and 6
                        // (TM_PROMOTE_XACT) end here with an error. SQL Server serves these for
                        // distributed transactions.
                        throw new SqlServerException(8509, "Distributed transactions are not supported by this server.");
                }
                _out.Done(0xFD, 0, 0, 0);
            }
            catch (SqlServerException e)
            {
                _out.Error(e.Number, e.State, e.Class, e.Message, ServerName);
                _out.Done(0xFD, TdsWriter.DoneError, 0, 0);
            }
        }
    }
}
