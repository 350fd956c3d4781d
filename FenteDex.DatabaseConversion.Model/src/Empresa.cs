/*
 * Company settings row with no navigation properties, keyed by its int ID through the ID naming
 * convention, since DBEntities states no key for it. Its non-nullable bool, int, double and
 * DateTime fields need a value in every stored row for loading to succeed, while the Nullable ones
 * accept null.
 */
using System;

namespace FenteDex.DatabaseConversion.Model
{
    public class Empresa
    {
        public Nullable<bool> Expirou { get; set; }
        public Nullable<System.DateTime> Última_Compensação { get; set; }
        public Nullable<bool> Exportação { get; set; }
        public Nullable<System.DateTime> Data_Último_Backup { get; set; }
        public Nullable<System.DateTime> Hora_Último_Backup { get; set; }
        /// <summary>
        /// Stored as text, not as a date like Última_Compensação above, so no date type applies to
        /// its content.
        /// </summary>
        public string Data_Expiração { get; set; }
        public Nullable<bool> Base_Importacao { get; set; }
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
        public Nullable<bool> VersaoConveniencia { get; set; }
        public string ResponsavelNome { get; set; }
        public string ResponsavelFuncao { get; set; }
        public bool PermiteCobrarISS { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an object saved without setting it carries
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime LastUpdate_DateTime { get; set; }
        public int LastUpdate_ID { get; set; }
        public string RegistroANP { get; set; }
        public bool IsPermitePED { get; set; }
        public string Contador_Bairro { get; set; }
        public string Contador_CEP { get; set; }
        public string Contador_CNPJ { get; set; }
        public string Contador_Complemento { get; set; }
        public string Contador_Contato { get; set; }
        public string Contador_CPF { get; set; }
        public string Contador_CRC { get; set; }
        public string Contador_EMail { get; set; }
        public string Contador_Endereco { get; set; }
        public string Contador_FAX { get; set; }
        public string Contador_Municipio { get; set; }
        public string Contador_Nome { get; set; }
        public string Contador_Numero { get; set; }
        public string Contador_Telefone { get; set; }
        public string Contador_UF { get; set; }
        public string NumeroJuntaComercial { get; set; }
        /// <summary>
        /// AliquotaPIS and AliquotaCOFINS are doubles, so they hold binary floating-point values
        /// rather than exact decimals.
        /// </summary>
        public double AliquotaPIS { get; set; }
        public double AliquotaCOFINS { get; set; }
        public string ResponsavelCPF { get; set; }
        public string CRT { get; set; }
        /// <summary>
        /// Loaded as a whole byte array with the rest of the row; null means no image is stored.
        /// </summary>
        public byte[] Logotipo { get; set; }
        public int IndiceApropriacaoCreditosComuns { get; set; }
        public int IndicadorTipoContribuicaoApurada { get; set; }
        public string NFeInfo { get; set; }
        public string AtualizandoVersao_NomeComputador { get; set; }
        /// <summary>
        /// Key by convention; as an int key it is treated by default as generated by the database.
        /// </summary>
        public int ID { get; set; }
        public string LastUpdateDllMD5 { get; set; }

        public string tsus_connection { get; set; }
        public string CheckBuild { get; set; }

    }

}
