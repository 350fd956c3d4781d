/*
 * Declares an attribute usable on any target that carries a display text and three separate string
 * names as settable properties.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Commons.Attributes
{
    [AttributeUsage(
        AttributeTargets.All
    )]
    public class BeltaDexFormaPgtoAtt : Attribute
    {
        public string Display { get; set; }
        public string NameDBT011 { get; set; }
        public string NameAttClienteEspecial { get; set; }
        public string NameAttDescontoPDV { get; set; }
    }
}
