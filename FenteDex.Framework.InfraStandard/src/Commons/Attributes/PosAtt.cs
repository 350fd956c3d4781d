/*
 * Declares an attribute usable on any target holding a display text and a device string.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Commons.Attributes
{
    [AttributeUsage(
        AttributeTargets.All
    )]
    public class PosAtt : Attribute
    {
        public string Display { get; set; }
        public string Device { get; set; }
    }
}
