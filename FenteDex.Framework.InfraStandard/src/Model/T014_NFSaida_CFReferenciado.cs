/*
 * Entity linking a note (IDNF) to a COO and emission date on one IDECF, with navigations to the
 * Impressoras_Fiscais and NotasFiscais_Movimentos rows.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public partial class T014_NFSaida_CFReferenciado
    {
        public int T014_ID { get; set; }

        public int IDECF { get; set; }

        public int IDNF { get; set; }

        public int T014_COO { get; set; }

        public DateTime T014_DataDeEmissao { get; set; }
    
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }

        public virtual NotasFiscais_Movimentos NotasFiscais_Movimentos { get; set; }
    }
}
