/*
 * Attribute with two public string fields; with no AttributeUsage declared, the defaults apply.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Commons.Attributes
{
    public class EnumsAttribute : Attribute
    {
        public string display;
        public string caminhoImagem;
    }
}
