/*
 * Entity for a generated remittance file, with its model id, number, timestamp, file bytes and
 * file name. It links to one Modelo_Boletos_Bancarios row and to many T025_Boleto_Solicitacoes
 * rows.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class T004_RemessaDeBoletoEmitido
    {
        public T004_RemessaDeBoletoEmitido()
        {
            // Starting with an empty set lets callers add requests without a null check.
            this.T025_Boleto_Solicitacoes = new HashSet<T025_Boleto_Solicitacoes>();
        }
    
        [Required]
        [StringLength(6)]
        public string IDModelo { get; set; }

        public System.DateTime T004_DataHora { get; set; }

        [Required]
        public int T004_Numero { get; set; }

        public int T004_ID { get; set; }

        /// <summary>
        /// Raw file content, or null when none is stored.
        /// </summary>
        public byte[] T004_ArquivoRemessa { get; set; }

        public string T004_NomeArquivo { get; set; }
    
        public virtual Modelo_Boletos_Bancarios Modelo_Boletos_Bancarios { get; set; }

        public virtual ICollection<T025_Boleto_Solicitacoes> T025_Boleto_Solicitacoes { get; set; }
    }
}
