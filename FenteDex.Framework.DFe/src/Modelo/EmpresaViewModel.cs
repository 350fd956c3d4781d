/*
 * Plain data holders for the printouts: document parties with their address, the carrier, tax
 * totals, items, the tpEmis codes and the NFS-e model. EmpresaViewModel builds its address lines
 * on each read through Juntar, which skips blank parts, so a party with few fields still gives
 * tidy lines. Readers such as IDocAux_NFe fill the setters, and the blocks read the derived lines.
 * No setter validates or normalises its value.
 */
using System;
using System.Linq;

namespace FenteDex.Framework.DFe.Modelo
{
    /// <summary>
    /// A party of a document (issuer, recipient, sender, driver...) as the printouts show it.
    /// </summary>
    public class EmpresaViewModel
    {
        public string RazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        /// <summary>
        /// Holds either a CNPJ or a CPF; the NF-e reader puts the CNPJ here when both exist.
        /// </summary>
        public string CnpjCpf { get; set; }
        public string Ie { get; set; }
        public string IeSt { get; set; }
        public string IM { get; set; }
        public string CRT { get; set; }
        public string Email { get; set; }
        public string Telefone { get; set; }
        public string EnderecoLogadrouro { get; set; }
        public string EnderecoNumero { get; set; }
        public string EnderecoComplemento { get; set; }
        public string EnderecoBairro { get; set; }
        public string EnderecoCep { get; set; }
        public string EnderecoUf { get; set; }
        public string Municipio { get; set; }
        public string CodigoMunicipio { get; set; }
        public string Pais { get; set; }

        /// <summary>
        /// Joins with ", " after dropping null, empty and whitespace parts: "Rua A", "10", null and
        /// "Centro" give "Rua A, 10, Centro". When all parts are blank the result is an empty
        /// string.
        /// </summary>
        private static string Juntar(params string[] partes) => string.Join(", ", partes.Where(p => !string.IsNullOrWhiteSpace(p)));

        /// <summary>Street, number, complement and district, without CEP, city or state.</summary>
        public string EnderecoLinhaCompletoSemCep_SemRegiao => Juntar(EnderecoLogadrouro, EnderecoNumero, EnderecoComplemento, EnderecoBairro);

        /// <summary>Street, number and complement.</summary>
        public string EnderecoLinha1 => Juntar(EnderecoLogadrouro, EnderecoNumero, EnderecoComplemento);

        /// <summary>District and CEP.</summary>
        public string EnderecoLinha2 => Juntar(EnderecoBairro, string.IsNullOrWhiteSpace(EnderecoCep) ? null : "CEP: " + Formatador.FormatarCEP(EnderecoCep));

        /// <summary>City and state, then the phone.</summary>
        public string EnderecoLinha3 => Juntar(string.IsNullOrWhiteSpace(EnderecoUf) ? Municipio : Municipio + " - " + EnderecoUf, string.IsNullOrWhiteSpace(Telefone) ? null : "Fone: " + Formatador.FormatarTelefone(Telefone));

        /// <summary>The e-mail address, if any.</summary>
        public string EnderecoLinha4 => string.IsNullOrWhiteSpace(Email) ? string.Empty : "E-mail: " + Email;

        /// <summary>The whole address in one line, ending with city/state and CEP.</summary>
        public string EnderecoLinhaCompleto
        {
            get
            {
                // City and state are joined with "/" here, while EnderecoLinha3 uses " - "; with
                // no state, only the city is kept.
                string regiao = string.IsNullOrWhiteSpace(EnderecoUf) ? Municipio : Municipio + "/" + EnderecoUf;
                // The CEP label is added only when a CEP is present; otherwise the null is dropped
                // by Juntar.
                string cep = string.IsNullOrWhiteSpace(EnderecoCep) ? null : "CEP: " + Formatador.FormatarCEP(EnderecoCep);
                // Worked example: street "Rua A", number "10", district "Centro", city "Cidade",
                // state "SP" and a CEP give "Rua A, 10, Centro, Cidade/SP, CEP: " followed by the
                // formatted CEP.
                return Juntar(EnderecoLinhaCompletoSemCep_SemRegiao, regiao, cep);
            }
        }
    }

    /// <summary>
    /// The carrier of a document with its vehicle and volumes.
    /// </summary>
    public class TransportadoraViewModel : EmpresaViewModel
    {
        /// <summary>
        /// Kept as the numeric code read from the document, not as an enum.
        /// </summary>
        public int ModalidadeFrete { get; set; }
        public string CodigoAntt { get; set; }
        public string Placa { get; set; }
        public string VeiculoUf { get; set; }
        public string TipoVeiculo { get; set; }
        /// <summary>
        /// The nullable volume and weight fields keep a missing value apart from a zero.
        /// </summary>
        public double? QuantidadeVolumes { get; set; }
        public string Especie { get; set; }
        public string Marca { get; set; }
        public string Numeracao { get; set; }
        public double? PesoBruto { get; set; }
        public double? PesoLiquido { get; set; }
    }

    /// <summary>
    /// Document totals and taxes.
    /// </summary>
    public class CalculoImpostoViewModel
    {
        /// <summary>
        /// The nullable values stay null when the document has no such total. Only the products
        /// total and the note total are plain doubles that default to 0.
        /// </summary>
        public double? ValorAproximadoTributos { get; set; }
        public double? BaseCalculoIcms { get; set; }
        public double? ValorIcms { get; set; }
        public double? BaseCalculoIcmsSt { get; set; }
        public double? ValorIcmsSt { get; set; }
        public double ValorTotalProdutos { get; set; }
        public double? ValorFrete { get; set; }
        public double? ValorSeguro { get; set; }
        public double? Desconto { get; set; }
        public double? ValorII { get; set; }
        public double? ValorIpi { get; set; }
        public double? ValorPis { get; set; }
        public double? ValorCofins { get; set; }
        public double? ValorCsll { get; set; }
        public double? ValorInss { get; set; }
        public double? ValorIr { get; set; }
        public double? OutrasDespesas { get; set; }
        public double ValorTotalNota { get; set; }
        public double? vFCPUFDest { get; set; }
        public double? vICMSUFDest { get; set; }
        public double? vICMSUFRemet { get; set; }
        public double? ValorIs { get; set; }
        public double? ValorIbs { get; set; }
        public double? ValorCbs { get; set; }
    }

    /// <summary>
    /// One item of a document. Quantities and values are doubles as read from the XML.
    /// </summary>
    public class ProdutoViewModel
    {
        /// <summary>
        /// The item's sequence number in the document, kept apart from the product code, which is
        /// the string Codigo.
        /// </summary>
        public int CodigoItem { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string InformacoesAdicionais { get; set; }
        public string Ncm { get; set; }
        public string Cest { get; set; }
        /// <summary>
        /// Origin followed by CST or CSOSN in one string, as the reader builds it.
        /// </summary>
        public string OCst { get; set; }
        /// <summary>
        /// CFOP as an integer, so "5102" is stored as 5102.
        /// </summary>
        public int Cfop { get; set; }
        public string Unidade { get; set; }
        public double Quantidade { get; set; }
        public double ValorUnitario { get; set; }
        public double ValorTotal { get; set; }
        public double ValorDesconto { get; set; }
        public double ValorAcrescimo { get; set; }
        public double ValorOutras { get; set; }
        public double BaseIcms { get; set; }
        public double ValorIcms { get; set; }
        public double AliquotaIcms { get; set; }
        public double? ValorIpi { get; set; }
        public double? AliquotaIpi { get; set; }
        public double? ValorAproximadoTributos { get; set; }
        /// <summary>
        /// True when the item carries fuel data. EncInicial and EncFinal then hold the meter
        /// readings, and otherwise stay 0.
        /// </summary>
        public bool IsCombustivel { get; set; }
        public double EncInicial { get; set; }
        public double EncFinal { get; set; }
        public string CodigoCNAE { get; set; }
        public string CodigoListaServico { get; set; }

        /// <summary>The description followed by the item's additional information, if any.</summary>
        public string DescricaoCompleta => string.IsNullOrWhiteSpace(InformacoesAdicionais) ? Descricao : Descricao + " " + InformacoesAdicionais;
    }

    /// <summary>
    /// tpEmis of the NF-e (issuance form).
    /// </summary>
    public enum FormaEmissao
    {
        /// <summary>
        /// The values equal the tpEmis codes, so casting the parsed integer gives the member
        /// directly. Code 8 has no member and casts to an unnamed value.
        /// </summary>
        Normal = 1,
        ContingenciaFS = 2,
        ContingenciaSCAN = 3,
        ContingenciaDPEC = 4,
        ContingenciaFSDA = 5,
        ContingenciaSVCAN = 6,
        ContingenciaSVCRS = 7,
        ContingenciaOffLineNFCe = 9,
    }

    /// <summary>
    /// Display model of an NFS-e.
    /// </summary>
    public class vm_NFSe
    {
        public long NfNumero { get; set; }
        public string NfSerie { get; set; }
        public string InformacoesComplementares { get; set; }
        public string NfCodigoVerificacao { get; set; }
        public DateTime DataHoraEmissao { get; set; }
        public string InformacoesAdicionaisFisco { get; set; }
        public string UrlConsultaQrCode { get; set; }
        /// <summary>
        /// The nested models start as empty instances, so a printout can read their fields without
        /// null checks even when the XML lacked the group.
        /// </summary>
        public EmpresaViewModel Emitente { get; set; } = new EmpresaViewModel();
        public EmpresaViewModel Destinatario { get; set; } = new EmpresaViewModel();
        public CalculoImpostoViewModel CalculoImposto { get; set; } = new CalculoImpostoViewModel();
        public CalculoIssqnViewModel CalculoIssqn { get; set; } = new CalculoIssqnViewModel();
        /// <summary>
        /// Starts as an empty list, to which items are appended.
        /// </summary>
        public System.Collections.Generic.List<ProdutoViewModel> Produtos { get; set; } = new System.Collections.Generic.List<ProdutoViewModel>();
    }
}
