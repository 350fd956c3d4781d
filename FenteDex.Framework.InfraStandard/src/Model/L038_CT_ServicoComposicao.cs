/*
 * Holds one described value line that belongs to a T023_CTe record through T023_ID. The
 * description is required and capped at 200 characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model {
    public class L038_CT_ServicoComposicao {
        public int L038_ID { get; set; }
        public int T023_ID { get; set; }

        [Required]
        [StringLength(200)]
        public string L038_Descricao { get; set; }
        public double L038_Valor { get; set; }
    
        public virtual T023_CTe T023_CTe { get; set; }

        public L038_CT_ServicoComposicao()
        {
        }
    }
}
