// Stand-in for Microsoft SQL Server: the contract between the TDS front end (network protocol) and the
// engine that runs T-SQL batches on SQLite files. Not SQL Server code; written for the suite's tests and runs.
using System;
using System.Collections.Generic;

namespace FenteDex.Stubs.SqlServer
{
    /// <summary>One client connection: current database, transaction and identity state.</summary>
    public sealed class Session
    {
        static int lastId = 50;
        public readonly int Id = System.Threading.Interlocked.Increment(ref lastId);   // @@SPID
        public string Database = "master";
        public string AppName = "";
        public string UserName = "sa";          // the login (LOGIN7)
        public volatile bool Killed;            // KILL: the connection ends
        public bool Internal;                   // opened by the engine itself (work on another database), not by a client
        public object LastIdentity;          // SCOPE_IDENTITY() / @@IDENTITY
        public int LastRowCount;             // @@ROWCOUNT
        public bool NoCount;                 // SET NOCOUNT ON
        public int TransactionDepth;         // @@TRANCOUNT
        public object EngineState;           // anything the engine keeps per connection (open SQLite connection, ...)
    }

    /// <summary>A parameter of an RPC call (sp_executesql or a stored procedure).</summary>
    public sealed class SqlParam
    {
        public string Name;                  // with the leading @
        public object Value;                 // DBNull.Value for NULL; .NET value otherwise
        public string SqlType;               // "int", "nvarchar", "decimal", ... as declared by the client
        public bool IsOutput;
    }

    /// <summary>A result column, typed as SQL Server would type it.</summary>
    public sealed class ResultColumn
    {
        public string Name;
        public string SqlType;               // lower-case SQL Server type name: int, bigint, smallint, tinyint, bit,
                                             // decimal, numeric, money, float, real, datetime, datetime2, date, time,
                                             // datetimeoffset, nvarchar, varchar, nchar, char, ntext, text,
                                             // varbinary, binary, image, uniqueidentifier
        public int MaxLength = -1;           // characters/bytes for string/binary types, -1 for (max)
        public byte Precision, Scale;        // decimal/numeric
        public bool Nullable = true;
    }

    /// <summary>What one statement gives back: a row set (Columns != null) and/or a count of rows affected.</summary>
    public sealed class Result
    {
        public List<ResultColumn> Columns;   // null: no row set
        public List<object[]> Rows = new List<object[]>();   // values are .NET types matching SqlType or DBNull.Value
        public int RecordsAffected = -1;     // -1: no count (SELECT returns Rows.Count in DONE anyway)
        public Dictionary<string, object> OutputParams; // values of OUTPUT parameters of an RPC, by name
        public string NewDatabase;           // set after USE: the front end sends the ENVCHANGE
        public List<(int Number, string Text)> Messages;   // informational messages (INFO tokens) sent before the result
    }

    /// <summary>An error sent back as a TDS ERROR token.</summary>
    public sealed class SqlServerException : Exception
    {
        public int Number;                   // SQL Server's error number (e.g. 547 foreign key, 2627 unique key, 208 bad object)
        public byte Class = 16;
        public byte State = 1;
        public SqlServerException(int number, string message, byte @class = 16) : base(message) { Number = number; Class = @class; }
    }

    public interface ISqlEngine
    {
        /// <summary>Runs a batch (SQL text of a SQLBatch packet, or the statement of sp_executesql with its
        /// parameters). Yields one Result per statement that gives something back. Throws SqlServerException.</summary>
        IEnumerable<Result> Execute(Session session, string sql, IReadOnlyList<SqlParam> parameters);
        void BeginTransaction(Session session);
        void Commit(Session session);
        void Rollback(Session session);
        void Close(Session session);
    }
}
