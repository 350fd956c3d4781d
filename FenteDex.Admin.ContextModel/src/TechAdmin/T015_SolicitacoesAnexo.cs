namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Attachment row for a development request; it holds a path, not the file contents.
    /// </summary>
    public class T015_SolicitacoesAnexo
    {
        // Chave primária
        public int T015_ID { get; set; } // T015_ID (Primary key)
    
        // T015_SolicitacoesAnexo
        public int T013_ID { get; set; } // T013_ID
        /// <summary>
        /// Required by the configuration, so saving with null fails validation.
        /// </summary>
        public string T015_Path { get; set; } // T015_Path

        // Foreign keys
    
        /// <summary>
        /// Pai T013_SolicitacoesDesenvolvimento pelo FK FK_T015_SolicitacoesAnexo_T013_SolicitacoesDesenvolvimento
        /// </summary>
        public virtual T013_SolicitacoesDesenvolvimento T013SolicitacoesDesenvolvimento { get; set; } // T015_SolicitacoesAnexo.FK_T015_SolicitacoesAnexo_T013_SolicitacoesDesenvolvimento
    
        /// <summary>
        /// Empty constructor kept so Entity Framework can materialize rows and build proxies for
        /// the virtual navigation.
        /// </summary>
        public T015_SolicitacoesAnexo()
        {
        }
    }
}
