/*
 * Lists card acquirers, each with a Display name. Each identifier's three-digit prefix is its
 * value plus one, as in _007_Stone = 6.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Pos_Adquirentes
    {
        [Display(Name = "Nenhuma")]
        _001_Nenhuma = 0,

        [Display(Name = "Sipag")]
        _002_Sipag = 1,

        [Display(Name = "Fiserv - Clisitef")]
        _003_Fiserv_Clisitef = 2,

        /// <summary>
        /// Value 3, which would carry the prefix _004, is not assigned, so _005_Fiserv_MSitef sits
        /// at 4 right after _003_Fiserv_Clisitef at 2.
        /// </summary>
        [Display(Name = "Fiserv - MSitef")]
        _005_Fiserv_MSitef = 4,

        [Display(Name = "PagBank")]
        _006_PagBank = 5,

        [Display(Name = "Stone")]
        _007_Stone = 6,

        /// <summary>
        /// Display names can differ from identifiers: _008_Rede shows RedeFlex.
        /// </summary>
        [Display(Name = "RedeFlex")]
        _008_Rede = 7,

        [Display(Name = "PayGo")]
        _009_PayGo = 8,

        [Display(Name = "GetNet")]
        _010_GetNet = 9,

        [Display(Name = "Punto")]
        _011_Punto = 10,

        [Display(Name = "SafraPay")]
        _012_SafraPay = 11,

        [Display(Name = "Ger7")]
        _013_Ger7 = 12,

        [Display(Name = "Cielo")]
        _014_CieloHibrida = 13,

        [Display(Name = "Infinity Pay")]
        _015_InfinityPay = 14,

        [Display(Name = "TechPay")]
        _016_TechPay = 15,
    }
}
