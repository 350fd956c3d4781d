/*
 * Holds one record linking an Impressoras_Fiscais row, which lists these in its
 * L034_ReservaAbastecimento collection, to a Movimentacoes_em_Vendas_Automacao row. It also stores
 * the app and host names and a timestamp.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model {
    public class L034_ReservaAbastecimento {
        public int L034_ID { get; set; }
        public int IDMovAbastecimento { get; set; }
        public int IDPDV { get; set; }
        [Required]
        [StringLength(100)]
        public string L034_App { get; set; }
        [Required]
        [StringLength(100)]
        public string L034_HostName { get; set; }
        public System.DateTime L034_Reserva_DataHora { get; set; }
        /// <summary>
        /// A plain bool, so a new instance starts as false. L034_Retorno below is optional and
        /// capped at 200 characters.
        /// </summary>
        public bool L034_IsReservado { get; set; }
        [StringLength(200)]
        public string L034_Retorno { get; set; }
    
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }
        public virtual Movimentacoes_em_Vendas_Automacao Movimentacoes_em_Vendas_Automacao { get; set; }

        public L034_ReservaAbastecimento()
        {
        }
    }
}
