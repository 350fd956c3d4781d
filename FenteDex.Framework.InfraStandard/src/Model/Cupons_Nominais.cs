/*
 * Describes a Cupons_Nominais row as a flat set of identification, vehicle and address strings,
 * each capped by StringLength, plus a date, an EMail kept in an ntext column and one non-nullable
 * flag. It has no navigation properties and no constructor, so it stands alone with every property
 * at its type default.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Cupons_Nominais
    {
        public int Codigo { get; set; }
        [StringLength(12)]
        public string Carro { get; set; }
        [StringLength(18)]
        public string CPF_CGC { get; set; }
        public Nullable<System.DateTime> Data { get; set; }
        [StringLength(100)]
        public string Endereço { get; set; }
        [StringLength(15)]
        public string IE { get; set; }
        /// <summary>
        /// KM is a string capped at 8 characters here, whereas Contas_a_Receber stores KM as a
        /// nullable int.
        /// </summary>
        [StringLength(8)]
        public string KM { get; set; }
        [StringLength(37)]
        public string Motorista { get; set; }
        [StringLength(100)]
        public string Nome { get; set; }
        [StringLength(8)]
        public string Placa { get; set; }
        [StringLength(60)]
        public string Bairro { get; set; }
        [StringLength(10)]
        public string CEP { get; set; }
        [StringLength(15)]
        public string Telefone { get; set; }
        [StringLength(60)]
        public string Município { get; set; }
        [StringLength(2)]
        public string UF { get; set; }
        [StringLength(10)]
        public string Numero { get; set; }
        [StringLength(60)]
        public string Complemento { get; set; }
        [Column(TypeName = "ntext")]
        public string EMail { get; set; }
        /// <summary>
        /// IsRecolherIrrfEmDFe is a plain bool, so a new coupon starts with it false.
        /// </summary>
        public bool IsRecolherIrrfEmDFe { get; set; }
        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }
    }
}
