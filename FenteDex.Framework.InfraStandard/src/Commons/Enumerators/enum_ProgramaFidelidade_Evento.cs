/*
 * Loyalty event kinds with Display names. Values 0 to 3 are the base events and 4 to 13 are added
 * ones, with three aliases declared between them.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_ProgramaFidelidade_Evento
    {
        [Display(Name = "Validacao")]
        Validacao = 0,

        [Display(Name = "Contingencia")]
        Contingencia = 1,

        [Display(Name = "Confirmacao")]
        Confirmacao = 2,

        [Display(Name = "Cancelamento")]
        Cancelamento = 3,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Display(Name = "Cancelamento")]
        Cancelar = Cancelamento,
        /// <summary>
        /// Aliases share both value and Display name with their target: Confirmado is 2, like
        /// Confirmacao, so Enum.GetName on 2 may return either name.
        /// </summary>
        [Display(Name = "Confirmacao")]
        Confirmado = Confirmacao,
        [Display(Name = "Contingencia")]
        VendaContingencia = Contingencia,
        /// <summary>
        /// From Autorizado on, each member takes the next new value, 4 through 13, and its Display
        /// name matches its identifier.
        /// </summary>
        [Display(Name = "Autorizado")]
        Autorizado = 4,
        [Display(Name = "Cancelando")]
        Cancelando = 5,
        [Display(Name = "Estorno")]
        Estorno = 6,
        [Display(Name = "ExportaVenda")]
        ExportaVenda = 7,
        [Display(Name = "Pendente")]
        Pendente = 8,
        [Display(Name = "PosVenda")]
        PosVenda = 9,
        [Display(Name = "PreVenda")]
        PreVenda = 10,
        [Display(Name = "ReservaPontos")]
        ReservaPontos = 11,
        [Display(Name = "VendaNormal")]
        VendaNormal = 12,
        [Display(Name = "VendaPontos")]
        VendaPontos = 13,
    }
}
