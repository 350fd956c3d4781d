/*
 * Builds readable log text for digital-wallet transactions and turns web errors into wallet
 * exceptions. GenerateStrLog appends to a builder the caller supplies, so the same builder can be
 * passed through several process steps to give one combined log. The block it writes depends on
 * the process kind. SetError_TechPay never returns normally: it reads an HTTP error body once and
 * wraps it, through the optional bank, into a DwException. When there is no response, it rethrows
 * the original WebException.
 */
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;
using System.Net;
using System.Text;
using enumerators = FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet
{
    /// <summary>
    /// Proxy_Parametros can be written only from Base and its subclasses, while anyone can read it.
    /// </summary>
    public class Base
    {
        /// <summary>
        /// Parametros da Bandeira
        /// </summary>
        public Proxy_Parametro Proxy_Parametros { get; protected set; }
        /// <summary>
        /// Generate String to insert in log
        /// </summary>
        /// <param name="strOperacao"></param>
        /// <param name="ObjTransacao"></param>
        /// <param name="eProcess"></param>
        /// <returns></returns>
        public StringBuilder GenerateStrLog(StringBuilder strOperacao, Proxy_Transacoes ObjTransacao, enumerators.enum_DW_ProcessoLog eProcess)
        {
            // With a null transaction nothing is appended, and the builder comes back as it was
            // passed, which may itself be null.
            if (ObjTransacao != null)
            {
                if (strOperacao == null)
                {
                    // A null builder is replaced by a new one, so callers must keep the return
                    // value rather than their own reference.
                    strOperacao = new StringBuilder();
                }
                strOperacao.AppendLine($"{eProcess.GetEnumDescription().ToUpper()}: ");
                // Process values not listed below write only the heading, the separator and the
                // optional file name.
                switch (eProcess)
                {
                    // A cancellation logs the date, the parties and the net amount; Banco is
                    // skipped when it is empty.
                    case enumerators.enum_DW_ProcessoLog.Cancelamento:
                        {
                            strOperacao.AppendLine($"    * Data: {(ObjTransacao.DataHora):dd/MM/yyyy HH:mm}");
                            strOperacao.AppendLine($"    * Status: {ObjTransacao.Status}");
                            strOperacao.AppendLine($"    * Integradora: {ObjTransacao.Integradora}");
                            strOperacao.AppendLine($"    * Operadora: {ObjTransacao.Operadora}");
                            if (!string.IsNullOrEmpty(ObjTransacao.Banco))
                            {
                                strOperacao.AppendLine($"    * Banco: {ObjTransacao.Banco}");
                            }
                            strOperacao.AppendLine($"    * ID Transação: {ObjTransacao.IDTransacao}");
                            strOperacao.AppendLine($"    * Valor: {ObjTransacao.ValorLiquido}");
                            break;
                        }
                    // Undoing a cancellation also logs the original NSU and the cancellation NSU,
                    // each only when present.
                    case enumerators.enum_DW_ProcessoLog.DesfazerCancelamento:
                        {
                            strOperacao.AppendLine($"    * Data: {(ObjTransacao.DataHora):dd/MM/yyyy HH:mm}");
                            strOperacao.AppendLine($"    * Status: {ObjTransacao.Status}");
                            strOperacao.AppendLine($"    * Integradora: {ObjTransacao.Integradora}");
                            strOperacao.AppendLine($"    * Operadora: {ObjTransacao.Operadora}");
                            if (!string.IsNullOrEmpty(ObjTransacao.Banco))
                            {
                                strOperacao.AppendLine($"    * Banco: {ObjTransacao.Banco}");
                            }
                            strOperacao.AppendLine($"    * ID Transação: {ObjTransacao.IDTransacao}");
                            if (!string.IsNullOrEmpty(ObjTransacao.NSU))
                            {
                                strOperacao.AppendLine($"    * NSU: {ObjTransacao.NSU}");
                            }
                            strOperacao.AppendLine($"    * Valor: {ObjTransacao.ValorLiquido}");
                            if (!string.IsNullOrEmpty(ObjTransacao.NSU_Cancelamento))
                            {
                                strOperacao.AppendLine($"    * NSU Cancelamento: {ObjTransacao.NSU_Cancelamento}");
                            }
                            break;
                        }
                    // These status-style steps share one block with no date or amount, ending with
                    // a SIM/NÃO flag taken from IsCancelado.
                    case enumerators.enum_DW_ProcessoLog.CommunicateTransacao:
                    case enumerators.enum_DW_ProcessoLog.Autorizacao:
                    case enumerators.enum_DW_ProcessoLog.GetIntencaoCompra:
                    case enumerators.enum_DW_ProcessoLog.Financeiro:
                    case enumerators.enum_DW_ProcessoLog.Status:
                    case enumerators.enum_DW_ProcessoLog.Confirmacao:
                        {
                            strOperacao.AppendLine($"    * Status: {ObjTransacao.Status}");
                            if (!string.IsNullOrEmpty(ObjTransacao.NSU))
                            {
                                strOperacao.AppendLine($"    * NSU: {ObjTransacao.NSU}");
                            }
                            if (!string.IsNullOrEmpty(ObjTransacao.NSU_Cancelamento))
                            {
                                strOperacao.AppendLine($"    * NSU Cancelamento: {ObjTransacao.NSU_Cancelamento}");
                            }
                            strOperacao.AppendLine($"    * Cancelado: {(ObjTransacao.IsCancelado ? "SIM" : "NÃO")}");
                            break;
                        }
                }
                // The separator and the optional JSON file name close every block, and a blank
                // line keeps successive entries apart.
                strOperacao.AppendLine($"--------------------------------------------------------------------------------");
                if (!string.IsNullOrEmpty(ObjTransacao.NameFile))
                {
                    strOperacao.AppendLine($"ARQUIVO JSON: {ObjTransacao.NameFile}");
                }
                strOperacao.AppendLine();
            }
            return strOperacao;
        }
        /// <summary>
        /// Realiza o lançamento de Exceção das carteiras e do TEF
        /// </summary>
        /// <param name="banco"></param>
        /// <param name="ex"></param>
        public void SetError_TechPay(string caption, WebException ex, enumerators.enum_DW_Status eStatus, IBanco banco = null)
        {
            string response;
            if (ex.Response != null)
            {
                // The error body stream is consumed here, so nothing further up can read it again.
                response = new System.IO.StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                // Without a bank, or when the bank's Message_Error yields null, the exception
                // carries an empty message.
                throw new DwException(ex, caption, banco?.Message_Error(response) ?? string.Empty, eStatus);
            }
            else
            {
                // With no HTTP response there is no body to decode, so the original WebException
                // goes up as is.
                throw ex;
            }
        }
    }
}
