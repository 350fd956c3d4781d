using System;
using System.Linq;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    public partial class IWallet_Pix
    {
        #region Cobranças

        /// <summary>
        /// Reads the charge (cob) of the txid. A concluded charge is paid: it becomes Aprovado and
        /// takes the end-to-end id of its payment as NSU. A charge removed by the receiver or the
        /// PSP becomes Cancelada. An active charge keeps the status it had.
        /// </summary>
        private Proxy_Transacoes Consulta_Status_Order(Proxy_Transacoes log)
        {
            var request = new Pix.ConsultarCobranca_Req()
            {
                client_id = _carteira?.ContaCorrente?.ClientIdPix,
                txtId = log.IDTransacao,
            };

            var info = endpoint.WsPix_Request<Pix.ConsultarCobranca_Resp, Pix.ConsultarCobranca_Req>(Banco.Ws_Request<Pix.ConsultarCobranca_Resp, Pix.ConsultarCobranca_Req>(request), Enumerators.enum_ContentTypeWs.Json, request, null, null, false);
            switch (info.status)
            {
                case Enumerators.enum_DW_Status_Pix.CONCLUIDA:
                    log.eStatus = Enumerators.enum_DW_Status.Aprovado;
                    log.NSU = info.pix?.FirstOrDefault()?.endToEndId ?? log.NSU;
                    break;
                case Enumerators.enum_DW_Status_Pix.REMOVIDA_PELO_USUARIO_RECEBEDOR:
                case Enumerators.enum_DW_Status_Pix.REMOVIDO_PELO_USUARIO_RECEBEDOR:
                case Enumerators.enum_DW_Status_Pix.REMOVIDA_PELO_PSP:
                    log.eStatus = Enumerators.enum_DW_Status.Cancelada;
                    break;
            }

            return log;
        }
        /// <summary>
        /// Cancels an unpaid charge by revising (PATCH) its status to the bank's removal status.
        /// </summary>
        private Proxy_Transacoes Cancelamento_Order(Proxy_Transacoes log)
        {
            var request = new Pix.RevisarCobranca_Req()
            {
                client_id = _carteira?.ContaCorrente?.ClientIdPix,
                txtId = log.IDTransacao,
                eStatus = Banco.statusRemocao,
            };

            var info = endpoint.WsPix_Request<Pix.RevisarCobranca_Resp, Pix.RevisarCobranca_Req>(Banco.Ws_Request<Pix.RevisarCobranca_Resp, Pix.RevisarCobranca_Req>(request), Enumerators.enum_ContentTypeWs.Json, request, null, null, false);
            if (info.status != Banco.statusRemocao)
                throw new InvalidOperationException("Não foi possivel cancelar a cobrança em aberto!");

            log.eStatus = Enumerators.enum_DW_Status.Cancelada;
            log.DataHoraCancelamento = DateTime.Now;

            return log;
        }

        #endregion
    }
}
