/*
 * Empty marker attribute with no AttributeUsage, so it can decorate any program element.
 */
using System;

namespace FenteDex.Framework.Infra.Atributos
{
    public class EncryptIt : Attribute
    {
    }
}
