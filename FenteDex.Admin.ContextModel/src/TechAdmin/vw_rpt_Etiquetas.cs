namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Entity Framework entity for label rows: client name and address parts. The composite key has
    /// seven members, C003_Nome at position 0 through C003_ID at position 6. Number, complement,
    /// postal box and company name stay outside the key, so they may be null. The StringLength
    /// values cap each address part's length for validation.
    /// </summary>
    public class vw_rpt_Etiquetas
    {
        [StringLength(100)]
        public string C003_RazaoSocial { get; set; }

        /// <summary>
        /// The key begins with the name, so two rows with the same address parts but different
        /// names are different entities.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [StringLength(100)]
        public string C003_Nome { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(100)]
        public string C002_Logradouro { get; set; }

        [StringLength(15)]
        public string C002_Numero { get; set; }

        [StringLength(60)]
        public string C002_Complemento { get; set; }

        [Key]
        [Column(Order = 2)]
        [StringLength(60)]
        public string C002_Bairro { get; set; }

        [Key]
        [Column(Order = 3)]
        [StringLength(60)]
        public string C001_Nome { get; set; }

        [Key]
        [Column(Order = 4)]
        [StringLength(2)]
        public string S001_Sigla { get; set; }

        /// <summary>
        /// CEP is kept as text with an 11-character limit, so any formatting characters are
        /// preserved.
        /// </summary>
        [Key]
        [Column(Order = 5)]
        [StringLength(11)]
        public string C002_CEP { get; set; }

        [StringLength(10)]
        public string C002_CaixaPostal { get; set; }

        /// <summary>
        /// DatabaseGenerated None marks this supplied integer as the final key part.
        /// </summary>
        [Key]
        [Column(Order = 6)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C003_ID { get; set; }
    }

}
