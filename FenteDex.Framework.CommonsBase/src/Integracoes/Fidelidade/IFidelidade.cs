/*
 * Contract for a Fidelidade integration: report whether it is configured and active, expose a
 * Cnpj, validate a code into a returned Proxy_Fidelidade, send a status event, and synchronize
 * from a ContextModel into a string list.
 */
using System.Collections.Generic;
using FenteDex.Framework.InfraStandard.Proxy.Utilitarios;
using FenteDex.Framework.Model;

namespace FenteDex.Framework.CommonsBase.Integracoes.Fidelidade
{
    public interface IFidelidade
    {
        bool isConfigurado { get; }
        string Get_Cnpj { get; }

        bool IsAtivo();

        Proxy_Fidelidade ValidaCodigo(Proxy_Fidelidade data);

        bool SendStatus(Proxy_Fidelidade data, Proxy_Fidelidade_Eventos evento);

        List<string> SincronizaDados(ContextModel dbContext);
    }
}
