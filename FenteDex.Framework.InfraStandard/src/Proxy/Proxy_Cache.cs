/*
 * Groups per-terminal working data: one employee, one loyalty entry, lists of customers, sales and
 * payments, and sale and invoice counters. The constructor creates the three lists empty, so
 * callers can append to them at once, but their setters still allow them to be replaced with null.
 * Three read-only lookups select customers from the list by origin and are skipped in JSON output.
 */
using System.Linq; 
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Cache
    {
        public Proxy_Cache()
        {
            Armaz_Clientes = new System.Collections.Generic.List<Proxy_ClientesCad>();
            Armaz_Vendas = new System.Collections.Generic.List<Proxy_Vendas>();
            Armaz_Pagamentos = new System.Collections.Generic.List<Proxy_Pagamento>();
        }

        public string IdTerminal { get; set; }

        public Proxy_Funcionarios Armaz_Funcionario { get; set; }
         
        public Proxy_ClientesCad Armaz_ProgramaFidelidade { get; set; }

        public System.Collections.Generic.List<Proxy_ClientesCad> Armaz_Clientes { get; set; }
         
        public System.Collections.Generic.List<Proxy_Vendas> Armaz_Vendas { get; set; }
         
        public System.Collections.Generic.List<Proxy_Pagamento> Armaz_Pagamentos { get; set; }
         
        public int IdCodigoVenda { get; set; }
        
        public int IdNF { get; set; }
        
        public string IdModeloNF { get; set; }

        public bool IsGeradoDF { get; set; }

        [JsonIgnoreAttribute]
        public Proxy_ClientesCad Cliente_Especial {
            // Returns the first customer whose origin is the special kind, or null if the list is
            // null or holds no such entry. Later entries with the same origin are never reached.
            get { return Armaz_Clientes?.FirstOrDefault(a => a.eOrigem == enum_TipoEntidade.ClienteEspecial); }
        }

        [JsonIgnoreAttribute]
        public Proxy_ClientesCad Cliente_Nominal
        {
            get { return Armaz_Clientes?.FirstOrDefault(a => a.eOrigem == enum_TipoEntidade.ClienteNominal); }
        }

        [JsonIgnoreAttribute]
        public Proxy_ClientesCad Cliente_Requisicao
        {
            get { return Armaz_Clientes?.FirstOrDefault(a => a.eOrigem == enum_TipoEntidade.ClienteRequisicao); }
        }
    }
}
