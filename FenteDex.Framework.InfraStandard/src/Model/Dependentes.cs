/*
 * Models a Dependentes row tied to one Clientes row through the 6-character Cliente code and the
 * Clientes navigation property. Its constructor creates empty sets for the C013_CartoesFidelidade,
 * Contas_a_Receber and T006_CupomNominalPorMovimento collections, so dependent rows can be
 * attached to a new instance at once.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    
    public class Dependentes
    {
        public Dependentes()
        {
            this.C013_CartoesFidelidade = new HashSet<C013_CartoesFidelidade>();
            this.Contas_a_Receber = new HashSet<Contas_a_Receber>();
            this.T006_CupomNominalPorMovimento = new HashSet<T006_CupomNominalPorMovimento>();
        }
    
        [StringLength(6)]
        public string Cliente { get; set; }
        [StringLength(60)]
        public string Nome { get; set; }
        /// <summary>
        /// Placa allows 9 characters here but only 8 in Contas_a_Receber and Cupons_Nominais, so a
        /// 9-character value from this class will not fit those properties.
        /// </summary>
        [StringLength(9)]
        public string Placa { get; set; }
        [StringLength(60)]
        public string Veículo { get; set; }
        public int ID { get; set; }
        [StringLength(30)]
        public string Senha { get; set; }
        [StringLength(18)]
        public string CPFCNPJ { get; set; }
        [StringLength(18)]
        public string IE { get; set; }
        [StringLength(18)]
        public string RG { get; set; }
        /// <summary>
        /// Arquivo_Morto is non-nullable, so every dependent carries an explicit true or false.
        /// </summary>
        public bool Arquivo_Morto { get; set; }
        [StringLength(20)]
        public string IDIdentFID { get; set; }
    
        public virtual Clientes Clientes { get; set; }
        public virtual ICollection<C013_CartoesFidelidade> C013_CartoesFidelidade { get; set; }
        public virtual ICollection<Contas_a_Receber> Contas_a_Receber { get; set; }
        public virtual ICollection<T006_CupomNominalPorMovimento> T006_CupomNominalPorMovimento { get; set; }
    }
}
