/*
 * Holds an automation service controller together with the C027_Automacoes row it belongs to.
 */
using FenteDex.Framework.Automacao;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Services.SuperManager.Communication;

public class ObjAutomation
{
    public Automacao_Svc Controlador { get; set; }

    public C027_Automacoes Tabela { get; set; }
}
