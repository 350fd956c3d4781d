/*
 * Seven members whose Description strings "0" through "6" match their implicit numeric values, so
 * the number and the text give the same code.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.DFe
{
    public enum RegTribIssqn
    {
        /// <summary>
        /// Nenhum is 0, so an unset field of this type reads as Nenhum.
        /// </summary>
        [System.ComponentModel.Description("0")]
        Nenhum,
        [System.ComponentModel.Description("1")]
        MicroempresaMunicipal,
        [System.ComponentModel.Description("2")]
        Estimativa,
        [System.ComponentModel.Description("3")]
        SociedadeProfissionais,
        [System.ComponentModel.Description("4")]
        Cooperativa,
        [System.ComponentModel.Description("5")]
        MEI,
        [System.ComponentModel.Description("6")]
        MEEPP
    }
}
