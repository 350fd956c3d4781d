namespace FenteDex.SynchService.ViewModel.Properties
{
    /// <summary>
    /// T-SQL templates of the install (Update), ClearStamp and Destroy scripts of the synch
    /// service, filled with string.Format and split on GO lines by Resources.ExecuteScript. Every
    /// step leaves tables, columns, indexes and triggers that already exist (or tables that do not)
    /// alone, so the scripts can run at each start.
    /// </summary>
    internal static class Resources
    {
        /// <summary>{0} table, {1} stamp column: adds the nullable stamp column.</summary>
        internal static string AddColumns => @"IF OBJECT_ID(N'[{0}]') IS NOT NULL AND NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'[{0}]') AND name = N'{1}')
    ALTER TABLE [{0}] ADD [{1}] datetime NULL
GO";

        /// <summary>{0} table, {1} column (Synch_ID): adds the row guid, filled for the rows already there.</summary>
        internal static string AddSynchID => @"IF OBJECT_ID(N'[{0}]') IS NOT NULL AND NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'[{0}]') AND name = N'{1}')
    ALTER TABLE [{0}] ADD [{1}] uniqueidentifier NOT NULL CONSTRAINT [DF_{0}_{1}] DEFAULT NEWID()
GO";

        /// <summary>{0} table, {1} column, {2} index name.</summary>
        internal static string AddIndexColumns => @"IF OBJECT_ID(N'[{0}]') IS NOT NULL AND NOT EXISTS (SELECT 1 FROM sys.indexes WHERE object_id = OBJECT_ID(N'[{0}]') AND name = N'{2}')
    CREATE INDEX [{2}] ON [{0}] ([{1}])
GO";

        /// <summary>{0} table, {1} column (Synch_ID), {2} index name.</summary>
        internal static string AddIndexGuid => @"IF OBJECT_ID(N'[{0}]') IS NOT NULL AND NOT EXISTS (SELECT 1 FROM sys.indexes WHERE object_id = OBJECT_ID(N'[{0}]') AND name = N'{2}')
    CREATE INDEX [{2}] ON [{0}] ([{1}])
GO";

        /// <summary>
        /// {0} trigger, {1} table, {2} key column, {3} stamp column: a change to a row that does not
        /// write the stamp itself clears the stamp, so the row is exported again.
        /// </summary>
        internal static string TriggerUpdt => @"IF OBJECT_ID(N'[{1}]') IS NOT NULL AND OBJECT_ID(N'[dbo].[{0}]') IS NULL
    EXEC(N'CREATE TRIGGER [dbo].[{0}] ON [{1}] AFTER INSERT, UPDATE AS
BEGIN
    SET NOCOUNT ON;
    IF NOT(UPDATE([{3}]))
        UPDATE [{1}] SET [{3}] = NULL WHERE [{2}] IN (SELECT [{2}] FROM inserted);
END')
GO";

        /// <summary>
        /// {0} trigger, {1} table, {2} key column, {3} stamp column, {4} the IF filter of the
        /// update part, {5} application name of the synch service: as TriggerUpdt, and a delete
        /// made by another program is logged in S023_Movimentacao_Sincronizada.
        /// </summary>
        internal static string TriggerDelAndUpdt => @"IF OBJECT_ID(N'[{1}]') IS NOT NULL AND OBJECT_ID(N'[dbo].[{0}]') IS NULL
    EXEC(N'CREATE TRIGGER [dbo].[{0}] ON [{1}] AFTER INSERT, UPDATE, DELETE AS
BEGIN
    SET NOCOUNT ON;
    IF EXISTS (SELECT 1 FROM inserted)
    BEGIN
        {4}
            UPDATE [{1}] SET [{3}] = NULL WHERE [{2}] IN (SELECT [{2}] FROM inserted);
    END
    ELSE IF EXISTS (SELECT 1 FROM deleted)
        IF APP_NAME() <> N''{5}''
            INSERT INTO [S023_Movimentacao_Sincronizada] (S023_Data, S023_Registro, S023_ColumnPk, S023_ValuePk)
                SELECT GETDATE(), N''{1}'', N''{2}'', CAST([{2}] AS nvarchar(100)) FROM deleted;
END')
GO";

        /// <summary>{0} table, {1} stamp column: every row is exported again.</summary>
        internal static string StampUpdateClear => @"IF EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'[{0}]') AND name = N'{1}')
    EXEC(N'UPDATE [{0}] SET [{1}] = NULL')
GO";

        /// <summary>{0} trigger.</summary>
        internal static string DropTrigger_001 => @"IF OBJECT_ID(N'[dbo].[{0}]') IS NOT NULL
    DROP TRIGGER [dbo].[{0}]
GO";

        /// <summary>{0} table, {1} index name.</summary>
        internal static string DropIndex_002 => @"IF EXISTS (SELECT 1 FROM sys.indexes WHERE object_id = OBJECT_ID(N'[{0}]') AND name = N'{1}')
    DROP INDEX [{1}] ON [{0}]
GO";

        /// <summary>{0} table, {1} column.</summary>
        internal static string DropColumn_003 => @"IF EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'[{0}]') AND name = N'{1}')
    ALTER TABLE [{0}] DROP COLUMN [{1}]
GO";

        /// <summary>{0} table, {1} column (Synch_ID): the default that AddSynchID put on it.</summary>
        internal static string DropIndexsGuidID_004 => @"IF OBJECT_ID(N'[DF_{0}_{1}]') IS NOT NULL
    ALTER TABLE [{0}] DROP CONSTRAINT [DF_{0}_{1}]
GO";
    }
}
