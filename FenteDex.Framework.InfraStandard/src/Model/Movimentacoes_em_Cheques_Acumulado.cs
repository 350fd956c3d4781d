/*
 * Holds one entity record with a name, plate, bank details and the date, source, flag and text of
 * the last online query. It has no navigation properties and no money columns.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class Movimentacoes_em_Cheques_Acumulado
    {
        /// <summary>
        /// Has no StringLength here, while Movimentacoes_em_Cheques limits CPF_CGC to 18
        /// characters.
        /// </summary>
        public string CPF_CGC { get; set; }
        [StringLength(60)]
        public string Nome { get; set; }
        /// <summary>
        /// Allows 20 characters here, but Movimentacoes_em_Cheques.Placa allows only 8.
        /// </summary>
        [StringLength(20)]
        public string Placa { get; set; }
        public Nullable<System.DateTime> Data_Cadastro { get; set; }
        public Nullable<System.DateTime> Data_Último_Movimento { get; set; }
        [StringLength(6)]
        public string Agencia { get; set; }
        [StringLength(15)]
        public string ContaCorrente { get; set; }
        public Nullable<System.DateTime> OnLine_DataHoraUltimaConsulta { get; set; }
        [StringLength(30)]
        public string OnLine_NomeDaRedeUltimaConsulta { get; set; }
        public bool OnLine_IsNadaConsta { get; set; }
        public string OnLine_RetornoDaUltimaConsulta { get; set; }
        /// <summary>
        /// Allows three characters, but Movimentacoes_em_Cheques.Banco allows six, so a
        /// four-character code valid there fails validation here.
        /// </summary>
        [StringLength(3)]
        public string Banco { get; set; }
    }
}
