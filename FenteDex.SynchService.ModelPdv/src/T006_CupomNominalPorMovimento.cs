/*
 * Entity mapped to T006_CupomNominalPorMovimento, holding T006_NomeCliente, address fields,
 * T006_CPFCNPJ, T006_IE, vehicle fields, contact data and a footer message. It also has an
 * optional IDVenda and string S010_ID and IDNF references. Navigation reaches one
 * Modelo___Notas_Fiscais and collections of Contas_a_Receber, Movimentações_em_Cartões_de_Crédito
 * and Movimentações_em_Cheques.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    
    [Table("T006_CupomNominalPorMovimento")]
    public partial class T006_CupomNominalPorMovimento
    {
        public T006_CupomNominalPorMovimento()
        {
            // All three collections start empty, so related rows can be added right after
            // construction without a null check.
            this.Contas_a_Receber = new HashSet<Contas_a_Receber>();
            this.Movimentações_em_Cartões_de_Crédito = new HashSet<Movimentações_em_Cartões_de_Crédito>();
            this.Movimentações_em_Cheques = new HashSet<Movimentações_em_Cheques>();
        }
    
        /// <summary>
        /// The database assigns T006_ID on insert, so a value set before saving is not the one
        /// stored.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int T006_ID { get; set; }
        public string T006_NomeCliente { get; set; }
        public string T006_Endereco { get; set; }
        public string T006_Numero { get; set; }
        public string T006_Complemento { get; set; }
        /// <summary>
        /// CEP, phone, CPFCNPJ and IE are strings, so leading zeros and punctuation are kept as
        /// entered.
        /// </summary>
        public string T006_CEP { get; set; }
        public string T006_Bairro { get; set; }
        public string T006_Telefone { get; set; }
        public string T006_UF { get; set; }
        public string T006_Municipio { get; set; }
        public string T006_CPFCNPJ { get; set; }
        public string T006_IE { get; set; }
        public string T006_Carro { get; set; }
        /// <summary>
        /// T006_KM is a non-nullable int, so an unset value is stored as 0, while T006_Media may be
        /// null.
        /// </summary>
        public int T006_KM { get; set; }
        public string T006_Placa { get; set; }
        public Nullable<double> T006_Media { get; set; }
        public string T006_Motorista { get; set; }
        public Nullable<int> IDVenda { get; set; }
        public string S010_ID { get; set; }
        public string IDNF { get; set; }
        public string T006_MensagemRodape { get; set; }
        public string T006_EMail { get; set; }
    
        public virtual ICollection<Contas_a_Receber> Contas_a_Receber { get; set; }
        public virtual Modelo___Notas_Fiscais Modelo___Notas_Fiscais { get; set; }
        public virtual ICollection<Movimentações_em_Cartões_de_Crédito> Movimentações_em_Cartões_de_Crédito { get; set; }
        public virtual ICollection<Movimentações_em_Cheques> Movimentações_em_Cheques { get; set; }
    }
}
