namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Enumerador é utilizado para solicitar ao Tef a solicitação do documento do cliente.
    /// </summary>
    public enum enum_DW_Tef_Capturas
    {
        /// <summary>
        /// Deverá Solicitar o CPF do documento no Tef
        /// </summary>
        Cpf = 0,

        /// <summary>
        /// Deverá Solicitar o CNPJ do documento no Tef
        /// </summary>
        Cnpj = 1,

        /// <summary>
        /// Deverá Alterar o idFuncionario caso seja apresentando a tela de captura de Documento
        /// </summary>
        IdFuncionario = 2
    }
}
