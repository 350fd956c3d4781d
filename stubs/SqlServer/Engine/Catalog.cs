// Stand-in for Microsoft SQL Server (engine part): the catalog views clients read (sys.*, INFORMATION_SCHEMA.*,
// sysdatabases) as TEMP views over sqlite_master, and OBJECT_ID/SCHEMA_ID and friends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace FenteDex.Stubs.SqlServer
{
    public sealed partial class SqliteEngine
    {
        const string UserTables = "m.type = 'table' AND m.name NOT LIKE 'sqlite!_%' ESCAPE '!' AND m.name NOT LIKE '!_!_tsql!_%' ESCAPE '!'";

        /// <summary>
        /// Several of these views give less than SQL Server does. sys.tables gives a fixed
        /// create_date and modify_date, and sys.columns gives 0 for precision, scale and both type
        /// ids. sys.indexes calls every index NONCLUSTERED, even a primary key's, and
        /// sys.default_constraints and sys.extended_properties are always empty. SQL Server reports
        /// real dates and type ids, makes a primary key clustered by default and lists each
        /// declared default.
        /// </summary>
        static readonly string[] CatalogViews =
        {
            $@"""sys.tables"" AS SELECT t_tname(m.name) AS name, t_objid(m.name) AS object_id, t_schema_id(t_sname(m.name)) AS schema_id, 0 AS principal_id,
                'U' AS type, 'USER_TABLE' AS type_desc, 0 AS parent_object_id, 0 AS is_ms_shipped, '2020-01-01 00:00:00' AS create_date, '2020-01-01 00:00:00' AS modify_date
                FROM main.sqlite_master m WHERE {UserTables}",
            $@"""sys.views"" AS SELECT t_tname(m.name) AS name, t_objid(m.name) AS object_id, t_schema_id(t_sname(m.name)) AS schema_id,
                'V' AS type, 'VIEW' AS type_desc, 0 AS parent_object_id, 0 AS is_ms_shipped FROM main.sqlite_master m WHERE m.type = 'view'",
            @"""sys.modules"" AS SELECT t_tname(name) AS name, t_objid(name) AS object_id, t_schema_id(t_sname(name)) AS schema_id, type,
                CASE type WHEN 'P' THEN 'SQL_STORED_PROCEDURE' WHEN 'FN' THEN 'SQL_SCALAR_FUNCTION' ELSE 'SQL_TRIGGER' END AS type_desc,
                CASE WHEN parent IS NULL THEN 0 ELSE t_objid(parent) END AS parent_object_id, 0 AS is_ms_shipped, disabled AS is_disabled, sql AS definition FROM main.__tsql_module",
            @"""sys.objects"" AS SELECT name, object_id, schema_id, type, type_desc, parent_object_id, is_ms_shipped FROM ""sys.tables""
                UNION ALL SELECT name, object_id, schema_id, type, type_desc, parent_object_id, is_ms_shipped FROM ""sys.views""
                UNION ALL SELECT name, object_id, schema_id, type, type_desc, parent_object_id, is_ms_shipped FROM ""sys.modules""",
            @"""sys.procedures"" AS SELECT name, object_id, schema_id, type, type_desc FROM ""sys.modules"" WHERE type = 'P'",
            @"""sys.sql_modules"" AS SELECT object_id, definition FROM ""sys.modules""",
            @"""sys.sysobjects"" AS SELECT name, object_id AS id, type AS xtype, type, 0 AS parent_obj, schema_id AS uid FROM ""sys.objects""",
            $@"""sys.schemas"" AS SELECT name, t_schema_id(name) AS schema_id, 1 AS principal_id FROM (SELECT 'dbo' AS name UNION SELECT 'guest' UNION SELECT 'INFORMATION_SCHEMA'
                UNION SELECT 'sys' UNION SELECT name FROM main.__tsql_schema UNION SELECT t_sname(m.name) FROM main.sqlite_master m WHERE {UserTables})",
            $@"""sys.columns"" AS SELECT t_objid(m.name) AS object_id, p.name AS name, p.cid + 1 AS column_id, t_typename(p.type) AS type_name,
                t_typelen(p.type) AS max_length, 0 AS precision, 0 AS scale, CASE WHEN p.""notnull"" THEN 0 ELSE 1 END AS is_nullable,
                CASE WHEN i.col IS NOT NULL THEN 1 ELSE 0 END AS is_identity, 0 AS is_computed, 0 AS system_type_id, 0 AS user_type_id
                FROM main.sqlite_master m JOIN pragma_table_info(m.name) p LEFT JOIN main.__tsql_identity i ON i.tbl = m.name AND i.col = p.name COLLATE NOCASE
                WHERE {UserTables}",
            @"""sys.syscolumns"" AS SELECT object_id AS id, name, column_id AS colid FROM ""sys.columns""",
            $@"""sys.indexes"" AS SELECT t_objid(m.name) AS object_id, CASE WHEN il.origin = 'pk' THEN 'PK_' || t_tname(m.name) ELSE substr(il.name, instr(il.name, '@') + 1) END AS name,
                il.seq + 1 AS index_id, 2 AS type, 'NONCLUSTERED' AS type_desc, il.""unique"" AS is_unique, CASE WHEN il.origin = 'pk' THEN 1 ELSE 0 END AS is_primary_key,
                CASE WHEN il.origin = 'u' THEN 1 ELSE 0 END AS is_unique_constraint, 0 AS is_disabled
                FROM main.sqlite_master m JOIN pragma_index_list(m.name) il WHERE {UserTables}",
            $@"""sys.foreign_keys"" AS SELECT 'FK_' || t_tname(m.name) || '_' || fk.""table"" AS name, t_objid(m.name) AS parent_object_id, t_objid(fk.""table"") AS referenced_object_id,
                0 AS is_disabled FROM main.sqlite_master m JOIN pragma_foreign_key_list(m.name) fk WHERE {UserTables} AND fk.seq = 0",
            @"""sys.default_constraints"" AS SELECT NULL AS name, 0 AS object_id, 0 AS parent_object_id, 0 AS parent_column_id, NULL AS definition WHERE 0",
            @"""sys.extended_properties"" AS SELECT 0 AS class, 0 AS major_id, 0 AS minor_id, NULL AS name, NULL AS value WHERE 0",
            @"""sys.triggers"" AS SELECT name, object_id, parent_object_id AS parent_id, is_disabled, 0 AS is_ms_shipped, 'OBJECT_OR_COLUMN' AS parent_class_desc FROM ""sys.modules"" WHERE type = 'TR'",
            $@"""sys.dm_os_host_info"" AS SELECT {SqlGen.Lit(OperatingSystem.IsWindows() ? "Windows" : "Linux")} AS host_platform,
                {SqlGen.Lit(System.Runtime.InteropServices.RuntimeInformation.OSDescription)} AS host_distribution, {SqlGen.Lit(Environment.OSVersion.Version.ToString())} AS host_release,
                '' AS host_service_pack_level, NULL AS host_sku, 1033 AS os_language_version",
            @"""sys.dm_hadr_cluster"" AS SELECT NULL AS cluster_name, NULL AS quorum_type, NULL AS quorum_type_desc, NULL AS quorum_state, NULL AS quorum_state_desc WHERE 0",
            @"""sys.database_recovery_status"" AS SELECT database_id, NULL AS database_guid, NULL AS family_guid, NULL AS last_log_backup_lsn, NULL AS recovery_fork_guid,
                NULL AS first_recovery_fork_guid, NULL AS fork_point_lsn FROM temp.""sys.databases""",
            @"""sys.change_tracking_databases"" AS SELECT 0 AS database_id, 0 AS is_auto_cleanup_on, 0 AS retention_period, 0 AS retention_period_units, NULL AS retention_period_units_desc WHERE 0",
            @"""sys.database_filestream_options"" AS SELECT 0 AS database_id, NULL AS directory_name, 0 AS non_transacted_access, NULL AS non_transacted_access_desc WHERE 0",
            @"""sys.syslanguages"" AS SELECT 0 AS langid, 7 AS datefirst, 'mdy' AS dateformat, 1033 AS lcid, 'us_english' AS name, 'English' AS alias, 1033 AS msglangid",
            @"""sys.fulltext_languages"" AS SELECT 0 AS lcid, NULL AS name WHERE 0",
            @"""sys.database_mirroring"" AS SELECT database_id, NULL AS mirroring_guid, NULL AS mirroring_state, NULL AS mirroring_role, NULL AS mirroring_partner_name,
                NULL AS mirroring_partner_instance, NULL AS mirroring_witness_name FROM temp.""sys.databases""",
            @"""sys.database_scoped_configurations"" AS SELECT 1 AS configuration_id, 'MAXDOP' AS name, 0 AS value, NULL AS value_for_secondary, 0 AS is_value_default
                UNION ALL SELECT 2, 'LEGACY_CARDINALITY_ESTIMATION', 0, NULL, 1 UNION ALL SELECT 3, 'PARAMETER_SNIFFING', 1, NULL, 1
                UNION ALL SELECT 4, 'QUERY_OPTIMIZER_HOTFIXES', 0, NULL, 1",
            @"""sys.dm_database_encryption_keys"" AS SELECT 0 AS database_id, 0 AS encryption_state, NULL AS create_date, NULL AS key_algorithm, 0 AS key_length WHERE 0",
            @"""sys.database_query_store_options"" AS SELECT 0 AS desired_state, 'OFF' AS desired_state_desc, 0 AS actual_state, 'OFF' AS actual_state_desc, 0 AS readonly_reason,
                0 AS current_storage_size_mb, 1000 AS max_storage_size_mb, 30 AS stale_query_threshold_days, 900 AS flush_interval_seconds, 60 AS interval_length_minutes,
                2 AS query_capture_mode, 1 AS size_based_cleanup_mode, 200 AS max_plans_per_query, 1 AS wait_stats_capture_mode, NULL AS capture_policy_execution_count,
                NULL AS capture_policy_total_compile_cpu_time_ms, NULL AS capture_policy_total_execution_cpu_time_ms, NULL AS capture_policy_stale_threshold_hours",
            @"""sys.internal_tables"" AS SELECT NULL AS name, 0 AS object_id, 0 AS parent_object_id, 0 AS internal_type, NULL AS internal_type_desc WHERE 0",
            @"""sys.database_files"" AS SELECT * FROM temp.""sys.master_files"" WHERE database_id = t_db_id()",
            $@"""information_schema.tables"" AS SELECT t_db_name() AS TABLE_CATALOG, t_sname(m.name) AS TABLE_SCHEMA, t_tname(m.name) AS TABLE_NAME,
                CASE m.type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE
                FROM main.sqlite_master m WHERE ({UserTables}) OR m.type = 'view'",
            $@"""information_schema.columns"" AS SELECT t_db_name() AS TABLE_CATALOG, t_sname(m.name) AS TABLE_SCHEMA, t_tname(m.name) AS TABLE_NAME, p.name AS COLUMN_NAME,
                p.cid + 1 AS ORDINAL_POSITION, p.dflt_value AS COLUMN_DEFAULT, CASE WHEN p.""notnull"" THEN 'NO' ELSE 'YES' END AS IS_NULLABLE,
                t_typename(p.type) AS DATA_TYPE, t_charlen(p.type) AS CHARACTER_MAXIMUM_LENGTH, t_precision(p.type) AS NUMERIC_PRECISION,
                t_scale(p.type) AS NUMERIC_SCALE, NULL AS DATETIME_PRECISION, NULL AS COLLATION_NAME
                FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE ({UserTables}) OR m.type = 'view'",
            $@"""information_schema.table_constraints"" AS SELECT t_db_name() AS CONSTRAINT_CATALOG, t_sname(m.name) AS CONSTRAINT_SCHEMA, 'PK_' || t_tname(m.name) AS CONSTRAINT_NAME,
                t_db_name() AS TABLE_CATALOG, t_sname(m.name) AS TABLE_SCHEMA, t_tname(m.name) AS TABLE_NAME, 'PRIMARY KEY' AS CONSTRAINT_TYPE
                FROM main.sqlite_master m JOIN pragma_index_list(m.name) il WHERE {UserTables} AND il.origin = 'pk'",
        };

        /// <summary>sys.databases: what the stand-in's databases are (SQLite files in SIMPLE recovery, online, multi-user,
        /// checksummed pages) and the options it has none of (0); name, id, date and read-only come from the file.</summary>
        static readonly string DatabaseColumns = "name nvarchar_128 COLLATE NOCASE, database_id int, source_database_id int, owner_sid varbinary_85 DEFAULT (X'01'), create_date datetime,"
            + " compatibility_level tinyint DEFAULT 160, collation_name nvarchar_128 DEFAULT 'SQL_Latin1_General_CP1_CI_AS', catalog_collation_type int DEFAULT 0,"
            + " catalog_collation_type_desc nvarchar_60 DEFAULT 'DATABASE_DEFAULT', user_access tinyint DEFAULT 0, user_access_desc nvarchar_60 DEFAULT 'MULTI_USER',"
            + " is_read_only bit, state tinyint DEFAULT 0, state_desc nvarchar_60 DEFAULT 'ONLINE', recovery_model tinyint DEFAULT 3, recovery_model_desc nvarchar_60 DEFAULT 'SIMPLE',"
            + " page_verify_option tinyint DEFAULT 2, page_verify_option_desc nvarchar_60 DEFAULT 'CHECKSUM', snapshot_isolation_state tinyint DEFAULT 0,"
            + " snapshot_isolation_state_desc nvarchar_60 DEFAULT 'OFF', log_reuse_wait tinyint DEFAULT 0, log_reuse_wait_desc nvarchar_60 DEFAULT 'NOTHING',"
            + " containment tinyint DEFAULT 0, containment_desc nvarchar_60 DEFAULT 'NONE', delayed_durability int DEFAULT 0, delayed_durability_desc nvarchar_60 DEFAULT 'DISABLED',"
            + " target_recovery_time_in_seconds int DEFAULT 60, default_language_lcid smallint, default_language_name nvarchar_128, default_fulltext_language_lcid int,"
            + " default_fulltext_language_name nvarchar_128, two_digit_year_cutoff smallint, service_broker_guid uniqueidentifier DEFAULT '00000000-0000-0000-0000-000000000000',"
            + " physical_database_name nvarchar_128, replica_id uniqueidentifier, group_database_id uniqueidentifier, resource_pool_id int,"
            + " is_auto_create_stats_on bit DEFAULT 1, is_auto_update_stats_on bit DEFAULT 1, is_cleanly_shutdown bit DEFAULT 0, is_nested_triggers_on bit, is_transform_noise_words_on bit, "
            + string.Join(", ", new[] { "is_auto_close_on", "is_auto_shrink_on", "is_in_standby", "is_supplemental_logging_enabled", "is_read_committed_snapshot_on",
                "is_auto_create_stats_incremental_on", "is_auto_update_stats_async_on", "is_ansi_null_default_on", "is_ansi_nulls_on", "is_ansi_padding_on", "is_ansi_warnings_on",
                "is_arithabort_on", "is_concat_null_yields_null_on", "is_numeric_roundabort_on", "is_quoted_identifier_on", "is_recursive_triggers_on", "is_cursor_close_on_commit_on",
                "is_local_cursor_default", "is_fulltext_enabled", "is_trustworthy_on", "is_db_chaining_on", "is_parameterization_forced", "is_master_key_encrypted_by_server",
                "is_query_store_on", "is_published", "is_subscribed", "is_merge_published", "is_distributor", "is_sync_with_backup", "is_broker_enabled", "is_date_correlation_on",
                "is_cdc_enabled", "is_encrypted", "is_honor_broker_priority_on", "is_memory_optimized_elevate_to_snapshot_on", "is_federation_member", "is_remote_data_archive_enabled",
                "is_mixed_page_allocation_on", "is_temporal_history_retention_enabled", "is_result_set_caching_on", "is_accelerated_database_recovery_on",
                "is_tempdb_spill_to_remote_store", "is_stale_page_detection_on", "is_memory_optimized_enabled", "is_data_retention_enabled", "is_ledger_on", "is_change_feed_enabled",
                "is_vorder_enabled", "is_optimized_locking_on" }.Select(c => c + " bit DEFAULT 0"));

        /// <summary>The catalog views filled per statement from the server's state, with their T-SQL column types.</summary>
        internal static readonly Dictionary<string, string> CatalogTables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["sys.databases"] = DatabaseColumns,
            ["sys.sysprocesses"] = "spid smallint, dbid smallint, loginame nvarchar_128, program_name nvarchar_128, hostname nvarchar_128, status nvarchar_30, cmd nvarchar_32, open_tran smallint",
            ["sys.dm_exec_sessions"] = "session_id smallint, login_name nvarchar_128, program_name nvarchar_128, host_name nvarchar_128, database_id smallint, status nvarchar_30,"
                + " is_user_process bit, open_transaction_count int, authenticating_database_id int",
            ["sys.dm_tran_locks"] = "request_session_id int, resource_type nvarchar_60, resource_database_id int, resource_associated_entity_id bigint, request_mode nvarchar_60,"
                + " request_status nvarchar_60",
            ["sys.dm_os_process_memory"] = "physical_memory_in_use_kb bigint, large_page_allocations_kb bigint, locked_page_allocations_kb bigint,"
                + " virtual_address_space_committed_kb bigint, memory_utilization_percentage int, process_physical_memory_low bit, process_virtual_memory_low bit",
            ["sys.partitions"] = "partition_id bigint, object_id int, index_id int, partition_number int DEFAULT 1, hobt_id bigint, rows bigint, data_compression tinyint DEFAULT 0,"
                + " data_compression_desc nvarchar_60 DEFAULT 'NONE'",
            ["sys.allocation_units"] = "allocation_unit_id bigint, type tinyint DEFAULT 1, type_desc nvarchar_60 DEFAULT 'IN_ROW_DATA', container_id bigint, data_space_id int DEFAULT 1,"
                + " total_pages bigint, used_pages bigint, data_pages bigint",
            ["sys.master_files"] = "database_id int, file_id int, file_guid uniqueidentifier, type tinyint, type_desc nvarchar_60, data_space_id int, name nvarchar_128 COLLATE NOCASE,"
                + " physical_name nvarchar_260, state tinyint DEFAULT 0, state_desc nvarchar_60 DEFAULT 'ONLINE', size int, max_size int DEFAULT -1, growth int DEFAULT 8192,"
                + " is_media_read_only bit DEFAULT 0, is_read_only bit DEFAULT 0, is_sparse bit DEFAULT 0, is_percent_growth bit DEFAULT 0, is_name_reserved bit DEFAULT 0",
        };

        /// <summary>The T-SQL type of a column of a catalog table (sys.database_files shows sys.master_files' rows).</summary>
        internal static string CatalogColumnType(string table, string column)
        {
            if (table.Equals("sys.database_files", StringComparison.OrdinalIgnoreCase)) table = "sys.master_files";
            if (!CatalogTables.TryGetValue(table, out var cols)) return null;
            var m = System.Text.RegularExpressions.Regex.Match(cols, @"(?:^|, )" + System.Text.RegularExpressions.Regex.Escape(column) + @" (\w+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        static void CatalogTable(State st, string name) => Exec(st, $"DROP TABLE IF EXISTS temp.{SqlGen.Q(name)}; CREATE TEMP TABLE {SqlGen.Q(name)}({CatalogTables[name]})");


        /// <summary>DATABASEPROPERTYEX: what the database file tells (read-only, last good DBCC CHECKDB kept in it).</summary>
        object DatabaseProperty(string db, string property)
        {
            var path = DbPath(db);
            if (path == null || !File.Exists(path)) return null;
            switch (property?.ToLowerInvariant())
            {
                case "updateability": return (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0 ? "READ_ONLY" : "READ_WRITE";
                // For any existing file, status, recovery and collation here are fixed values:
                // ONLINE, SIMPLE and one collation. SQL Server's DATABASEPROPERTYEX reports each
                // database's own state, recovery model and collation.
                case "status": return "ONLINE";
                case "useraccess": return (DbInfo(path, "user_access") ?? "0") switch { "1" => "SINGLE_USER", "2" => "RESTRICTED_USER", _ => "MULTI_USER" };
                case "recovery": return "SIMPLE";
                case "collation": return "SQL_Latin1_General_CP1_CI_AS";
                case "lastgoodcheckdbtime": return DbInfo(path, "lastgoodcheckdbtime");
                default: return null;
            }
        }

        /// <summary>A setting a database keeps in its own file (__tsql_dbinfo); null if not set.</summary>
        static string DbInfo(string path, string name)
        {
            if (!File.Exists(path) || new FileInfo(path).Length == 0) return null;
            using var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadOnly, Pooling = false }.ToString());
            c.Open();
            using var cmd = c.CreateCommand();
            cmd.CommandText = "SELECT value FROM __tsql_dbinfo WHERE name = @n";
            cmd.Parameters.AddWithValue("@n", name);
            try { return cmd.ExecuteScalar() as string; } catch (SqliteException) { return null; }
        }

        /// <summary>The pages of a b-tree in a SQLite file and how many are leaves, walked from its root page (file format:
        /// page header type 2/5 interior index/table, 10/13 leaf; interior cells start with the child page number).</summary>
        static (long Pages, long Leaves) BtreePages(FileStream file, long pageSize, long root)
        {
            long pages = 0, leaves = 0, count = file.Length / pageSize;
            var buf = new byte[pageSize];
            var todo = new Stack<long>();
            todo.Push(root);
            static long U32(byte[] b, int at) => (long)b[at] << 24 | (long)b[at + 1] << 16 | (long)b[at + 2] << 8 | b[at + 3];
            while (todo.Count > 0)
            {
                var page = todo.Pop();
                if (page < 1 || page > count) continue;
                file.Position = (page - 1) * pageSize;
                file.ReadExactly(buf);
                int h = page == 1 ? 100 : 0, cells = buf[h + 3] << 8 | buf[h + 4];
                switch (buf[h])
                {
                    case 2: case 5:
                        pages++;
                        for (int i = 0; i < cells; i++) todo.Push(U32(buf, buf[h + 12 + 2 * i] << 8 | buf[h + 13 + 2 * i]));
                        todo.Push(U32(buf, h + 8));
                        break;
                    case 10: case 13: pages++; leaves++; break;
                }
            }
            return (pages, leaves);
        }

        /// <summary>A stable object id for a SQLite table name.</summary>
        static long ObjId(string local)
        {
            // Ids come from a hash of the lowercased name, so a name always gets the same id, even
            // after its table is dropped and made again. SQL Server gives an object its id when
            // the object is created.
            uint h = 2166136261;
            foreach (var ch in local.ToLowerInvariant()) h = (h ^ ch) * 16777619;
            return (h & 0x3FFFFFFF) + 1000;
        }

        static long? SchemaId(State st, string name)
        {
            switch (name?.ToLowerInvariant())
            {
                case null: return null;
                case "dbo": return 1;
                case "guest": return 2;
                case "information_schema": return 3;
                case "sys": return 4;
            }
            var known = Scalar(st, "SELECT count(*) FROM __tsql_schema WHERE name = @n", ("@n", name)) is long a && a > 0
                || Scalar(st, "SELECT count(*) FROM sqlite_master WHERE name LIKE @n", ("@n", name + ".%")) is long b && b > 0;
            // A user schema's id is derived from its name as 5 plus a hash, not given out as
            // schemas are created as in SQL Server.
            return known ? 5 + ObjId(name) % 100000 : null;
        }

        static long? ObjectId(State st, string name)
        {
            var parts = NameParts(name);
            if (parts.Count == 0) return null;
            // Only the last two name parts are used and the lookup stays in this connection's own
            // catalog, so a database part is ignored. In SQL Server, OBJECT_ID with a three-part
            // name looks in the named database.
            var local = SqlGen.LocalName(parts.Count > 1 ? parts[^2] : null, parts[^1]);
            var schema = local.StartsWith("#") ? "temp" : "main";
            var found = Scalar(st, $"SELECT name FROM {schema}.sqlite_master WHERE type IN ('table', 'view') AND name = @n COLLATE NOCASE", ("@n", local)) as string
                ?? (schema == "main" ? Scalar(st, "SELECT name FROM __tsql_module WHERE name = @n", ("@n", local)) as string : null);
            if (found == null)
            {
                var key = Scalar(st, "SELECT name FROM sqlite_master WHERE type = 'table' AND sql LIKE @c", ("@c", "%CONSTRAINT " + SqlGen.Q(parts[^1]) + " %")) as string;
                if (key == null) return null;
                return ObjId(key + "/" + parts[^1]);
            }
            return ObjId(found);
        }

        void RegisterCatalogFunctions(State st)
        {
            var c = st.Conn;
            c.CreateFunction("t_objid", (string n) => ObjId(n));
            c.CreateFunction("t_sname", (string n) => SqlGen.SplitLocal(n).schema);
            c.CreateFunction("t_tname", (string n) => SqlGen.SplitLocal(n).name);
            c.CreateFunction("t_typename", (string t) => SqlValues.Column("", t).SqlType);
            c.CreateFunction("t_typelen", (string t) =>
            {
                var x = SqlValues.Column("", t);
                return (long)(x.SqlType switch
                {
                    "bigint" or "float" or "datetime" or "datetime2" or "money" => 8, "int" or "real" => 4, "smallint" => 2, "tinyint" or "bit" => 1,
                    "uniqueidentifier" => 16, "date" => 3, "time" => 5, "datetimeoffset" => 10, "decimal" or "numeric" => x.Precision > 19 ? 17 : 9,
                    _ => x.SqlType.StartsWith("n") && x.MaxLength > 0 ? x.MaxLength * 2 : x.MaxLength,
                });
            });
            c.CreateFunction("t_charlen", (string t) => { var x = SqlValues.Column("", t); return SqlValues.IsString(x.SqlType) || x.SqlType.Contains("binary") ? (long?)x.MaxLength : null; });
            c.CreateFunction("t_precision", (string t) => { var x = SqlValues.Column("", t); return x.Precision > 0 ? (long?)x.Precision : x.SqlType == "int" ? 10 : x.SqlType == "bigint" ? 19 : null; });
            c.CreateFunction("t_scale", (string t) => { var x = SqlValues.Column("", t); return x.Precision > 0 || x.SqlType.EndsWith("int") ? (long?)x.Scale : null; });
            c.CreateFunction("t_col_name", (long obj, long col) =>
                TableNames(st).Select(t => SqlGen.LocalName(t.Schema, t.Table)).Where(t => ObjId(t) == obj)
                    .Select(t => st.Columns(t).ElementAtOrDefault((int)col - 1).Name).FirstOrDefault());
            c.CreateFunction("t_object_name", (long obj) => TableNames(st).Where(t => ObjId(SqlGen.LocalName(t.Schema, t.Table)) == obj).Select(t => t.Table).FirstOrDefault());
            // SCHEMA_NAME() with no argument always gives dbo here, where SQL Server gives the
            // caller's default schema.
            c.CreateFunction("t_schema_name", () => "dbo");
            c.CreateFunction("t_schema_name", (long id) => id == 1 ? "dbo" : id == 2 ? "guest" : id == 3 ? "INFORMATION_SCHEMA" : id == 4 ? "sys"
                : TableNames(st).Select(t => t.Schema).Append(null).FirstOrDefault(n => n == null || SchemaId(st, n) == id));
            c.CreateFunction("t_objectproperty", (long? obj, string prop) =>
            {
                // Only tables are looked up, so a view or module id gives null here, and a
                // property outside the few handled below gives 0. SQL Server's OBJECTPROPERTY
                // answers for other kinds of object too and gives null for a property it does not
                // know.
                var table = TableNames(st).Select(t => SqlGen.LocalName(t.Schema, t.Table)).FirstOrDefault(t => ObjId(t) == obj);
                if (table == null) return (long?)null;
                switch (prop?.ToLowerInvariant())
                {
                    case "istable": case "isusertable": return 1;
                    case "tablehasforeignref":
                        return TableNames(st).Any(t => Scalar(st, "SELECT count(*) FROM pragma_foreign_key_list(@t) WHERE \"table\" = @r COLLATE NOCASE",
                            ("@t", SqlGen.LocalName(t.Schema, t.Table)), ("@r", table)) is long n && n > 0) ? 1 : 0;
                    case "tablehasforeignkey": return Scalar(st, "SELECT count(*) FROM pragma_foreign_key_list(@t)", ("@t", table)) is long k && k > 0 ? 1 : 0;
                    case "tablehasidentity": return Identity(st, table) != null ? 1 : 0;
                    case "tablehasprimarykey": return Scalar(st, "SELECT count(*) FROM pragma_table_info(@t) WHERE pk > 0", ("@t", table)) is long p && p > 0 ? 1 : 0;
                    default: return 0;
                }
            });
            c.CreateFunction("t_indexproperty", (long? obj, string index, string prop) =>
            {
                var table = TableNames(st).Select(t => SqlGen.LocalName(t.Schema, t.Table)).FirstOrDefault(t => ObjId(t) == obj);
                // Only IndexID is answered, and every other INDEXPROPERTY property gives null
                // here. SQL Server answers many more, such as IsClustered and IsUnique.
                if (table == null || !(prop ?? "").Equals("IndexID", StringComparison.OrdinalIgnoreCase)) return (long?)null;
                return Scalar(st, "SELECT seq + 2 FROM pragma_index_list(@t) WHERE name = @n COLLATE NOCASE", ("@t", table), ("@n", table + "@" + index)) as long?;
            });
            c.CreateFunction("t_columnproperty", (long? obj, string col, string prop) =>
            {
                var table = TableNames(st).Select(t => SqlGen.LocalName(t.Schema, t.Table)).FirstOrDefault(t => ObjId(t) == obj);
                if (table == null) return (long?)null;
                var type = st.ColumnType(table, col);
                if (type == null) return null;
                // A property other than the four handled gives 0 here, where SQL Server's
                // COLUMNPROPERTY gives null for a property it does not know.
                return prop?.ToLowerInvariant() switch
                {
                    "isidentity" => Identity(st, table)?.Col.Equals(col, StringComparison.OrdinalIgnoreCase) == true ? 1 : 0,
                    "allowsnull" => Scalar(st, "SELECT \"notnull\" FROM pragma_table_info(@t) WHERE name = @c COLLATE NOCASE", ("@t", table), ("@c", col)) is long nn && nn == 0 ? 1 : 0,
                    "precision" => SqlValues.Column("", type).MaxLength,
                    "columnid" => st.Columns(table).FindIndex(c => c.Name.Equals(col, StringComparison.OrdinalIgnoreCase)) + 1,
                    _ => 0,
                };
            });
        }

        /// <summary>Before a statement runs: attaches the other databases it names, creates the catalog views.</summary>
        void Prepare(State st, SqlGen gen)
        {
            foreach (var db in gen.Attach)
            {
                if (Scalar(st, "SELECT count(*) FROM pragma_database_list WHERE name = @n COLLATE NOCASE", ("@n", db)) is long n && n > 0) continue;
                var path = DbPath(db) ?? throw new SqlServerException(911, $"Database '{db}' does not exist. Make sure that the name is entered correctly.");
                Exec(st, $"ATTACH DATABASE @p AS {SqlGen.Q(db)}", ("@p", path));
            }
            if (gen.Catalog.Count == 0) return;
            if (!st.CatalogReady)
            {
                // The tables some views read exist (empty) from the start: SQLite checks every view when a column is dropped.
                CatalogTable(st, "sys.databases");
                CatalogTable(st, "sys.master_files");
                foreach (var v in CatalogViews) Exec(st, "CREATE TEMP VIEW IF NOT EXISTS " + v);
                st.CatalogReady = true;
            }
            foreach (var c in gen.Catalog)
            {
                if (c == "sys.databases" || c == "sys.sysdatabases")
                {
                    CatalogTable(st, "sys.databases");
                    Exec(st, "DROP TABLE IF EXISTS temp.\"sys.sysdatabases\"; CREATE TEMP TABLE \"sys.sysdatabases\"(name TEXT COLLATE NOCASE, dbid INTEGER, filename TEXT, crdate TEXT, status INTEGER);");
                    int id = 1;
                    foreach (var db in DatabaseNames())
                    {
                        var path = DbPath(db);
                        var created = System.IO.File.Exists(path) ? System.IO.File.GetCreationTime(path).ToString(SqlValues.DateFormat) : "2020-01-01 00:00:00";
                        var readOnly = System.IO.File.Exists(path) && (System.IO.File.GetAttributes(path) & System.IO.FileAttributes.ReadOnly) != 0;
                        var access = DbInfo(path, "user_access") ?? "0";
                        Exec(st, "INSERT INTO temp.\"sys.databases\"(name, database_id, create_date, is_read_only, physical_database_name, user_access, user_access_desc)"
                            + " VALUES (@n, @i, @d, @r, @n, @a, CASE @a WHEN '1' THEN 'SINGLE_USER' WHEN '2' THEN 'RESTRICTED_USER' ELSE 'MULTI_USER' END);"
                            + " INSERT INTO temp.\"sys.sysdatabases\" VALUES (@n, @i, @p, @d, 0)", ("@n", db), ("@i", id++), ("@d", created), ("@p", path), ("@r", readOnly ? 1 : 0), ("@a", long.Parse(access)));
                        if (id == 2) id = 5;
                    }
                }
                else if (c == "sys.dm_exec_sessions" || c == "sys.dm_tran_locks")
                {
                    // Every client session (signed in at server level: authenticated by master), and the shared lock each holds on its database.
                    CatalogTable(st, "sys.dm_exec_sessions");
                    CatalogTable(st, "sys.dm_tran_locks");
                    // Each session shows one granted shared DATABASE lock, whatever it actually
                    // holds. SQL Server lists every lock each session holds or waits for.
                    foreach (var s in Sessions.Values.Where(s => !s.Internal))
                        Exec(st, "INSERT INTO temp.\"sys.dm_exec_sessions\" VALUES (@i, @u, @a, '', t_db_id(@d), @s, 1, @t, 1);"
                            + " INSERT INTO temp.\"sys.dm_tran_locks\" VALUES (@i, 'DATABASE', t_db_id(@d), 0, 'S', 'GRANT')", ("@i", s.Id), ("@d", s.Database),
                            ("@u", s.UserName), ("@a", s.AppName), ("@s", s == st.Session ? "running" : "sleeping"), ("@t", s.TransactionDepth));
                }
                else if (c == "sys.dm_os_process_memory")
                {
                    // The stand-in's own process memory.
                    CatalogTable(st, c);
                    // memory_utilization_percentage is fixed at 100 and the large-page and
                    // locked-page figures at 0, where SQL Server reports its own measures.
                    Exec(st, "INSERT INTO temp.\"sys.dm_os_process_memory\" VALUES (@w, 0, 0, @v, 100, 0, 0)",
                        ("@w", Environment.WorkingSet / 1024), ("@v", System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64 / 1024));
                }
                else if (c == "sys.sysprocesses")
                {
                    CatalogTable(st, c);
                    foreach (var s in Sessions.Values.Where(s => !s.Internal))
                        Exec(st, "INSERT INTO temp.\"sys.sysprocesses\" VALUES (@i, t_db_id(@d), @u, @a, '', @s, @c, @t)", ("@i", s.Id), ("@d", s.Database), ("@u", s.UserName),
                            ("@a", s.AppName), ("@s", s == st.Session ? "runnable" : "sleeping"), ("@c", s == st.Session ? "SELECT" : "AWAITING COMMAND"), ("@t", s.TransactionDepth));
                }
                else if (c == "sys.partitions" || c == "sys.allocation_units")
                {
                    // One partition and one in-row allocation unit per SQLite b-tree: the table (index 1) and each of its
                    // indexes (2, ...); pages are the b-tree's bytes (dbstat) in 8 KB pages.
                    CatalogTable(st, "sys.partitions");
                    CatalogTable(st, "sys.allocation_units");
                    Scalar(st, "PRAGMA wal_checkpoint(PASSIVE)");
                    var pageSize = Convert.ToInt64(Scalar(st, "PRAGMA page_size"));
                    using var file = new FileStream(st.Conn.DataSource, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                    foreach (var (schema, table) in TableNames(st))
                    {
                        var local = SqlGen.LocalName(schema, table);
                        var rows = Scalar(st, $"SELECT count(*) FROM {SqlGen.Q(local)}");
                        var btrees = new List<(long Root, long Id)>();
                        using (var cmd = st.Conn.CreateCommand())
                        {
                            cmd.CommandText = "SELECT m.rootpage, coalesce(il.seq + 2, 1) FROM sqlite_master m LEFT JOIN pragma_index_list(@t) il ON il.name = m.name"
                                + " WHERE m.tbl_name = @t AND m.type IN ('table', 'index') AND m.rootpage > 0";
                            cmd.Parameters.AddWithValue("@t", local);
                            using var r = cmd.ExecuteReader();
                            while (r.Read()) btrees.Add((r.GetInt64(0), r.GetInt64(1)));
                        }
                        foreach (var (root, index) in btrees)
                        {
                            var (pages, leaves) = BtreePages(file, pageSize, root);
                            var id = ObjId(local) * 1000 + index;
                            Exec(st, "INSERT INTO temp.\"sys.partitions\"(partition_id, object_id, index_id, hobt_id, rows) VALUES (@p, @o, @i, @p, @r);"
                                + " INSERT INTO temp.\"sys.allocation_units\"(allocation_unit_id, container_id, total_pages, used_pages, data_pages) VALUES (@p, @p, @t, @t, @d)",
                                ("@p", id), ("@o", ObjId(local)), ("@i", index), ("@r", rows), ("@t", (pages * pageSize + 8191) / 8192), ("@d", (leaves * pageSize + 8191) / 8192));
                        }
                    }
                }
                else if (c == "sys.configurations")
                    Exec(st, "CREATE TEMP VIEW IF NOT EXISTS \"sys.configurations\" AS SELECT configuration_id, name, value, minimum, maximum, value_in_use, description,"
                        + $" is_dynamic, is_advanced FROM {MasterSchema(st)}.__tsql_config");
                else if (c == "sys.master_files" || c == "sys.database_files")
                {
                    // Each database has its SQLite file as data file (1) and its write-ahead log as log file (2); sizes in 8 KB pages.
                    CatalogTable(st, "sys.master_files");
                    foreach (var db in DatabaseNames())
                    {
                        var path = DbPath(db);
                        long Pages(string f) => System.IO.File.Exists(f) ? (new System.IO.FileInfo(f).Length + 8191) / 8192 : 0;
                        long DataPages(string f)   // the database's own size (pages in the file and in its log), in 8 KB pages
                        {
                            if (!File.Exists(f) || new FileInfo(f).Length == 0) return 0;
                            using var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = f, Mode = SqliteOpenMode.ReadOnly, Pooling = false }.ToString());
                            c.Open();
                            using var cmd = c.CreateCommand();
                            cmd.CommandText = "SELECT page_count * page_size FROM pragma_page_count, pragma_page_size";
                            return (Convert.ToInt64(cmd.ExecuteScalar()) + 8191) / 8192;
                        }
                        Exec(st, "INSERT INTO temp.\"sys.master_files\"(database_id, file_id, type, type_desc, data_space_id, name, physical_name, size)"
                            + " VALUES (t_db_id(@n), 1, 0, 'ROWS', 1, @n, @p, @s), (t_db_id(@n), 2, 1, 'LOG', 0, @n || '_log', @p || '-wal', @l)",
                            ("@n", db), ("@p", path), ("@s", DataPages(path)), ("@l", Pages(path + "-wal")));
                    }
                }
                else if (Scalar(st, "SELECT count(*) FROM temp.sqlite_master WHERE name = @n", ("@n", c)) is long k && k == 0)
                    throw new SqlServerException(208, $"Invalid object name '{c}'.");
            }
        }
    }
}
