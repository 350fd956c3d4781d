/*
 * Carries one refund item: NSU and transaction identifiers, amount, date, and integrator, operator
 * and bank enums, which here are not nullable.
 */
using System;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_ItemDevolucao
    {
        public string IdNsu { get; set; }
        public string IdTransacao { get; set; }
        public decimal Valor { get; set; }
        public DateTime Data { get; set; }
        public enum_DW_Integradora eIntegradora { get; set; }
        public enum_DW_Operadoras eOperadora { get; set; }
        public enum_DW_Bancos eBanco { get; set; }
    }
}
