/*
 * Holds one Contas_Correntes row as a plain entity. Scalar properties carry account identifiers,
 * balances, address and contact text, Pix settings and certificate data, and DataAnnotations
 * attributes set their maximum lengths and SQL Server column types. Virtual reference properties
 * point to one Bancos row and to two Plano_de_Contas rows, and four virtual collections hold the
 * dependent rows. The constructor fills every collection with an empty HashSet, so a new instance
 * can take children before anything is saved or loaded.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Contas_Correntes
    {
        /// <summary>
        /// Starting each collection as an empty HashSet lets code building a new account call Add
        /// on Cartoes_de_Credito or the other three sets without a null check. Because the class
        /// does not override Equals, adding the same object twice keeps only one entry.
        /// </summary>
        public Contas_Correntes()
        {
            this.Cartoes_de_Credito = new HashSet<Cartoes_de_Credito>();
            this.Modelo_Boletos_Bancarios = new HashSet<Modelo_Boletos_Bancarios>();
            this.Movimentacoes_em_Cartoes_de_Credito = new HashSet<Movimentacoes_em_Cartoes_de_Credito>();
            this.Movimentacoes_em_Cheques = new HashSet<Movimentacoes_em_Cheques>();
        }
    
        /// <summary>
        /// Codigo is capped at 3 characters, so a value such as "1234" exceeds the declared
        /// maximum.
        /// </summary>
        [StringLength(3)]
        public string Codigo { get; set; }
        [StringLength(6)]
        public string Agência { get; set; }
        [StringLength(3)]
        public string Banco { get; set; }
        /// <summary>
        /// These Nullable&lt;bool&gt; flags can hold null besides true and false, while
        /// IsPermitirCustodiaDeCheques below is a plain bool that starts false.
        /// </summary>
        public Nullable<bool> Bloqueado { get; set; }
        public Nullable<bool> Cheque_Troco { get; set; }
        [StringLength(15)]
        public string Conta { get; set; }
        /// <summary>
        /// The money column type keeps four decimal places, so a limit of 1500.12345 is not stored
        /// exactly.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> Limite { get; set; }
        [StringLength(6)]
        public string Número_Cheque { get; set; }
        [StringLength(12)]
        public string Plano_Conta { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Saldo_Bancário { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Saldo_Real { get; set; }
        [StringLength(12)]
        public string PC_Custodia { get; set; }
        public bool IsPermitirCustodiaDeCheques { get; set; }
        [StringLength(60)]
        public string Area { get; set; }
        [StringLength(60)]
        public string Bairro { get; set; }
        [StringLength(10)]
        public string CEP { get; set; }
        [StringLength(60)]
        public string Cidade { get; set; }
        [StringLength(60)]
        public string Contato { get; set; }
        [StringLength(60)]
        public string Endereco { get; set; }
        [StringLength(60)]
        public string Complemento { get; set; }
        [StringLength(20)]
        public string CaixaPostal { get; set; }
        [StringLength(10)]
        public string Numero { get; set; }
        [StringLength(15)]
        public string Telefone1 { get; set; }
        [StringLength(15)]
        public string Telefone2 { get; set; }
        [StringLength(15)]
        public string Telefone3 { get; set; }
        [StringLength(15)]
        public string FAX { get; set; }
        [StringLength(2)]
        public string UF { get; set; }
        /// <summary>
        /// These ntext columns carry no StringLength cap, unlike the address and phone strings
        /// above.
        /// </summary>
        [Column(TypeName = "ntext")]
        public string HP { get; set; }
        [Column(TypeName = "ntext")]
        public string OBS { get; set; }
        [Column(TypeName = "ntext")]
        public string OutrasFormasDeContato { get; set; }
        [Column(TypeName = "ntext")]
        public string EMail { get; set; }
        [StringLength(3)]
        public string LayoutCNAB { get; set; }
        public Nullable<System.DateTime> Data_UltConciliacao { get; set; }
        [StringLength(200)]
        public string ChavePix { get; set; }
        /// <summary>
        /// The three Pix client strings have no StringLength, so no length limit is declared for
        /// them here.
        /// </summary>
        public string ClientIdPix { get; set; }
        public string ClientSecretPix { get; set; }
        public string ClientApplicationPix { get; set; }
        public Nullable<int> TipoChavePix { get; set; }
        public byte[] DigitalCertificate { get; set; }
        /// <summary>
        /// DigitalCertificateSenha and DigitalCertificateExtension are capped at 15 and 5
        /// characters, while the certificate bytes above have no declared size.
        /// </summary>
        [StringLength(15)]
        public string DigitalCertificateSenha { get; set; }
        [StringLength(5)]
        public string DigitalCertificateExtension { get; set; }
    
        /// <summary>
        /// Virtual navigation properties let Entity Framework substitute lazy-loading proxies.
        /// Plano_de_Contas and Plano_de_Contas_Custodia are two separate references of the same
        /// type, so the account can point at two different entries.
        /// </summary>
        public virtual Bancos Bancos { get; set; }
        public virtual Plano_de_Contas Plano_de_Contas { get; set; }
        public virtual Plano_de_Contas Plano_de_Contas_Custodia { get; set; }
        public virtual ICollection<Cartoes_de_Credito> Cartoes_de_Credito { get; set; }
        public virtual ICollection<Modelo_Boletos_Bancarios> Modelo_Boletos_Bancarios { get; set; }
        public virtual ICollection<Movimentacoes_em_Cartoes_de_Credito> Movimentacoes_em_Cartoes_de_Credito { get; set; }
        public virtual ICollection<Movimentacoes_em_Cheques> Movimentacoes_em_Cheques { get; set; }
    }
}
