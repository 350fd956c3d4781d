using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {
    public enum enum_ContentTypeWs {
        /// <summary>
        /// Display names hold the media-type strings; the member names are not themselves valid
        /// content types.
        /// </summary>
        [Display(Name = "application/json")]
        Json,
        [Display(Name = "application/xml")]
        Xml,
        [Display(Name = "application/x-www-form-urlencoded")]
        UrlEncoded,
        [Display(Name = "text/plain")]
        Text
    }
}
