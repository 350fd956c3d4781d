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
        Text,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Display(Name = "application/x-www-form-urlencoded")]
        FormUrlEncoded = UrlEncoded,
        [Display(Name = "application/x-www-form-urlencoded")]
        urlencoded = UrlEncoded,
        [Display(Name = "application/x-www-form-urlencoded")]
        urlenconded = UrlEncoded,
        [Display(Name = "application/json")]
        JSon = Json,
        [Display(Name = "application/json")]
        json = Json,
        [Display(Name = "text/plain")]
        TEXT = Text,
        [Display(Name = "text/plain")]
        txt = Text,
        [Display(Name = "application/xml")]
        xml = Xml,
        [Display(Name = "application/json; charset=utf-8")]
        JsonCharset = 4,
        [Display(Name = "multipart/form-data")]
        FORMDATA = 5,
    }
}
