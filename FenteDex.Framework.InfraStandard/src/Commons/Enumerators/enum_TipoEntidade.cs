/*
 * Entity kinds with Display names. Only Cliente is numbered explicitly, so the rest are 1 to 4 in
 * source order.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_TipoEntidade
    {
        [Display(Name = "Cliente")]
        Cliente = 0,

        [Display(Name = "Cliente Especial")]
        ClienteEspecial,

        [Display(Name = "Cliente Requisição")]
        ClienteRequisicao,

        [Display(Name = "Cliente Nominal")]
        ClienteNominal,

        /// <summary>
        /// This is 4. Members added below it leave earlier codes unchanged.
        /// </summary>
        [Display(Name = "Cliente Nominal - WebService")]
        ClienteNominalWebService,
    }
}
