/*
 * Declares an attribute for properties and structs that ties the marked member to one
 * enum_DW_Parameters value, which is set only through the constructor.
 */
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using System;

namespace FenteDex.Framework.InfraStandard.Commons.Attributes {

    [AttributeUsage(
            AttributeTargets.Property |
            AttributeTargets.Struct)]
    public class ParametersAttribute : Attribute {
        /// <summary>
        /// A public field, so a reader gets the value passed to the constructor.
        /// </summary>
        public enum_DW_Parameters parameter;

        public ParametersAttribute(enum_DW_Parameters parameter) {
            this.parameter = parameter;
        }
    }
}
