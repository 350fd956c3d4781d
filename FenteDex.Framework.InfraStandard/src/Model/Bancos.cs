/*
 * Entity for a bank record: a 3-character code, a name, coordinates text, a nullable disabled flag
 * and two URL fields, with navigation collections to C006_BoletoCobranca_Carteiras and
 * Contas_Correntes.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Bancos
    {
        /// <summary>
        /// Creates both collections so related rows can be added to a new instance without a null
        /// check.
        /// </summary>
        public Bancos()
        {
            this.C006_BoletoCobranca_Carteiras = new HashSet<C006_BoletoCobranca_Carteiras>();
            this.Contas_Correntes = new HashSet<Contas_Correntes>();
        }

        [StringLength(3)]
        public string Codigo { get; set; }

        /// <summary>
        /// Maps to the SQL Server ntext type, so no length limit applies to this field.
        /// </summary>
        [Column(TypeName = "ntext")]
        public string Coordenadas { get; set; }

        [StringLength(30)]
        public string Nome { get; set; }

        public Nullable<bool> Desativado { get; set; }

        [StringLength(400)]
        public string UrlPix { get; set; }

        [StringLength(400)]
        public string UrlPixOAuth { get; set; }

        public virtual ICollection<C006_BoletoCobranca_Carteiras> C006_BoletoCobranca_Carteiras { get; set; }

        public virtual ICollection<Contas_Correntes> Contas_Correntes { get; set; }
    }
}
