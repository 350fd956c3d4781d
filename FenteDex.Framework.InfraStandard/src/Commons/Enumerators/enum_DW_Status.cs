/*
 * Folds status words into six values: Nenhum 0, EmAberto 1, Concluida 2, Cancelada 3, Espera 4 and
 * Erro 5. Many aliases share those numbers and repeat their target's Description.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DW_Status
    {
        [Description("Nenhum")]
        Nenhum = 0,

        [Description("EmAberto")]
        EmAberto = 1,

        [Description("Concluida")]
        Concluida = 2,

        [Description("Cancelada")]
        Cancelada = 3,

        [Description("EmEspera")]
        Espera = 4,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Description("EmAberto")]
        Aberta = EmAberto,
        /// <summary>
        /// Parsing any alias gives its target's number, so Enum.Parse with "Pago" or "pago" returns
        /// 2. Going back from a shared number, ToString may return any of the names that hold it,
        /// so do not count on getting EmAberto from 1.
        /// </summary>
        [Description("EmAberto")]
        Gerado = EmAberto,
        [Description("Concluida")]
        Aprovada = Concluida,
        [Description("Concluida")]
        Aprovado = Concluida,
        [Description("Concluida")]
        Confirmada = Concluida,
        [Description("Concluida")]
        Pago = Concluida,
        [Description("Concluida")]
        pago = Concluida,
        [Description("EmAberto")]
        Processada = EmAberto,
        [Description("Concluida")]
        Computed = Concluida,
        [Description("Cancelada")]
        Cancelado = Cancelada,
        [Description("Cancelada")]
        cancelado = Cancelada,
        [Description("Cancelada")]
        Canceled = Cancelada,
        [Description("EmEspera")]
        Pendente = Espera,
        [Description("EmEspera")]
        pendente = Espera,
        [Description("EmEspera")]
        EmConfirmacao = Espera,
        [Description("EmEspera")]
        analise = Espera,
        /// <summary>
        /// Unlike the others, Erro has no Description; Error is its alias with value 5.
        /// </summary>
        Erro = 5,
        Error = Erro,
    }
}
