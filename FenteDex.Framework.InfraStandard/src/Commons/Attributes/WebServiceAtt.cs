/*
 * Declares an attribute usable on any target holding a single web service string.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Commons.Attributes
{
    [AttributeUsage(
        AttributeTargets.All
    )]
    public class WebServiceAtt : Attribute
    {
        public string WebService { get; set; }
    }
}
