/*
 * Financial terms of a contract: signature and first billing dates, billing day, indexer values
 * and billing or invoicing flags, with links to its indexer and contract.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    public class R006_SobreFinanceiro {

        /// <summary>
        /// Shared with the contract row as both key and link, so it must match an existing
        /// contract.
        /// </summary>
        public int C003_ID { get; set; }
        public int C006_ID { get; set; }
        public int C007_ID { get; set; }

        public DateTime R006_DataAssinaturaDoContrato { get; set; }
        public DateTime R006_DataPrimeiraCobranca { get; set; }
        /// <summary>
        /// Short integers: the billing day and quantity indexer allow values up to 32767.
        /// </summary>
        public Int16 R006_DiaParaCobranca { get; set; }
        public Int16 R006_IndexadorQuantidade { get; set; }
        public Double R006_IndexadorPercentual { get; set; }
        public Boolean R006_IsCobrarTaxaRenovacaoContratual { get; set; }
        public Boolean R006_IsDescontado { get; set; }
        public Boolean R006_IsEmitirNF { get; set; }
        public Boolean R006_IsEmitirRecibo { get; set; }
        public Boolean R006_IsIncluirNaCobranca { get; set; }

        public virtual C007_IndexadoresFinanceiros C007_IndexadoresFinanceiros { get; set; }
        public virtual R004_EntidadesDeRelacionamentos_SoftwaresComercializados R004_EntidadesDeRelacionamentos_SoftwaresComercializados { get; set; }
    }
}
