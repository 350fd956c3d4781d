/*
 * Defines the Empresa entity that Model exposes as a DbSet, so each instance is one row of the
 * Empresa table read or written through Entity Framework. The data annotations shape that mapping
 * and its validation: Key makes CNPJ the primary key, StringLength caps text length, and Required
 * forbids a missing Data_Expiração. Nullable properties accept NULL column values, while the
 * non-nullable value-type properties must always hold one.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.BackupManager.View
{
    public class Empresa
    {
        /// <summary>
        /// Nullable bools and DateTimes such as these map to columns that may hold NULL, so readers
        /// must treat a missing value apart from false or a default date.
        /// </summary>
        public bool? Expirou { get; set; }
        public DateTime? Última_Compensação { get; set; }
        public bool? Exportação { get; set; }
        public DateTime? Data_Último_Backup { get; set; }
        public DateTime? Hora_Último_Backup { get; set; }
        /// <summary>
        /// Required rejects null or empty text when EF validates on save, and the value is kept as
        /// text of at most 20 characters, not as a DateTime.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string Data_Expiração { get; set; }
        public bool? Base_Importacao { get; set; }
        [StringLength(100)]
        public string RazaoSocial { get; set; }
        [StringLength(100)]
        public string Fantasia { get; set; }
        /// <summary>
        /// CNPJ, not ID, is the entity key because it alone carries Key; EF tracks instances by it,
        /// so two Empresa objects with the same CNPJ cannot be attached to one context at once.
        /// </summary>
        [StringLength(18)]
        [Key]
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
        [StringLength(100)]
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
        public bool? VersaoConveniencia { get; set; }
        [StringLength(100)]
        public string ResponsavelNome { get; set; }
        [StringLength(100)]
        public string ResponsavelFuncao { get; set; }
        /// <summary>
        /// Non-nullable value types like this one have no NULL state, so a NULL in its column makes
        /// loading the row fail.
        /// </summary>
        public bool PermiteCobrarISS { get; set; }
        [StringLength(250)]
        public string AtualizandoVersao_NomeComputador { get; set; }
        public System.DateTime LastUpdate_DateTime { get; set; }
        public int LastUpdate_ID { get; set; }
        [StringLength(30)]
        public string RegistroANP { get; set; }
        [StringLength(60)]
        public string Contador_Bairro { get; set; }
        [StringLength(10)]
        public string Contador_CEP { get; set; }
        [StringLength(18)]
        public string Contador_CNPJ { get; set; }
        [StringLength(60)]
        public string Contador_Complemento { get; set; }
        [StringLength(30)]
        public string Contador_Contato { get; set; }
        [StringLength(14)]
        public string Contador_CPF { get; set; }
        [StringLength(15)]
        public string Contador_CRC { get; set; }
        /// <summary>
        /// Unlike the other Contador_ fields, this string has no StringLength, so validation puts
        /// no cap on its length.
        /// </summary>
        public string Contador_EMail { get; set; }
        [StringLength(60)]
        public string Contador_Endereco { get; set; }
        [StringLength(15)]
        public string Contador_FAX { get; set; }
        [StringLength(32)]
        public string Contador_Municipio { get; set; }
        [StringLength(60)]
        public string Contador_Nome { get; set; }
        [StringLength(10)]
        public string Contador_Numero { get; set; }
        [StringLength(15)]
        public string Contador_Telefone { get; set; }
        [StringLength(2)]
        public string Contador_UF { get; set; }
        [StringLength(30)]
        public string NumeroJuntaComercial { get; set; }
        public double AliquotaPIS { get; set; }
        public double AliquotaCOFINS { get; set; }
        public string ResponsavelCPF { get; set; }
        public string CRT { get; set; }
        public byte[] Logotipo { get; set; }
        public int IndiceApropriacaoCreditosComuns { get; set; }
        public int IndicadorTipoContribuicaoApurada { get; set; }
        [StringLength(32)]
        public string NFeInfo { get; set; }
        /// <summary>
        /// The explicit Key on CNPJ stops ID from becoming the key by naming convention, so it is
        /// an ordinary int column.
        /// </summary>
        public int ID { get; set; }
        [StringLength(100)]
        public string LastUpdateDllMD5 { get; set; }
        [StringLength(250)]
        public string tsus_connection { get; set; }
        [StringLength(32)]
        public string CheckBuild { get; set; }
        public int? S058_ID { get; set; }
        public bool IsEntradaNFProduto { get; set; }
        [StringLength(250)]
        public string EntradaNFProduto_Host { get; set; }
        [StringLength(6)]
        public string EntradaNFProduto_UserId { get; set; }
        [StringLength(15)]
        public string VersaoSQLServer { get; set; }
    }
}
