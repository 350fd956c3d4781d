/*
 * Declares an attribute for classes and structs that tags a type with an enum_DW_Services value
 * and, through the longer constructor, also a verb, a scope and a URL-parameters string.
 */
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using System;

namespace FenteDex.Framework.InfraStandard.Commons.Attributes {

    [AttributeUsage(
            AttributeTargets.Class |
            AttributeTargets.Struct)]
    public class WalletAttribute : Attribute {
        public enum_DW_Services servico;
        public enum_Verbs verb;
        public string scope;
        public string prametersUrl;


        /// <summary>
        /// With this constructor, verb keeps its enum default and scope and prametersUrl stay null.
        /// </summary>
        public WalletAttribute(enum_DW_Services servico) {
            this.servico = servico;
        }
        public WalletAttribute(enum_DW_Services servico, enum_Verbs verb, string scope, string prametersUrl) {
            this.servico = servico;
            this.verb = verb;
            this.scope = scope;
            this.prametersUrl = prametersUrl;

        }
    }
}
