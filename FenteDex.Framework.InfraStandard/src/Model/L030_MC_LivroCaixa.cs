/*
 * Holds one entry with a value, a timestamp, a one-character type and a computer name, tied by
 * references to Movimentacoes, Funcionarios and Codigos_de_Vendas. IDGestao and IDVenda are
 * nullable, so either may be absent.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model {
    public class L030_MC_LivroCaixa {
        public int L030_ID { get; set; }
        public int IDCaixa { get; set; }
        [StringLength(6)]
        public string IDFuncionario { get; set; }
        public Nullable<int> IDGestao { get; set; }
        public Nullable<int> IDVenda { get; set; }
        [Required]
        [StringLength(250)]
        public string L030_ComputerName { get; set; }
        public System.DateTime L030_DataHoraMovimento { get; set; }
        public double L030_Valor { get; set; }
        /// <summary>
        /// Required with length 1 means exactly one non-whitespace character: "" and " " fail
        /// validation, and "AB" fails the length check.
        /// </summary>
        [Required]
        [StringLength(1)]
        public string L030_Tipo { get; set; }
    
        public virtual Codigos_de_Vendas Codigos_de_Vendas { get; set; }
        public virtual Funcionarios Funcionarios { get; set; }
        public virtual Movimentacoes Movimentacoes { get; set; }

        public L030_MC_LivroCaixa()
        {
        }
    }
}
