namespace FenteDex.Admin.ContextModel.TechAdmin
{
	using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Logged customer phone call; both client and user ids are required foreign keys.
    /// </summary>
    public class T020_Ligacoes
    {
        // Chave primária
        public int T020_ID { get; set; } // T020_ID (Primary key)
    
        // T020_Ligacoes
        public int C003_ID_Cliente { get; set; } // C003_ID_Cliente
        /// <summary>
        /// Non-nullable, so every call must name a user; the shown navigation for it is
        /// C009_SobreLogin.
        /// </summary>
        public int C003_ID_Usuario { get; set; } // C003_ID_Usuario
        public string T020_ContatoNome { get; set; } // T020_ContatoNome (length: 50)
        public System.DateTime T020_DataHora { get; set; } // T020_DataHora
        public string T020_MotivoLigacao { get; set; } // T020_MotivoLigacao (length: 1000)
        public string T020_Observacao { get; set; } // T020_Observacao (length: 4000)
        /// <summary>
        /// Single-character status code; the configuration rejects longer values on save.
        /// </summary>
        public string T020_Status { get; set; } // T020_Status (length: 1)
        public string T020_PendenciaSolucionada { get; set; } // T020_PendenciaSolucionada (length: 4000)

        // Foreign keys
    
        /// <summary>
        /// Pai C009_SobreLogin pelo FK FK_T020_Ligacoes_C009_SobreLogin
        /// </summary>
        public virtual C009_SobreLogin C009_SobreLogin { get; set; } // FK_T020_Ligacoes_C009_SobreLogin

        /// <summary>
        /// Pai C003_EntidadesDeRelacionamentos pelo FK FK_T020_Ligacoes_C003_EntidadesDeRelacionamentos_Cliente
        /// </summary>
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Cliente { get; set; } // FK_T020_Ligacoes_C003_EntidadesDeRelacionamentos_Cliente
    
        /// <summary>
        /// Parameterless constructor needed for materialization and lazy-loading proxies.
        /// </summary>
        public T020_Ligacoes()
        {
        }
    }
}
