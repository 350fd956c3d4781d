namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Serviços para consultar na Integradora/Operadora
    /// </summary>
    public enum enum_DW_Services
    {
        /// <summary>
        /// Ordinals from 0. The values are not contiguous by group name, so new services should be
        /// appended rather than inserted.
        /// </summary>
        None = 0,
        Auth = 1,
        AuthRefresh = 2,
        List = 3,
        Cobranca_Criar = 4,
        Cobranca_Revisar = 5,
        Cobranca_Consultar = 6,
        Pagamento_ConsultarPeriodo = 7,
        Pagamento_Consultar = 8,
        Pagamento_ConsultarDevolucao = 9,
        Pagamento_Devolucao = 10,
        Webhook_Cancelar = 11,
        Webhook_Configurar = 12,
        Webhook_ConfigurarCallback = 13,
        Webhook_Exibir = 14,
        Playload_Recuperar = 15,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        PIX_CobrancaCreate = Cobranca_Criar,
        PIX_CobrancaLista = List,
        PIX_CobrancaRead = Cobranca_Consultar,
        PIX_CobrancaRevisar = Cobranca_Revisar,
        PIX_DevolucaoRead = Pagamento_ConsultarDevolucao,
        PIX_PixRead = Pagamento_Consultar,
        PIX_RecuperarPayload_Req = Playload_Recuperar,
        PIX_SolicitarDevolucao_Req = Pagamento_Devolucao,
        PIX_WebhookCancelar = Webhook_Cancelar,
        PIX_WebhookConfigurar = Webhook_Configurar,
        PIX_WebhookConfigurarCallback = Webhook_ConfigurarCallback,
        PIX_WebhookExibir = Webhook_Exibir,
        pix = 16,
    }
}
