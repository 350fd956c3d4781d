/*
 * Maps "Contas Correntes", keyed by the string Código. Its rows hold bank and agency data,
 * balances, address and contact fields, Pix settings, a digital certificate and a navigation to
 * Bancos.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Contas Correntes")]
    public partial class Contas_Correntes
    {
        /// <summary>
        /// The key is a string and carries no DatabaseGenerated attribute.
        /// </summary>
        [Key] public string Código { get; set; }
        public string Agência { get; set; }
        /// <summary>
        /// A plain string column; the Bancos navigation below is a separate member.
        /// </summary>
        public string Banco { get; set; }
        public bool? Bloqueado { get; set; }
        public bool? Cheque_Troco { get; set; }
        public string Conta { get; set; }
        public decimal? Limite { get; set; }
        public string Número_Cheque { get; set; }
        public string Plano_Conta { get; set; }
        /// <summary>
        /// Both balances are nullable decimals, so null is distinct from zero.
        /// </summary>
        public decimal? Saldo_Bancário { get; set; }
        public decimal? Saldo_Real { get; set; }
        public string PC_Custodia { get; set; }
        /// <summary>
        /// Required bool among nullable flags.
        /// </summary>
        public bool IsPermitirCustodiaDeCheques { get; set; }
        public string Area { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string Cidade { get; set; }
        public string Contato { get; set; }
        public string Endereco { get; set; }
        public string Complemento { get; set; }
        public string CaixaPostal { get; set; }
        public string Numero { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        public string Telefone3 { get; set; }
        public string FAX { get; set; }
        public string UF { get; set; }
        public string HP { get; set; }
        public string OBS { get; set; }
        public string OutrasFormasDeContato { get; set; }
        public string EMail { get; set; }
        public string LayoutCNAB { get; set; }
        /// <summary>
        /// Nullable, so null is a possible value.
        /// </summary>
        public DateTime? Data_UltConciliacao { get; set; }
        /// <summary>
        /// Pix settings are kept as strings, and the key type is a nullable int.
        /// </summary>
        public string ChavePix { get; set; }
        public string ClientIdPix { get; set; }
        public string ClientSecretPix { get; set; }
        public string ClientApplicationPix { get; set; }
        public int? TipoChavePix { get; set; }
        /// <summary>
        /// The certificate is held as raw bytes, with its password and file extension in the next
        /// two columns.
        /// </summary>
        public byte[] DigitalCertificate { get; set; }
        public string DigitalCertificateSenha { get; set; }
        public string DigitalCertificateExtension { get; set; }
        /// <summary>
        /// Virtual, so EF can lazy-load the referenced Bancos row.
        /// </summary>
        public virtual Bancos Bancos { get; set; }
    }
}
