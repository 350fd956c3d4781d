/*
 * Turns an enum type into a map from each value's integer to its GetDescription text, and throws
 * ArgumentException for a type that is not an enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Admin.ContextModel.Backup
{
    public static class EnumExtensions
    {
        public static IDictionary<int, string> ValuesToDictionary(Type t)
        {
            if (!t.IsEnum)
                throw new ArgumentException("O argumento de tipo T não é um enum: " + t.Name);

            // The (int) unboxing cast requires an int-based enum. Two names sharing one value make
            // ToDictionary throw on the duplicate key.
            return Enum.GetValues(t).Cast<object>().ToDictionary(v => (int)v, v => ((Enum)v).GetDescription());
        }
    }
}
