/*
 * Maps the company record: registration, address and contact fields, tax rates, logo and digital
 * certificate bytes, and a synch stamp, keyed by a database-generated ID.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Empresa")]
    public partial class Empresa
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int ID { get; set; }
        public bool? Expirou { get; set; }
        /// <summary>
        /// A string column, not a date, so any parsing is left to whoever reads it.
        /// </summary>
        public string Data_Expiração { get; set; }
        public string RazaoSocial { get; set; }
        public string Fantasia { get; set; }
        public string CNPJ { get; set; }
        public string InscricaoEstadual { get; set; }
        public string InscricaoMunicipal { get; set; }
        public string NumeroTelefone { get; set; }
        public string NumeroFAX { get; set; }
        public string NumeroModem { get; set; }
        public string Endereco { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string EMail { get; set; }
        public bool? VersaoConveniencia { get; set; }
        public string CRT { get; set; }
        public int LastUpdate_ID { get; set; }
        /// <summary>
        /// Mapped even though byte[] is an IEnumerable. The navigation filter in DBModel exempts
        /// byte[] and applies only to virtual getters.
        /// </summary>
        public byte[] Logotipo { get; set; }
        public string NFeInfo { get; set; }
        public string tsus_connection { get; set; }
        public string AtualizandoVersao_NomeComputador { get; set; }
        public byte[] DigitalCertificate { get; set; }
        public string DigitalCertificate_Senha { get; set; }
        /// <summary>
        /// This Guid and the non-nullable double and bool columns around it fail materialization if
        /// the database holds null.
        /// </summary>
        public Guid IDEmpresa { get; set; }
        public double AliquotaPIS { get; set; }
        public double AliquotaCOFINS { get; set; }
        public int? S058_ID { get; set; }
        public bool IsBloquearMediantePendenciasDFe { get; set; }
        public string Contador_EMail { get; set; }
        public double? AliquotaIRRF_DerivComb { get; set; }
        public double? AliquotaIRRF_Outros { get; set; }
        /// <summary>
        /// Ignored under DBModel because it matches OtherStampColumn.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }
    }
}
