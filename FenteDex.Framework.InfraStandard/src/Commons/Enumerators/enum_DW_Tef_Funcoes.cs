namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Enumera as possivéis funções no TEF
    /// </summary>
    public enum enum_DW_Tef_Funcoes
    {
        /// <summary>
        /// Utilizado para retornar o código da funçao no TEF na venda
        /// </summary>
        Venda = 0,

        /// <summary>
        /// Utilizado para retornar o código da funçao no TEF no cancelamento
        /// </summary>
        Cancelamento = 1,

        /// <summary>
        /// Utilizado para retornar o código da funçao no TEF na consulta
        /// </summary>
        Consulta = 2,

        /// <summary>
        /// Utilizado para retornar o código da funçao no TEF na área administrativa
        /// <para>1 - Iniciar o processo no Tef.</para>
        /// <para>2 - Captura o código da função no Tef e envia para a DS Portal processar as informações.</para>
        /// <para>3 - Com a autorização realizada na DS Portal, a DS Pos providencia a chamada.</para>
        /// <para>4 - Envia o código da função no Tef e autoriza a chamada.</para>
        /// </summary>
        Administrativo = 3,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        AdmDiscada = 4,
        AdmMenu = 5,
        RegistroEvento = 6,
    }
}
