/*
 * Terminal settings whose defaults come from property initializers. A new instance, or a Json.NET
 * payload that leaves a member out, starts with credit, debit and cash allowed, three
 * installments, identified receipts, print type 1 and empty text settings. Flags without an
 * initializer start false, and such ints start at 0.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Setting
    {
        public bool AbastecimentoBico { get; set; }

        public bool VendaRapida { get; set; }

        public bool PermitirApresentarMensagemSdks { get; set; }

        public bool SimularCrash { get; set; }

        public int TipoLogin { get; set; }

        public int Config_AdquirenteFiserv_Provedor { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so reads need no null check unless a caller
        /// assigns null.
        /// </summary>
        public string Config_PrintDevice { get; set; } = string.Empty;

        public string Config_PrintDeviceAdress { get; set; } = string.Empty;

        public int Config_Qtde_Parcelas { get; set; } = 3;

        public bool PermitirImprimirIdentificaComprovantes { get; set; } = true;

        public bool PermitirFecharTelaAoImprimirDanfe { get; set; } = true;

        public bool PermitirImprimirViaAutomatica { get; set; } = true;

        public string SenhaAdministrativa { get; set; } = string.Empty;

        public int TipoImpressao { get; set; } = 1;

        public bool PermitirCartaoCredito { get; set; } = true;

        public bool PermitirCartaoDebito { get; set; } = true;

        /// <summary>
        /// Installment credit defaults to off, even though credit is on and Config_Qtde_Parcelas
        /// defaults to 3.
        /// </summary>
        public bool PermitirCartaoCreditoParcelado { get; set; } = false;

        public bool PermitirCartaoPix { get; set; } = false;

        public bool PermitirCartaoVoucher { get; set; } = false;

        public bool PermitirCartaoCombustivel { get; set; } = false;

        public bool PermitirCarteiraDigital { get; set; } = false;

        public bool PermitirRequisicao { get; set; } = false;

        public bool PermitirDinheiro { get; set; } = true;

        // Conexao API Fiserv Brasil
        public string Config_AdquirenteFiserv_IP { get; set; } = string.Empty;

        /// <summary>
        /// Like the other connection settings, it starts empty and has no check on its format.
        /// </summary>
        public string Config_AdquirenteFiserv_StoreId { get; set; } = string.Empty;

        public string Config_AdquirenteFiserv_Token { get; set; } = string.Empty;
    }
}
