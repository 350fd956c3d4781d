/*
 * A contract for TWC scripts: a list of register enums, and RunningScript, which takes a terminal,
 * a context and a protocol and returns an InPut_And_OutPut.
 */
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;

namespace FenteDex.Services.SuperManager.Communication;

public interface TWC
{
    List<Enum> EnumRegisters { get; }

    InPut_And_OutPut RunningScript(Terminais terminal, FenteDex.Framework.Model.ContextModel context, Protocolo_TWC ProtocoloTWC);
}
