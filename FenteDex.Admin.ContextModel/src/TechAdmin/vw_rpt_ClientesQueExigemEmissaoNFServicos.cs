namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Entity Framework entity for client rows that require a service invoice. Seven columns form
    /// the composite key, ordered from R006_DiaParaCobranca at position 0 to C003_ID at position 6.
    /// Company name, tax id, phone and the nullable Valor are excluded from the key.
    /// </summary>
    public class vw_rpt_ClientesQueExigemEmissaoNFServicos
    {
        [StringLength(100)]
        public string C003_RazaoSocial { get; set; }

        [StringLength(18)]
        public string C003_CNPJ_CPF { get; set; }

        /// <summary>
        /// The first key member is a short, and DatabaseGenerated None keeps it as a supplied
        /// value.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public short R006_DiaParaCobranca { get; set; }

        [StringLength(15)]
        public string C003_Telefone1 { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(60)]
        public string C001_Nome { get; set; }

        /// <summary>
        /// StringLength(2) limits this key text to two characters.
        /// </summary>
        [Key]
        [Column(Order = 2)]
        [StringLength(2)]
        public string S001_Sigla { get; set; }

        /// <summary>
        /// This field is nullable and outside the key, so rows load even without an amount.
        /// </summary>
        public double? Valor { get; set; }

        [Key]
        [Column(Order = 3)]
        public bool C003_IsInadimplente { get; set; }

        [Key]
        [Column(Order = 4)]
        [StringLength(30)]
        public string C006_Descricao { get; set; }

        [Key]
        [Column(Order = 5)]
        [StringLength(20)]
        public string C006_Versao { get; set; }

        /// <summary>
        /// C003_ID is last in key order, although it is the most specific identifier.
        /// </summary>
        [Key]
        [Column(Order = 6)]
        public int C003_ID { get; set; }
    }

}
