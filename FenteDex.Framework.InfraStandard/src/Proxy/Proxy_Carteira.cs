/*
 * Holds one wallet configuration. Nullable enum selections for integrator, operator, bank, TEF and
 * key type are each paired with a read-only text property derived from them. Webhook, key and
 * certificate fields and a linked checking account complete it.
 */
using System;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Carteira
    {
        public enum_DW_Integradora? eIntegradora { get; set; }
        /// <summary>
        /// Casting the nullable enum to Enum boxes it, so an unset value becomes null. The ?. then
        /// skips GetEnumDescription and ?? yields an empty string. The other four text properties
        /// follow the same pattern.
        /// </summary>
        public string Integradora { get => ((Enum)eIntegradora)?.GetEnumDescription() ?? string.Empty; }
        public enum_DW_Operadoras? eOperadora { get; set; }
        public string Operadora { get => ((Enum)eOperadora)?.GetEnumDescription() ?? string.Empty; }
        public enum_DW_Bancos? eBanco { get; set; }
        public string Banco { get => ((Enum)eBanco)?.GetEnumDescription() ?? string.Empty; }
        public enum_DW_Tef? eTef { get; set; }
        public string Tef { get => ((Enum)eTef)?.GetEnumDescription() ?? string.Empty; }
        public enum_DW_Chave? eTipoChave { get; set; }
        public string TipoChave { get => ((Enum)eTipoChave)?.GetEnumDescription() ?? string.Empty; }
        public string EnderecoWebHook { get; set; }
        public string ChaveDict { get; set; }
        public string CertificateSignRequest { get; set; }
        public string CertificateCrtReceive { get; set; }
        public bool IsGenerateCertificate { get; set; }
        public bool IsCertificateRenew { get; set; }
        public Proxy_ContasCorrentes ContaCorrente { get; set; }
    }
}
