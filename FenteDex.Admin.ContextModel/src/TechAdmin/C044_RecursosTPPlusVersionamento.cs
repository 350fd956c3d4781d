using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using FenteDex.Framework.InfraStandard;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    /// <summary>
    /// Versioning snapshot of resources for a client entity (C003_ID) at a given TPPlus version.
    /// C044_Recursos holds the serialized resource history and C044_Hash the value checked against
    /// it on later reads.
    /// </summary>
    public class C044_RecursosTPPlusVersionamento
    {
        #region Propriedades de estância

        /// <summary>
        /// Id da entidade (cliente).
        /// </summary>
        public int C003_ID { get; set; }

        /// <summary>
        /// Data e hora em que o objeto foi gerado.
        /// </summary>
        public DateTime C044_DataHora { get; set; }

        /// <summary>
        /// Hash que será utilizado para validar a integridade do objeto em leituras futuras.
        /// </summary>
        public string C044_Hash { get; set; }

        /// <summary>
        /// ID do registro de versionamento.
        /// </summary>
        public int C044_ID { get; set; }

        /// <summary>
        /// Último histórico de versionamento dos recursos relacionados à versão do TPPlus instalada.
        /// </summary>
        public string C044_Recursos { get; set; }

        /// <summary>
        /// Versão do TPPlus.
        /// </summary>
        public string C044_VersaoTPPlus { get; set; }
        #endregion

        #region Already done relations
        /// <summary>
        /// Navigation to the owning entity; no relation for it is configured in C044Configuration.
        /// </summary>
        public C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        #endregion

    }
}
