/*
 * Declares an attribute usable on any target holding a display text, a file name and a config
 * string.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Commons.Attributes
{
    [AttributeUsage(
        AttributeTargets.All
    )]
    public class DLLVersionAtt : Attribute
    {
        public string Display { get; set; }
        public string FileName { get; set; }
        public string FileConfig { get; set; }
    }
}
