namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {
    using System.ComponentModel.DataAnnotations;

    /*
     * Essa enum é usada para localizar informacoes dentro da chave do NFe\NFCe. A possição dentro da chave é sempre o padrão.
     */
    public enum enum_DFe_ChaveAcesso {
        /// <summary>
        /// Members follow the key's field order, so reordering would change each field's implicit
        /// value.
        /// </summary>
        CodigoUF,
        AnoMes,
        Cnpj,
        Modelo,
        Serie,
        NumeroNF,
        TipoEmissao,
        CodigoNF,
        CodigoDigito
    }
}
