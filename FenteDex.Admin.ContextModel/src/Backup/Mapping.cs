/*
 * Maps backup settings, statistics, notifications, in-progress clients, users and profiles to SQL
 * tables through data annotations, and seeds those tables from JSON files. Deserializer turns a
 * file's text into an ImportBase<T> envelope holding a table name, a version, a publish date and
 * the rows. SeedFile.SeedBulk reads App_Data\{TypeName}.json, compares the file version with the
 * one recorded in L003_Log_Tabela and, when the file is newer, loads the rows through SqlBulk
 * before recording the new version. SqlBulk builds a DataTable and SqlBulkCopy column mappings
 * from the entity properties, then merges or inserts depending on whether the table already held
 * rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace FenteDex.Admin.ContextModel.Backup
{

    /// <summary>
    /// Entity for the S001_Parametros table; Required marks columns that must not be null, and
    /// StringLength sets the maximum length Entity Framework checks before SaveChanges, e.g. 50
    /// characters for the server name.
    /// </summary>
    [Table("S001_Parametros")]
    public class S001_Parametros
    {
        [Key]
        [Column("S001_ID")]
        public int S001_ID { get; set; }

        [Required]
        [Column("S001_Servidor_Banco")]
        [StringLength(50)]
        public string S001_Servidor_Banco { get; set; }

        [Required]
        [Column("S001_Banco_Dados")]
        [StringLength(50)]
        public string S001_Banco_Dados { get; set; }

        [Required]
        [Column("S001_Usuario_Banco")]
        [StringLength(20)]
        public string S001_Usuario_Banco { get; set; }

        [Required]
        [Column("S001_Senha_Banco")]
        [StringLength(60)]
        public string S001_Senha_Banco { get; set; }

        [Column("S001_Quantidade_Diretorio")]
        public int S001_Quantidade_Diretorio { get; set; }

        [Column("S001_Permite_Diferencial")]
        public bool S001_Permite_Diferencial { get; set; }
        [Column("S001_Substituir_Banco")]
        public bool S001_Substituir_Banco { get; set; }

        [Required]
        [Column("S001_Caminho_Restauracao")]
        [StringLength(100)]
        public string S001_Caminho_Restauracao { get; set; }

        [Required]
        [Column("S001_Intervalo_Restauracao")]
        [StringLength(10)]
        public string S001_Intervalo_Restauracao { get; set; }

        /// <summary>
        /// Nullable, so a row can exist with no next run scheduled.
        /// </summary>
        [Column("S001_Proxima_Execucao")]
        public DateTime? S001_Proxima_Execucao { get; set; }

        [Column("S001_Host_Email")]
        [StringLength(20)]
        public string S001_Host_Email { get; set; }

        [Column("S001_Usuario_Email")]
        [StringLength(20)]
        public string S001_Usuario_Email { get; set; }

        [Column("S001_Senha_Email")]
        [StringLength(20)]
        public string S001_Senha_Email { get; set; }

        /// <summary>
        /// Nullable like the SSL and authentication flags that follow, so the e-mail settings can
        /// stay empty while the required database settings are filled.
        /// </summary>
        [Column("S001_Porta_Email")]
        public int? S001_Porta_Email { get; set; }

        [Column("S001_SSL_Email")]
        public bool? S001_SSL_Email { get; set; }

        [Column("S001_Autentic_Email")]
        public bool? S001_Autentic_Email { get; set; }

        [Column("S001_Email_Destinatario1")]
        [StringLength(50)]
        public string S001_Email_Destinatario1 { get; set; }

        [Column("S001_Email_Destinatario2")]
        [StringLength(50)]
        public string S001_Email_Destinatario2 { get; set; }

        [Column("S001_Enviar_Email")]
        public bool S001_Enviar_Email { get; set; }
        [Column("S001_Azure_Container")]
        [StringLength(100)]
        public string S001_Azure_Container { get; set; }
        [Column("S001_Tipo_Nuvem")]
        public int S001_Tipo_Nuvem { get; set; }
        [Column("S001_Quantidade_Threads")]
        public int S001_Quantidade_Threads { get; set; }
        [Column("S001_Desativado")]
        public bool S001_Desativado { get; set; }
    }

    /// <summary>
    /// One row per statistics snapshot; the counters are plain ints stamped with S002_Data_Hora.
    /// </summary>
    [Table("S002_Estatisticas")]
    public class S002_Estatisticas
    {
        [Key]
        [Column("S002_ID")]
        public int S002_ID { get; set; }

        [Column("S002_Quantidade_Clientes")]
        public int S002_Quantidade_Clientes { get; set; }

        [Column("S002_Quantidade_Erros")]
        public int S002_Quantidade_Erros { get; set; }

        [Column("S002_Quantidade_Alertas")]
        public int S002_Quantidade_Alertas { get; set; }

        [Column("S002_Quantidade_Sucesso")]
        public int S002_Quantidade_Sucesso { get; set; }

        [Column("S002_Quantidade_Processando")]
        public int S002_Quantidade_Processando { get; set; }

        [Column("S002_Quantidade_Downloading")]
        public int S002_Quantidade_Downloading { get; set; }

        [Column("S002_Data_Hora")]
        public DateTime S002_Data_Hora { get; set; }
    }

    /// <summary>
    /// Notification row; the type id column is named with the S004 prefix to match the key of
    /// S004_Tipo_Notificacao.
    /// </summary>
    [Table("S003_Notificacoes")]
    public class S003_Notificacoes
    {


        [Key]
        [Column("S003_ID")]
        public int S003_ID { get; set; }
        [Required]
        [Column("S003_Titulo")]
        [StringLength(40)]
        public string S003_Titulo { get; set; }
        [Required]
        [Column("S003_Conteudo")]
        public string S003_Conteudo { get; set; }
        [Column("S004_Tipo_Notificacao_ID")]
        public int S004_Tipo_Notificacao_ID { get; set; }
        [Column("S003_Data_Notificacao")]
        public DateTime S003_Data_Notificacao { get; set; }
        /// <summary>
        /// Virtual so Entity Framework can override it in a proxy and load the type on first
        /// access.
        /// </summary>
        public virtual S004_Tipo_Notificacao S004_Tipo_Notificacao { get; set; }
    }

    [Table("S004_Tipo_Notificacao")]
    public class S004_Tipo_Notificacao
    {
        /// <summary>
        /// Starts the collection empty so notifications can be added to a new type without a null
        /// check.
        /// </summary>
        public S004_Tipo_Notificacao()
        {
            this.S003_Notificacoes = new HashSet<S003_Notificacoes>();
        }
        /// <summary>
        /// DatabaseGeneratedOption.None means the database does not generate the id, so every
        /// inserted type, including seeded ones, must carry its own S004_ID.
        /// </summary>
        [Key]
        [Column("S004_ID")]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int S004_ID { get; set; }

        [Required]
        [StringLength(20)]
        [Column("S004_Tipo")]
        public string S004_Tipo { get; set; }
        [Required]
        [StringLength(60)]
        [Column("S004_Icone")]
        public string S004_Icone { get; set; }
        public virtual ICollection<S003_Notificacoes> S003_Notificacoes { get; set; }
    }

    [Table("S005_Processando")]
    public class S005_Processando
    {
        /// <summary>
        /// The key is a string of at most 14 characters supplied by the caller, not a generated
        /// number.
        /// </summary>
        [Key]
        [Required]
        [Column("S005_ClienteID")]
        [StringLength(14)]
        public string S005_ClienteID { get; set; }
        [Required]
        [Column("S005_TaskID")]
        public int S005_TaskID { get; set; }
        [Column("S005_DataInicio")]
        public System.DateTime S005_DataInicio { get; set; }
    }

    [Table("U001_Usuarios")]
    public class U001_Usuarios
    {
        /// <summary>
        /// Unlike the profile class, this constructor leaves L002_Log_Login null on a new instance.
        /// </summary>
        public U001_Usuarios()
        {

        }
        [Key]
        [Column("U001_ID")]
        public int U001_ID { get; set; }
        [Required]
        [Column("U001_Nome")]
        [StringLength(100)]
        public string U001_Nome { get; set; }
        [Required]
        [Column("U001_Usuario")]
        [StringLength(20)]
        public string U001_Usuario { get; set; }
        [Required]
        [Column("U001_Senha")]
        [StringLength(100)]
        public string U001_Senha { get; set; }
        [Required]
        [Column("U001_Email")]
        [StringLength(100)]
        public string U001_Email { get; set; }
        [Column("U001_Data_Cadastro")]
        public DateTime U001_Data_Cadastro { get; set; }
        [Column("U001_Desativado")]
        public bool U001_Desativado { get; set; }
        [Column("U002_Perfil_ID")]
        public int U002_Perfil_ID { get; set; }
        public virtual U002_Perfil_Usuario U002_Perfil_Usuario { get; set; }
        public virtual ICollection<L002_Log_Login> L002_Log_Login  { get; set; }
    }

    [Table("U002_Perfil_Usuario")]
    public class U002_Perfil_Usuario
    {
        public U002_Perfil_Usuario()
        {
            this.U001_Usuarios = new HashSet<U001_Usuarios>();
        }
        /// <summary>
        /// Profile ids are supplied by the caller, as with S004_ID, so seed data must include them.
        /// </summary>
        [Key]
        [Column("U002_ID")]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int U002_ID { get; set; }
        [Required]
        [Column("U002_Nome")]
        [StringLength(40)]
        public string U002_Nome { get; set; }
        public virtual ICollection<U001_Usuarios> U001_Usuarios { get; set; }
    }

    public static class Deserializer
    {
        /// <summary>
        /// Reads the whole file as text, writes the file name to the console, and returns the JSON
        /// parsed as an ImportBase&lt;T&gt; envelope.
        /// </summary>
        public static ImportBase<T> DeserializerJsonFile<T>(string localFile) where T : class
        {
            StreamReader objStreamReader = File.OpenText(localFile);            
            System.Console.WriteLine("\\n\\n-------------------------------------");
            System.Console.WriteLine("File: " + localFile + "\\n\\n");

            // Turns each backslash-apostrophe pair into a plain apostrophe before parsing, so
            // it\'s becomes it's.
            string json = objStreamReader.ReadToEnd().Replace("\\'", "'");

            // The serializer is built for the envelope type, so the JSON root must carry Table,
            // Version, Publish and Data.
            DataContractJsonSerializer serializerToCoords = new DataContractJsonSerializer(typeof(ImportBase<T>));

            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json));            
            return (ImportBase<T>)serializerToCoords.ReadObject(stream);
        }

        /// <summary>
        /// Same cleanup as the file variant, but the text is parsed straight into T with no
        /// envelope.
        /// </summary>
        public static T DeserializerJsonContent<T>(string content) where T : class
        {
            DataContractJsonSerializer serializerToCoords = new DataContractJsonSerializer(typeof(T));
          
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(content.Replace("\\'", "'")));
            return (T)serializerToCoords.ReadObject(stream);
        }
    }

    /// <summary>
    /// Envelope of a seed file: SeedBulk matches Table against the log, parses Version as a whole
    /// number, stores Publish as the log date and bulk copies Data.
    /// </summary>
    public class ImportBase<T> where T : class
    {
        [DataMember]
        public string Table { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public DateTime Publish { get; set; }
        [DataMember]
        public IList<T> Data { get; set; }
    }

    public static class SeedFile
    {
        /// <summary>
        /// When bIsTableRelationship is true, the destination table is emptied before the file rows
        /// are loaded.
        /// </summary>
        public static void SeedBulk<T>(DBModel_Backup context, bool bIsTableRelationship) where T : class
        {
            try
            {
                var objClasse = typeof(T);

                // Builds the path by concatenation, so for S001_Parametros it looks for
                // BaseDirectory followed by App_Data\S001_Parametros.json.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"App_Data\" + typeof(T).Name + ".json"))
                {
                    var objDeserealizado = Deserializer.DeserializerJsonFile<T>(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory + @"App_Data\" + typeof(T).Name + ".json"));

                    //Verifica se a CustomTable necessita ser atualizada
                    var tb = context.L003_Log_Tabela.FirstOrDefault(l => l.L003_Tabela_Atualizada.Equals(objDeserealizado.Table));

                    // Version already applied to this table; a table with no log row counts as
                    // version 0, so any file with version 1 or higher gets loaded.
                    int iTableVersionAtual;
                    if (tb == null)
                    {
                        tb = new L003_Log_Tabela();
                        // A fresh log entity is prepared here and is saved only if the file turns
                        // out to be newer.
                        iTableVersionAtual = 0;
                    }
                    else
                        iTableVersionAtual = Convert.ToInt16(tb.L003_Versao_Atualizada);

                    //Verifica se arquivo e maior do que a versão atual
                    if (Convert.ToInt16(objDeserealizado.Version) > iTableVersionAtual && objDeserealizado.Table != null)
                    {
                        // Single throws unless T carries exactly one TableAttribute, whose name
                        // then goes into the DELETE and COUNT SQL. A non-zero count makes
                        // sqlBulkCopy merge instead of insert; with bIsTableRelationship true the
                        // table has just been emptied, so the count is 0 and the rows are
                        // inserted.
                        var attribute = (TableAttribute)objClasse.GetCustomAttributes(typeof(TableAttribute), false).Single();

                        //Inicializa o banco do Backup
                        if (bIsTableRelationship)
                            context.Database.ExecuteSqlCommand("DELETE FROM [" + attribute.Name + "]");

                        //Verifica quantidade de registros existente no banco
                        var listCountResult = context.Database.SqlQuery<int>("SELECT COUNT(*) FROM [" + attribute.Name + "]").ToList();

                        //Atualiza a tabela usando Bulk Copy
                        SqlBulk.sqlBulkCopy(objDeserealizado.Data, context.Database.Connection.ConnectionString, listCountResult[0] > 0 ? true : false);

                        //Atualiza o Log de Configuração
                        tb.L003_Data_Hora = objDeserealizado.Publish;
                        // Records the transition, e.g. previous version "0" and new version "3"
                        // for a first load of a version 3 file.
                        tb.L003_Tabela_Atualizada = objDeserealizado.Table;
                        tb.L003_Versao_Anterior = iTableVersionAtual.ToString();
                        tb.L003_Versao_Atualizada = objDeserealizado.Version;
                        tb.L003_Mensagem = "Atualizado com Sucesso";

                        // AddOrUpdate matches on L003_ID, so an existing log row is overwritten in
                        // place and a new one is added.
                        context.L003_Log_Tabela.AddOrUpdate(p => p.L003_ID, tb);
                    }
                }
                else
                {
                    // With no file, a log row still records the table with fixed placeholder text
                    // instead of version numbers.
                    var tb = new L003_Log_Tabela();
                    var objDeserealizado = new ImportBase<T> { Table = typeof(T).Name };

                    if (objDeserealizado.Table != null)
                    {
                        tb.L003_Data_Hora = DateTime.Now;
                        tb.L003_Tabela_Atualizada = objDeserealizado.Table;
                        tb.L003_Versao_Anterior = "INEXISTENTE";
                        tb.L003_Versao_Atualizada = "INEXISTENTE";
                        tb.L003_Mensagem = "ARQUIVO INEXISTENTE";

                        context.L003_Log_Tabela.AddOrUpdate(p => p.L003_ID, tb);
                    }
                }

                // Only the log changes wait for this call; the DELETE ran immediately through
                // ExecuteSqlCommand and the bulk copy runs on its own connection.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception whose message is the original message after the
                // prefix.
                throw new Exception("Erro:" + ex.Message);
            }
        }
    }

    public static class SqlBulk
    {
        /// <summary>
        /// Converte um objeto do tipo IEnumerable em um DataTable, inserindo os tipos conforme forem inclusos na classe
        /// </summary>
        /// <param name="Name">Nome da tabela</param>
        /// <param name="objectQry">Consulta no momento inclusa em um objeto IEnumerable</param>        
        /// <returns>Retorna o DataTable preenchido</returns>
        public static DataTable CopyToDataTable(string Name, System.Collections.IEnumerable objectQry, ref SqlBulkCopy blkCopy)
        {
            // The DataTable carries the destination table name; its columns are built from the
            // first element only.
            DataTable objDataTable = new DataTable(Name);
            List<DataColumn> tableKeys = new List<DataColumn>();

            // Projects each element to its property array; the loop below breaks after the first,
            // so the column layout comes from the first element's runtime type, and an empty
            // collection yields a table with no columns and no rows.
            var objectType = objectQry.Cast<object>()
                .Select(item => item.GetType().GetProperties());

            //Inclui as colunas na Tabela em memória
            foreach (var objElements in objectType)
            {
                foreach (PropertyInfo objPropertyInfo in objElements.Where(t => t.IsDbColumn()))
                {
                    // DataColumn does not accept Nullable<T>, so the underlying type is taken from
                    // the property's text: "System.Nullable`1[System.Int32] S001_Porta_Email"
                    // split on the brackets gives "System.Int32", which Type.GetType resolves.
                    DataColumn objDataColumn;

                    //Verifica o tipo da coluna
                    if (objPropertyInfo.PropertyType.Name == "Nullable`1")
                        objDataColumn = new DataColumn(objPropertyInfo.ColumnName(), Type.GetType(objPropertyInfo.ToString().Split('[', ']')[1]));
                    else
                        objDataColumn = new DataColumn(objPropertyInfo.ColumnName(), objPropertyInfo.PropertyType);

                    // The DataTable column and the bulk copy mapping below both use ColumnName(),
                    // so the names must match the database columns.
                    objDataTable.Columns.Add(objDataColumn);

                    //Inclui se é Chave Primária
                    if (objPropertyInfo.IsDbColumnPK())
                        if (objPropertyInfo.IsDbColmunIdentity())
                            tableKeys.Add(objDataColumn);

                    // Source and destination mappings share the same name, which ties each
                    // DataTable column to the database column of that name.
                    blkCopy.ColumnMappings.Add(objPropertyInfo.ColumnName(), objPropertyInfo.ColumnName());
                }

                // Only properties that pass both the key check and the identity check become the
                // DataTable primary key, after which Rows.Add rejects a duplicate key value with a
                // ConstraintException.
                if (tableKeys.Any())
                    objDataTable.PrimaryKey = tableKeys.ToArray();

                break;
            }

            //Preenche os valores da tabela em memóra com a respectiva consulta
            foreach (var objElement in objectQry)
            {
                // Properties are read again for every element, and each value is written by
                // position i into the row.
                var objProperties = objElement.GetType().GetProperties();
                DataRow objDataRow = objDataTable.NewRow();

                for (int i = 0; i < objProperties.Length; i++)
                {
                    // A DataRow rejects null, so a null property value is stored as DBNull.Value.
                    var objValue = objProperties[i].GetValue(objElement, null) ?? DBNull.Value;

                    //Adiciona na tabela em memória, não incluindo colunas que não possuem banco de dados, somente as virtuais.
                    if (objProperties[i].IsDbColumn())
                    {
                        objDataRow[i] = objValue;
                    }
                }

                // The row is added only after all of its values are set, so the key constraint is
                // checked against complete rows.
                objDataTable.Rows.Add(objDataRow);
            }

            return objDataTable;
        }

        /// <summary>
        /// Copia os registros de uma determinada coleção para tabela
        /// </summary>
        /// <typeparam name="T">Classe do Modelo</typeparam>        
        /// <param name="entities">Coleção a ser copiada</param>
        /// <param name="szConnectionString">String de conexão</param>
        /// <param name="bIsUpdate">Indica se a operação é uma atualização de cada collection</param>
        public static void sqlBulkCopy<T>(IEnumerable<T> entities, string szConnectionString, bool bIsUpdate)
        {
            //Cria objeto de conexão
            Type objClasse = typeof(T);
            // Opens a connection separate from the Entity Framework context, built from the same
            // connection string.
            var connection = new SqlConnection(szConnectionString);
            connection.Open();

            //Atribui o shema da tabela
            var attribute = (TableAttribute)objClasse.GetCustomAttributes(typeof(TableAttribute), false).Single();

            //Cria objeto de bulk copy
            var objBulkCopy = new SqlBulkCopy(connection)
            {
                DestinationTableName = attribute.Name
            };

            // The bulk copy is passed by ref so that CopyToDataTable adds the column mappings to
            // this same instance.
            var table = CopyToDataTable(attribute.Name, entities, ref objBulkCopy);

            // Rows go to the server 2000 per batch, and SqlRowsCopied is raised after every 50000
            // rows.
            objBulkCopy.BatchSize = 2000;
            objBulkCopy.NotifyAfter = 50000;

            // bIsUpdate picks the BulkMerge or BulkInsert extension; SeedBulk sets it when the
            // table already had rows.
            if (bIsUpdate)
                objBulkCopy.BulkMerge(table);
            else
                objBulkCopy.BulkInsert(table);

            // Closes the connection opened above once the copy has run.
            connection.Close();
        }
    }
}
