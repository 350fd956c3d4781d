/*
 * Groups runtime settings: a collection of wallet configurations, the company, a homologation
 * flag, and proxy URL and credentials.
 */
using System.Collections.ObjectModel;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Parametro
    {
        public ObservableCollection<Proxy_Carteira> TechPay { get; set; }
        public Proxy_Empresa Empresa { get; set; }
        public bool IsHomologacao { get; set; }
        public bool IsProxy { get; set; }
        public string ProxyUrl { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }
    }
}
