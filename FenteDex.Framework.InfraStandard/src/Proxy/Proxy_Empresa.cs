/*
 * Configuration record for a company and its point-of-sale terminal, with no logic. It holds
 * identity and contact data, logo and certificate bytes, selling rules as flags, service settings,
 * a minimum build number and raw JSON configuration text.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Empresa
    {
        #region Propriedades
         

        public string ID { get; set; } 
        public int IdPdv { get; set; }   
        public string MultiCaixa_Turnos { get; set; }
        public string RazaoSocial { get; set; } 
        public string NomeFantasia { get; set; } 
        public string CNPJ { get; set; } 
        public string NumeroTelefone { get; set; } 
        public string Cidade { get; set; } 
        public string UF { get; set; } 
        public string EMailSistema { get; set; } 
        public string EMail { get; set; } 
        public string LastUpdate_ID { get; set; } 
        public bool VersaoConveniencia { get; set; } 
        public string CRT { get; set; } 
        public byte[] Logotipo { get; set; }
        public byte[] DigitalCertificate { get; set; }
        public string DigitalCertificateSenha { get; set; } 

        /// <summary>
        /// A free string; nothing here limits which values it takes.
        /// </summary>
        public string TipoVendaCombustivel { get; set; } 
        public bool Vender_Combustível_Estoque_Zerado { get; set; } 
        public bool Vender_Produto_Estoque_Zerado { get; set; } 
        public bool IsAutomacao { get; set; } 
        public bool IsForcarClienteEspecialNoFechamentoVendaRequisicao { get; set; } 
        public string IdModeloAutomacao { get; set; }
        public string IdMonitor { get; set; }
        public bool IsPermiteNFCeParaPJ { get; set; } 
        public bool IsProgramaFidelidadeAtivo { get; set; }

        public string TerminalImpressao { get; set; }
        public string ServidorServico_FuelMonitor { get; set; }
        /// <summary>
        /// Null until assigned, so callers that iterate it must check for null first.
        /// </summary>
        public string[] Servicos_FuelMonitor { get; set; }
        public int BuildPosMinima { get; set; } 

        public decimal ValorMaximoUf { get; set; }
        /// <summary>
        /// Kept as unparsed JSON text; any parsing is done by the code that reads it.
        /// </summary>
        public string JsonConfig { get; set; } 
        #endregion
    }
}
