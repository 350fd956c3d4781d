/*
 * String holders for ABRASF service-invoice address, values and service data. NFSe_tcDadosServico
 * nests one NFSe_tcValoresNfse, and every figure stays text formatted by the caller.
 */
namespace FenteDex.Framework.DFe.NFS
{
    /// <summary>tcEndereco of the ABRASF layout.</summary>
    public class NFSe_tcEndereco
    {
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        /// <summary>
        /// Municipality and country codes are plain strings; no length or digit check happens here.
        /// </summary>
        public string CodigoMunicipio { get; set; }
        public string Uf { get; set; }
        public string CodigoPais { get; set; }
        public string Cep { get; set; }
    }

    /// <summary>
    /// Values of a service or of the NFS-e (tcValores of the ABRASF layout); each element is written
    /// only when set.
    /// </summary>
    public class NFSe_tcValoresNfse
    {
        public string ValorServicos { get; set; }
        public string ValorDeducoes { get; set; }
        public string ValorPis { get; set; }
        public string ValorCofins { get; set; }
        public string ValorInss { get; set; }
        public string ValorIr { get; set; }
        public string ValorCsll { get; set; }
        public string OutrasRetencoes { get; set; }
        public string ValorIss { get; set; }
        /// <summary>
        /// Aliquota is a rate while the other members are amounts; all are kept as text, so nothing
        /// here checks that BaseCalculo, Aliquota and ValorIss agree.
        /// </summary>
        public string Aliquota { get; set; }
        public string DescontoIncondicionado { get; set; }
        public string DescontoCondicionado { get; set; }
        public string BaseCalculo { get; set; }
        public string ValorLiquidoNfse { get; set; }
    }

    /// <summary>tcDadosServico of the ABRASF layout.</summary>
    public class NFSe_tcDadosServico
    {
        /// <summary>
        /// A nested object with no initializer, so Valores starts null and must be assigned before
        /// its fields are set.
        /// </summary>
        public NFSe_tcValoresNfse Valores { get; set; }
        public string IssRetido { get; set; }
        public string ResponsavelRetencao { get; set; }
        public string ItemListaServico { get; set; }
        public string CodigoCnae { get; set; }
        public string CodigoTributacaoMunicipio { get; set; }
        public string Discriminacao { get; set; }
        public string CodigoMunicipio { get; set; }
        public string CodigoPais { get; set; }
        public string ExigibilidadeISS { get; set; }
        public string MunicipioIncidencia { get; set; }
        public string NumeroProcesso { get; set; }
    }
}
