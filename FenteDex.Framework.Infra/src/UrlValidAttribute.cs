/*
 * Data-annotation check that a property or field looks like a web address, tested with a regular
 * expression.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace FenteDex.Framework.Infra
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public sealed class UrlValidAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            // Null passes, so an absent value is left to other attributes.
            if (value == null)
                return true;

            Regex regex = new Regex(@"((?:https\:\/\/)|(?:http\:\/\/)|(?:www\.))?([a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,3}(?:\??)[a-zA-Z0-9\-\._\?\,\'\/\\\+&%\$#\=~]+)");
            // IsMatch succeeds on a match anywhere in the text, and the scheme or www prefix is
            // optional.
            return regex.IsMatch(value.ToString());
        }
    }
}
