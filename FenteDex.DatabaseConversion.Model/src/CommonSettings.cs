/*
 * Holds the connection fields for one source database of four possible kinds and for one
 * destination, and checks them for empty values in two ways. IsValid walks every public property
 * by reflection and asks the position-based validator, which hands the source side to a
 * per-database switch, so only the fields of the chosen side and kind can fail. The IDataErrorInfo
 * indexer instead calls one flat switch that checks a field by name whatever the selection. Each
 * validator returns null for a filled or unknown property and a bracketed message otherwise.
 */
using System.ComponentModel;
using System.Reflection;

namespace FenteDex.DatabaseConversion.Model
{
    /// <summary>
    /// Implements IDataErrorInfo so data binding can ask for a message per property name; every
    /// check reads only the current values of this object's own properties.
    /// </summary>
    public class CommonSettings : IDataErrorInfo
    {
        /// <summary>
        /// 0 - FireBird / 1 - ORACLE / 2 - POSTGRES / 3 - SQLSERVER
        /// </summary>
        public int Sistema_Origem { get; set; } 

        public int Tipo_BancoDados { get; set; } 

        /// <summary>
        /// Servidor de Origem
        /// </summary>
        public string Origem_Servidor { get; set; }

        /// <summary>
        /// Usuário do  Servidor de Origem
        /// </summary>
        public string Origem_Usuario { get; set; }

        /// <summary>
        /// Banco de Dados de Origem
        /// </summary>
        public string Origem_BancoDados { get; set; }

        /// <summary>
        /// Servidor de Destino
        /// </summary>
        public string Destino_Servidor { get; set; }
        
        /// <summary>
        /// Usuário de Destino
        /// </summary>
        public string Destino_Usuario { get; set; }

        /// <summary>
        /// Senha de Destino
        /// </summary>
        public string Destino_Senha { get; set; }

        /// <summary>
        /// Banco de Dados de Destino
        /// </summary>
        public string Destino_BancoDados { get; set; }

        /// <summary>
        /// PARA CONEXÃO ORACLE
        /// </summary>
        public string Oracle_TnsName { get; set; }
        /// <summary>
        /// Oracle has no server or database field of its own: the TnsName plus these two
        /// credentials are all the Oracle check requires.
        /// </summary>
        public string Oracle_Usuario { get; set; }
        public string Oracle_Senha { get; set; }

        /// <summary>
        /// PARA CONEXÃO FIREBIRD
        /// </summary>
        public string Firebird_Servidor { get; set; }
        public string Firebird_Usuario { get; set; }
        public string Firebird_Senha { get; set; }
        public string Firebird_BancoDados { get; set; }

        /// <summary>
        /// PARA CONEXÃO POSTGRESS
        /// </summary>
        public string Postgres_Servidor { get; set; }
        /// <summary>
        /// Postgres is the only source kind with a port field, and the only one with five checked
        /// properties.
        /// </summary>
        public string Postgres_Senha { get; set; }
        public string Postgres_Usuario { get; set; }
        public string Postgres_BancoDados { get; set; }
        /// <summary>
        /// An int, so it is 0 when never set and can never be null.
        /// </summary>
        public int Postgres_Porta { get; set; }

        /// <summary>
        /// PARA CONEXÃO SQLSERVER
        /// </summary>
        public string Sqlserver_Servidor { get; set; }
        /// <summary>
        /// The SQL Server source fields mirror the four Destino_ fields, and their checks give the
        /// same messages apart from the [ORIGEM] prefix.
        /// </summary>
        public string Sqlserver_Usuario { get; set; }
        public string Sqlserver_Senha { get; set; }
        public string Sqlserver_BancoDados { get; set; }

        // Um validador por reflection que busca com base em all properties;
        public bool IsValid(int Position, int BD)
        {
            // GetProperties also returns Error, the indexer and every other field; their names
            // match no case below and give null, so they never fail. The loop stops at the first
            // message and only reports whether every check passed, not which failed: with Position
            // 1, BD 3 and an empty Sqlserver_Senha it returns false.
            foreach (PropertyInfo prop in GetType().GetProperties())
            {
                if (GetValidationError(prop.Name, Position, BD) != null)
                    return false;
            }
            // Also reached for any Position other than 1 or 2, since then no property yields a
            // message.
            return true;
        }

        // Valida quando utiliza o TIPO DE BANCO DE DADOS (Desmembrado)
        private string GetValidationErro_TipoBD(string propertyName, int idBD)
        {
            string error = null; // Retorna a mensagem de erro da validação.
            // idBD uses the Sistema_Origem codes; a value outside 0 to 3 matches no case, so every
            // field passes.
            switch (idBD)
            {
                case 1: // ORACLE
                    // Only the three Oracle fields are checked; the other kinds' fields fall
                    // through with a null message even when they are empty.
                    switch (propertyName)
                    {
                        case "Oracle_TnsName":
                            if (string.IsNullOrEmpty(Oracle_TnsName))
                                error = "[ORIGEM] -> Nome do servidor (TnsNames).";
                            break;
                        case "Oracle_Usuario":
                            if (string.IsNullOrEmpty(Oracle_Usuario))
                                error = "[ORIGEM] -> Usuário (Onde restaurou o banco).";
                            break;
                        case "Oracle_Senha":
                            if (string.IsNullOrEmpty(Oracle_Senha))
                                error = "[ORIGEM] -> Senha (Onde restaurou o banco).";
                            break;
                    }
                    break;

                case 2: // POSTGRES
                    switch (propertyName)
                    {
                        case "Postgres_Servidor":
                            if (string.IsNullOrEmpty(Postgres_Servidor))
                                error = "[ORIGEM] -> Nome do servidor (IP ou localhost).";
                            break;
                        case "Postgres_Usuario":
                            if (string.IsNullOrEmpty(Postgres_Usuario))
                                error = "[ORIGEM] -> Usuário (Acesso ao Banco de Dados).";
                            break;
                        case "Postgres_Senha":
                            if (string.IsNullOrEmpty(Postgres_Senha))
                                error = "[ORIGEM] -> Senha (Acesso ao Banco de Dados).";
                            break;
                        case "Postgres_BancoDados":
                            if (string.IsNullOrEmpty(Postgres_BancoDados))
                                error = "[ORIGEM] -> Nome do banco (Nome da base).";
                            break;
                        case "Postgres_Porta":
                            if (string.IsNullOrEmpty(Postgres_Porta.ToString()))
                                error = "[ORIGEM] -> Porta (Acesso ao Banco de Dados).";
                            break;
                    }
                    break;

                case 3: // SQL SERVER
                    switch (propertyName)
                    {
                        case "Sqlserver_Servidor":
                            if (string.IsNullOrEmpty(Sqlserver_Servidor))
                                error = "[ORIGEM] -> Nome do servidor (IP ou HostName).";
                            break;
                        case "Sqlserver_Usuario":
                            if (string.IsNullOrEmpty(Sqlserver_Usuario))
                                error = "[ORIGEM] -> Usuário (Acesso ao Banco de Dados).";
                            break;
                        case "Sqlserver_Senha":
                            if (string.IsNullOrEmpty(Sqlserver_Senha))
                                error = "[ORIGEM] -> Senha (Acesso ao Banco de Dados).";
                            break;
                        case "Sqlserver_BancoDados":
                            if (string.IsNullOrEmpty(Sqlserver_BancoDados))
                                error = "[ORIGEM] -> Nome do banco (Nome da base).";
                            break;
                    }
                    break;

                // Firebird is code 0, the default of an int, so a BD that was never set selects
                // these checks.
                case 0: // FIREBIRD
                    switch (propertyName)
                    {
                        case "Firebird_Servidor":
                            if (string.IsNullOrEmpty(Firebird_Servidor))
                                error = "[ORIGEM] -> Nome do servidor (IP ou HostName).";
                            break;
                        case "Firebird_Usuario":
                            if (string.IsNullOrEmpty(Firebird_Usuario))
                                error = "[ORIGEM] -> Usuário (Acesso ao Banco de Dados).";
                            break;
                        case "Firebird_Senha":
                            if (string.IsNullOrEmpty(Firebird_Senha))
                                error = "[ORIGEM] -> Senha (Acesso ao Banco de Dados).";
                            break;
                        case "Firebird_BancoDados":
                            // This message asks for the full file path of the database on the
                            // server, unlike the shorter message the indexer gives for the same
                            // field.
                            if (string.IsNullOrEmpty(Firebird_BancoDados))
                                error = "[ORIGEM] -> Caminho do banco de dados no servidor. Ex: 'E:\\FireBird\\Backup\\Filial\\TGA3.FDB' (Caminho da base).";
                            break;
                    }
                    break;
            }
            return error;
        }

        /// <summary>
        /// Position picks the side: 1 checks the source through GetValidationErro_TipoBD with BD as
        /// its kind, 2 checks only the four Destino_ fields, and any other value returns null. For
        /// example, Position 2, BD 0 and an empty Destino_BancoDados: every Firebird field gives
        /// null because Position 2 never reaches them, while Destino_BancoDados gives the [DESTINO]
        /// database-name message, so IsValid returns false.
        /// </summary>
        private string GetValidationError(string propertyName, int Position, int BD)
        {
            string error = null; // Retorna a mensagem de erro da validação.
            switch (Position)
            {
                // The source messages depend on the database kind, so this is the only branch that
                // reads BD.
                case 1: // ORIGEM
                    error = GetValidationErro_TipoBD(propertyName, BD);
                    break;

                // The destination has a single set of fields, so they are checked the same way for
                // every BD.
                case 2: // DESTINO
                    switch (propertyName)
                    {
                        case "Destino_Servidor":
                            if (string.IsNullOrEmpty(Destino_Servidor))
                                error = "[DESTINO] -> Nome do servidor (IP ou HostName).";
                            break;
                        case "Destino_Usuario":
                            if (string.IsNullOrEmpty(Destino_Usuario))
                                error = "[DESTINO] -> Usuário (Acesso ao Banco de Dados).";
                            break;
                        case "Destino_Senha":
                            if (string.IsNullOrEmpty(Destino_Senha))
                                error = "[DESTINO] -> Senha (Acesso ao Banco de Dados).";
                            break;
                        case "Destino_BancoDados":
                            if (string.IsNullOrEmpty(Destino_BancoDados))
                                error = "[DESTINO] -> Nome do banco (Nome da base).";
                            break;
                    }
                    break;
            }
            return error;
        }

        // Valida o momento que sai da célula TEXTBOX [CaixaDeTexto]
        private string GetValidationError(string propertyName)
        {
            string error = null; // Retorna a mensagem de erro da validação.
            // A single switch over every source and destination field, with no regard to
            // Sistema_Origem or a position, so a bound Oracle field reports its empty value even
            // while Firebird is the chosen source; only IsValid applies the selection.
            switch (propertyName)
            {
                // The message texts match those of the position-based validators, except for
                // Firebird_BancoDados.
                case "Oracle_TnsName":
                    if (string.IsNullOrEmpty(Oracle_TnsName))
                        error = "[ORIGEM] -> Nome do servidor (TnsNames).";
                    break;
                case "Oracle_Usuario":
                    if (string.IsNullOrEmpty(Oracle_Usuario))
                        error = "[ORIGEM] -> Usuário (Onde restaurou o banco).";
                    break;
                case "Oracle_Senha":
                    if (string.IsNullOrEmpty(Oracle_Senha))
                        error = "[ORIGEM] -> Senha (Onde restaurou o banco).";
                    break;
                case "Postgres_Servidor":
                    if (string.IsNullOrEmpty(Postgres_Servidor))
                        error = "[ORIGEM] -> Nome do servidor (IP ou localhost).";
                    break;
                case "Postgres_Usuario":
                    if (string.IsNullOrEmpty(Postgres_Usuario))
                        error = "[ORIGEM] -> Usuário (Acesso ao Banco de Dados).";
                    break;
                case "Postgres_Senha":
                    if (string.IsNullOrEmpty(Postgres_Senha))
                        error = "[ORIGEM] -> Senha (Acesso ao Banco de Dados).";
                    break;
                case "Postgres_BancoDados":
                    if (string.IsNullOrEmpty(Postgres_BancoDados))
                        error = "[ORIGEM] -> Nome do banco (Nome da base).";
                    break;
                case "Postgres_Porta":
                    if (string.IsNullOrEmpty(Postgres_Porta.ToString()))
                        error = "[ORIGEM] -> Porta (Acesso ao Banco de Dados).";
                    break;
                case "Sqlserver_Servidor":
                    if (string.IsNullOrEmpty(Sqlserver_Servidor))
                        error = "[ORIGEM] -> Nome do servidor (IP ou HostName).";
                    break;
                case "Sqlserver_Usuario":
                    if (string.IsNullOrEmpty(Sqlserver_Usuario))
                        error = "[ORIGEM] -> Usuário (Acesso ao Banco de Dados).";
                    break;
                case "Sqlserver_Senha":
                    if (string.IsNullOrEmpty(Sqlserver_Senha))
                        error = "[ORIGEM] -> Senha (Acesso ao Banco de Dados).";
                    break;
                case "Sqlserver_BancoDados":
                    if (string.IsNullOrEmpty(Sqlserver_BancoDados))
                        error = "[ORIGEM] -> Nome do banco (Nome da base).";
                    break;
                case "Firebird_Servidor":
                    if (string.IsNullOrEmpty(Firebird_Servidor))
                        error = "[ORIGEM] -> Nome do servidor (IP ou HostName).";
                    break;
                case "Firebird_Usuario":
                    if (string.IsNullOrEmpty(Firebird_Usuario))
                        error = "[ORIGEM] -> Usuário (Acesso ao Banco de Dados).";
                    break;
                case "Firebird_Senha":
                    if (string.IsNullOrEmpty(Firebird_Senha))
                        error = "[ORIGEM] -> Senha (Acesso ao Banco de Dados).";
                    break;
                case "Firebird_BancoDados":
                    if (string.IsNullOrEmpty(Firebird_BancoDados))
                        error = "[ORIGEM] -> Nome do banco (Nome da base).";
                    break;
                case "Destino_Servidor":
                    if (string.IsNullOrEmpty(Destino_Servidor))
                        error = "[DESTINO] -> Nome do servidor (IP ou HostName).";
                    break;
                case "Destino_Usuario":
                    if (string.IsNullOrEmpty(Destino_Usuario))
                        error = "[DESTINO] -> Usuário (Acesso ao Banco de Dados).";
                    break;
                case "Destino_Senha":
                    if (string.IsNullOrEmpty(Destino_Senha))
                        error = "[DESTINO] -> Senha (Acesso ao Banco de Dados).";
                    break;
                case "Destino_BancoDados":
                    if (string.IsNullOrEmpty(Destino_BancoDados))
                        error = "[DESTINO] -> Nome do banco (Nome da base).";
                    break;
            }
            // Null means the field is filled or its name has no case here.
            return error;
        }

        /// <summary>
        /// Null, so IDataErrorInfo reports no error for the object as a whole; every message comes
        /// per property through the indexer.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// columnName is the bound property's name, and a null result marks that field as valid.
        /// </summary>
        public string this[string columnName] => GetValidationError(columnName);
    }
}
