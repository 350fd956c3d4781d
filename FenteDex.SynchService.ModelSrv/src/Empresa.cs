/*
 * Entity class whose properties map one to one onto columns of the Empresa entity: identification,
 * address, accountant contact fields, tax rates, a logo image and update bookkeeping. It has no
 * behaviour. Value-type properties declared without Nullable, such as PermiteCobrarISS or
 * AliquotaPIS, take their type defaults when a new instance is not filled in.
 */
namespace FenteDex.SynchService.ModelSrv
{
    using System;
    
    public class Empresa
    {
        public Nullable<bool> Expirou { get; set; }
        public Nullable<System.DateTime> Última_Compensação { get; set; }
        public Nullable<bool> Exportação { get; set; }
        /// <summary>
        /// The date and the time of the last backup sit in two separate nullable DateTime values.
        /// Code that needs one moment has to combine the date part of one with the time part of the
        /// other.
        /// </summary>
        public Nullable<System.DateTime> Data_Último_Backup { get; set; }
        public Nullable<System.DateTime> Hora_Último_Backup { get; set; }
        /// <summary>
        /// Data_Expiração is a string, unlike the DateTime fields around it, so any date comparison
        /// needs parsing by the caller.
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
        /// The PIS and COFINS rates are double, so arithmetic with them can show binary rounding
        /// that the decimal values elsewhere in the model do not.
        /// </summary>
        public double AliquotaPIS { get; set; }
        public double AliquotaCOFINS { get; set; }
        public string ResponsavelCPF { get; set; }
        public string CRT { get; set; }
        /// <summary>
        /// Logotipo is an ordinary column property, so loading any Empresa row brings the full
        /// image bytes with it.
        /// </summary>
        public byte[] Logotipo { get; set; }
        public int IndiceApropriacaoCreditosComuns { get; set; }
        public int IndicadorTipoContribuicaoApurada { get; set; }
        public string NFeInfo { get; set; }
        public string AtualizandoVersao_NomeComputador { get; set; }
        public int ID { get; set; }
        public string LastUpdateDllMD5 { get; set; }
        public string tsus_connection { get; set; }
        public string CheckBuild { get; set; }
        public Nullable<int> S058_ID { get; set; }
    }
}
