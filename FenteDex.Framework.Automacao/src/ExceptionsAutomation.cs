namespace FenteDex.Framework.Automacao;

using System;
using System.Runtime.Serialization;

using FenteDex.Framework.InfraStandard.Commons;

/// <summary>
/// Excecao generica relacionada a automacao
/// </summary>
[Serializable]
public class ExcecaoAutomacao : System.Exception
{
    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="Erro">Descrição do erro</param>
    public ExcecaoAutomacao(string Erro) : base(Erro)
    {
    }

    /// <summary>
    /// Ctor
    /// </summary>
    protected ExcecaoAutomacao(SerializationInfo info, StreamingContext context) { }
}

/// <summary>
/// Excecao relacionada ao Task de Abastecimentos
/// </summary>
[Serializable]
public class ExcecaoTask_Abastecimento : System.Exception
{
    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="Erro">Descrição do erro</param>
    public ExcecaoTask_Abastecimento(string Erro) : base(Erro)
    {
        // Source is set by hand so logs point to the fueling step that failed.
        this.Source = "DoStepVerifyFueling()";
    }

    /// <summary>
    /// Ctor
    /// </summary>
    protected ExcecaoTask_Abastecimento(SerializationInfo info, StreamingContext context) { }
}

/// <summary>
/// Excecao relacionada ao Task de Busca Encerrante
/// </summary>
[Serializable]
public class ExcecaoTask_BuscaEncerrante : System.Exception
{
    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="Erro">Descrição do erro</param>
    public ExcecaoTask_BuscaEncerrante(string Erro) : base("doStep_BuscaEncerrante()" + Environment.NewLine + Erro)
    {
    }

    /// <summary>
    /// Ctor
    /// </summary>
    protected ExcecaoTask_BuscaEncerrante(SerializationInfo info, StreamingContext context) { }
}

/// <summary>
/// Exceção relacionada a excecução do DoStepLerStatusBicoSetError
/// </summary>
[Serializable]
public class ExcecaoTask_LerStatusBicoSetError : System.Exception
{
    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="Erro">Descrição do erro</param>
    public ExcecaoTask_LerStatusBicoSetError(string Erro) : base("DoStepStatusBicoErro()" + Environment.NewLine + Erro)
    {
    }

    /// <summary>
    /// Ctor
    /// </summary>
    protected ExcecaoTask_LerStatusBicoSetError(SerializationInfo info, StreamingContext context) { }
}

/// <summary>
/// Excecao relacionada ao Task do buffer de liberação de bombas
/// </summary>
[Serializable]
public class ExcecaoTask_LiberaBombas : System.Exception
{
    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="Erro">Descrição do erro</param>
    public ExcecaoTask_LiberaBombas(string Erro) : base("doStep_LiberaBuffer()" + Environment.NewLine + Erro)
    {
    }

    /// <summary>
    /// Ctor
    /// </summary>
    protected ExcecaoTask_LiberaBombas(SerializationInfo info, StreamingContext context) { }
}

/// <summary>
/// The message is prefixed with the step name and a newline, as in the exception types above.
/// </summary>
[Serializable]
public class ExcecaoTask_LimiteAbastecimentos : System.Exception
{
    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="Erro"></param>
    public ExcecaoTask_LimiteAbastecimentos(string Erro) : base("DoStepVerifyLimitFueling()" + Environment.NewLine + Erro)
    {
    }

    /// <summary>
    /// Ctor
    /// </summary>
    protected ExcecaoTask_LimiteAbastecimentos(SerializationInfo info, StreamingContext context) { }
}

[Serializable]
public class ExcecaoTask_MudancaPreco : System.Exception
{
    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="Erro"></param>
    public ExcecaoTask_MudancaPreco(string Erro) : base("doStep_AlteraPreco()" + Environment.NewLine + Erro)
    {
    }

    /// <summary>
    /// Ctor
    /// </summary>
    protected ExcecaoTask_MudancaPreco(SerializationInfo info, StreamingContext context) { }
}

[Serializable]
public class ExcecaoTask_SincronizacaoIdentFid : System.Exception
{
    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="Erro"></param>
    public ExcecaoTask_SincronizacaoIdentFid(string Erro) : base("DoStepSyncIdentFID()" + Environment.NewLine + Erro)
    {
    }

    /// <summary>
    /// Ctor
    /// </summary>
    protected ExcecaoTask_SincronizacaoIdentFid(SerializationInfo info, StreamingContext context) { }
}

[Serializable]
public class ExcecaoTask_StatusBico : System.Exception
{
    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="Erro"></param>
    public ExcecaoTask_StatusBico(string Erro) : base("DoStepGetPumpStatus()" + Environment.NewLine + Erro)
    {
    }

    /// <summary>
    /// Ctor
    /// </summary>
    protected ExcecaoTask_StatusBico(SerializationInfo info, StreamingContext context) { }
}
