namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Report view "clients x software they use": one row per client and software
    /// (R004_EntidadesDeRelacionamentos_SoftwaresComercializados joined to C003 and C006).
    /// </summary>
    public class vw_rpt_ClientesSoftwaresUtilizados
    {
        [Key]
        [Column(Order = 0)]
        public int C003_ID { get; set; }
        [StringLength(18)]
        public string C003_CNPJ_CPF { get; set; }
        [StringLength(100)]
        public string C003_Nome { get; set; }
        [StringLength(100)]
        public string C003_RazaoSocial { get; set; }
        public bool C003_IsDesativado { get; set; }
        [Key]
        [Column(Order = 1)]
        public int C006_ID { get; set; }
        public string C006_Descricao { get; set; }
        [StringLength(100)]
        public string R004_Build { get; set; }
    }
}
