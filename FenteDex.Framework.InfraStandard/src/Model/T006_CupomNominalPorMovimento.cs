/*
 * Entity with customer name, address, document, vehicle and footer data, optionally linked to a
 * sale, a dependent, a S010_CFOP row and a Modelo_Notas_Fiscais row. It also owns collections of
 * receivables, card movements and cheque movements. Every string is optional and capped by
 * StringLength.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class T006_CupomNominalPorMovimento
    {
        /// <summary>
        /// All three collections start empty.
        /// </summary>
        public T006_CupomNominalPorMovimento()
        {
            this.Contas_a_Receber = new HashSet<Contas_a_Receber>();
            this.Movimentacoes_em_Cartoes_de_Credito = new HashSet<Movimentacoes_em_Cartoes_de_Credito>();
            this.Movimentacoes_em_Cheques = new HashSet<Movimentacoes_em_Cheques>();
        }
    
        public int T006_ID { get; set; }

        [StringLength(100)]
        public string T006_NomeCliente { get; set; }

        [StringLength(100)]
        public string T006_Endereco { get; set; }

        [StringLength(10)]
        public string T006_Numero { get; set; }

        [StringLength(100)]
        public string T006_Complemento { get; set; }

        [StringLength(10)]
        public string T006_CEP { get; set; }

        [StringLength(100)]
        public string T006_Bairro { get; set; }

        [StringLength(15)]
        public string T006_Telefone { get; set; }

        [StringLength(2)]
        public string T006_UF { get; set; }

        [StringLength(100)]
        public string T006_Municipio { get; set; }

        [StringLength(18)]
        public string T006_CPFCNPJ { get; set; }

        [StringLength(15)]
        public string T006_IE { get; set; }

        [StringLength(50)]
        public string T006_Carro { get; set; }

        /// <summary>
        /// Not nullable, so an unset mileage stays 0 rather than null.
        /// </summary>
        public int T006_KM { get; set; }

        [StringLength(8)]
        public string T006_Placa { get; set; }

        /// <summary>
        /// Nullable; null means no average is recorded.
        /// </summary>
        public double? T006_Media { get; set; }

        [StringLength(50)]
        public string T006_Motorista { get; set; }

        /// <summary>
        /// Nullable sale id, so a record can exist without a sale.
        /// </summary>
        public int? IDVenda { get; set; }

        [StringLength(6)]
        public string S010_ID { get; set; }

        /// <summary>
        /// The property is named IDModelo but maps to the database column IDNF, so SQL and raw
        /// queries must use IDNF.
        /// </summary>
        [StringLength(6)]
        [Column("IDNF")]
        public string IDModelo {get;set;}

        public string T006_MensagemRodape { get; set; }

        /// <summary>
        /// Stored as ntext with no StringLength cap, unlike the other text fields.
        /// </summary>
        [Column(TypeName = "ntext")]
        public string T006_EMail { get; set; }

        public int? IDDependente { get; set; }

        /// <summary>
        /// These virtual navigations are null when the related row is absent or not loaded.
        /// </summary>
        public virtual Dependentes Dependentes { get; set; }

        public virtual Modelo_Notas_Fiscais Modelo_Notas_Fiscais { get; set; }

        public virtual S010_CFOP S010_CFOP { get; set; }

        public virtual ICollection<Movimentacoes_em_Cartoes_de_Credito> Movimentacoes_em_Cartoes_de_Credito { get; set; }

        public virtual ICollection<Movimentacoes_em_Cheques> Movimentacoes_em_Cheques { get; set; }
            
        public virtual ICollection<Contas_a_Receber> Contas_a_Receber { get; set; }
    }
}
