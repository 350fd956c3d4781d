/*
 * Stores a single Empresa record with registration numbers, address and contact strings, tax
 * rates, a logo image and certificate bytes. DataAnnotations fix the lengths, required fields and
 * SQL types, and the class has no navigation properties.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Empresa
    {
        /// <summary>
        /// ID is an ordinary int column. The [Key] on IDEmpresa below makes that Guid the primary
        /// key, overriding the naming convention that would otherwise pick ID.
        /// </summary>
        public int ID { get; set; }
        public Nullable<bool> Expirou { get; set; }
        /// <summary>
        /// Data_Expiração is a required string of up to 20 characters, not a DateTime, so its
        /// format is whatever text is written to it.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string Data_Expiração { get; set; }
        [StringLength(100)]
        public string RazaoSocial { get; set; }
        [StringLength(100)]
        public string Fantasia { get; set; }
        [StringLength(18)]
        public string CNPJ { get; set; }
        [StringLength(20)]
        public string InscricaoEstadual { get; set; }
        [StringLength(20)]
        public string InscricaoMunicipal { get; set; }
        [StringLength(15)]
        public string NumeroTelefone { get; set; }
        [StringLength(15)]
        public string NumeroFAX { get; set; }
        [StringLength(15)]
        public string NumeroModem { get; set; }
        [StringLength(100)]
        public string Endereco { get; set; }
        [StringLength(100)]
        public string Complemento { get; set; }
        [StringLength(10)]
        public string Numero { get; set; }
        [StringLength(100)]
        public string Bairro { get; set; }
        [StringLength(100)]
        public string Cidade { get; set; }
        [StringLength(2)]
        public string UF { get; set; }
        [StringLength(10)]
        public string CEP { get; set; }
        [StringLength(200)]
        public string EMail { get; set; }
        public Nullable<bool> VersaoConveniencia { get; set; }
        [StringLength(1)]
        public string CRT { get; set; }
        public int LastUpdate_ID { get; set; }
        /// <summary>
        /// Logotipo maps to the image column type, while DigitalCertificate below has no column
        /// type and uses the default byte-array mapping.
        /// </summary>
        [Column(TypeName = "image")]
        public byte[] Logotipo { get; set; }
        [Required]
        [StringLength(32)]
        public string NFeInfo { get; set; }
        [StringLength(255)]
        public string tsus_connection { get; set; }
        [StringLength(250)]
        public string AtualizandoVersao_NomeComputador { get; set; }
        public byte[] DigitalCertificate { get; set; }
        [StringLength(15)]
        public string DigitalCertificate_Senha { get; set; }
        [Key]
        public System.Guid IDEmpresa { get; set; }
        /// <summary>
        /// The PIS and COFINS rates are non-nullable doubles that default to 0, whereas the two
        /// IRRF rates below can be null.
        /// </summary>
        public double AliquotaPIS { get; set; }
        public double AliquotaCOFINS { get; set; }
        public Nullable<int> S058_ID { get; set; }
        public bool IsBloquearMediantePendenciasDFe { get; set; }
        /// <summary>
        /// Contador_EMail is required but has no StringLength, so it must be set but has no length
        /// cap.
        /// </summary>
        [Required]
        public string Contador_EMail { get; set; }
        public Nullable<double> AliquotaIRRF_DerivComb { get; set; }
        public Nullable<double> AliquotaIRRF_Outros { get; set; }
        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }
    }
}
