/*
 * HTTP methods as enum values, with Display names holding the upper-case method text. None is 0,
 * which makes it the default, and it has no Display attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Verbs
    {
        None = 0,

        /// <summary>
        /// Get is 1, and the members after it count up in order, so View is 15.
        /// </summary>
        [Display(Name = "GET")]
        Get,

        [Display(Name = "PUT")]
        Put,

        [Display(Name = "PATCH")]
        Patch,

        [Display(Name = "POST")]
        Post,

        [Display(Name = "DELETE")]
        Delete,

        [Display(Name = "COPY")]
        Copy,

        [Display(Name = "HEAD")]
        Head,

        [Display(Name = "OPTIONS")]
        Options,

        [Display(Name = "LINK")]
        Link,

        [Display(Name = "UNLINK")]
        Unlink,

        [Display(Name = "PURGE")]
        Purge,

        [Display(Name = "LOCK")]
        Lock,

        [Display(Name = "UNLOCK")]
        Unlock,

        [Display(Name = "PROPFIND")]
        Propfind,

        [Display(Name = "VIEW")]
        View,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Display(Name = "GET")]
        GET = Get,
        /// <summary>
        /// Each upper-case alias equals its mixed-case member, so both names parse to the same
        /// value. ToString on that value may return either name.
        /// </summary>
        [Display(Name = "PUT")]
        PUT = Put,
        [Display(Name = "PATCH")]
        PATCH = Patch,
        [Display(Name = "POST")]
        POST = Post,
        [Display(Name = "DELETE")]
        DELETE = Delete,
    }
}
