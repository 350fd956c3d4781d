/*
 * Process steps written to a log. Values 0 to 7 carry Description texts that pair a generated
 * cancellation, charge or reprint with its conclusion, while values 8 to 25 carry none.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DW_ProcessoLog
    {
        [Description("Gerado Cancelamento por função Administrativa")]
        CancelamentoAdm = 0,

        [Description("Gerado Cancelamento por Falta de Comunicação com Internet")]
        CancelamentoFalhaNet = 1,

        [Description("Gerado Cancelamento pelo usuario ou por falha de comunicação com Servidor")]
        CancelamentoOperacao = 2,

        [Description("Conclusão de Cancelamento por função Administrativa")]
        ConcluidoCancelamentoAdm = 3,

        [Description("Conclusão de Cancelamento por Falta de Comunicação com Internet")]
        ConcluidoCancelamentoFalhaNet = 4,

        [Description("Conclusão de Ordem de Cobrança")]
        ConcluidoOrdemCobranca = 5,

        [Description("Gerado Ordem de Cobrança")]
        OrdemCobranca = 6,

        [Description("Gerado Reimpressão por função Administrativa")]
        ReimpressaoAdm = 7,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        Aguardando_Dispositivo = 8,
        /// <summary>
        /// These members have no Description, so code that reads the attribute for a log text finds
        /// none for values 8 to 25.
        /// </summary>
        Autorizacao = 9,
        Cancelado = 10,
        Cancelamento = 11,
        Cancelar = 12,
        CommunicateTransacao = 13,
        Concluido = 14,
        Confirmacao = 15,
        DesfazerCancelamento = 16,
        EditaTransacao_Cancelada = 17,
        Financeiro = 18,
        GetIntencaoCompra = 19,
        Status = 20,
        Sucesso = 21,
        /// <summary>
        /// Values rise by one through 25, with no gaps and no aliases, so each name parses to its
        /// own distinct number.
        /// </summary>
        error = 22,
        fim = 23,
        loop = 24,
        warning = 25,
    }
}
