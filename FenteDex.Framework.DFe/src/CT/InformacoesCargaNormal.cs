/*
 * Models the normal CT-e cargo section for XmlSerializer. InformacoesCargaNormal groups the cargo
 * data, the transported documents, earlier transport documents, the modal block, new vehicles,
 * billing, and the substitute, globalized and linked-service blocks, and each class nests its own
 * children down to single values kept as strings. List properties carry a plain XmlElement, so
 * each item is a repeated sibling element with no wrapping element, and a null property is left
 * out when writing. Two classes derive a readable document-type label from a numeric code prefix,
 * and the modal block picks its concrete class from the element name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// The infModal content is set independently of the modal code held in IdentificacaoNormal;
    /// nothing in this class ties the two together or requires any block to be present.
    /// </summary>
    public class InformacoesCargaNormal
    {
        /// <summary>
        /// Informações da Carga do CTe.
        /// </summary>
        [XmlElement("infCarga")]
        public InformacoesCargaNormal_Carga InfCargas { get; set; }

        /// <summary>
        /// Informações dos Documentos.
        /// </summary>
        [XmlElement("infDoc")]
        public InformacoesCargaNormal_InfDocumentos InfDocumentos { get; set; }

        /// <summary>
        /// Informações dos Documentos Anteriores.
        /// </summary>
        [XmlElement("docAnt")]
        public InformacoesCargaNormal_InfDocumentosAnteriores InfDocumentosAnterior { get; set; }

        /// <summary>
        /// Informações Especificas do Modal.
        /// </summary>
        [XmlElement("infModal")]
        public InformacoesCargaNormal_Modal InformacoesModal { get; set; }

        /// <summary>
        /// Informações dos Veiculos Novos.
        /// </summary>
        [XmlElement("veicNovos")]
        public List<InformacoesCargaNormal_VeiculoNovo> InformacoesVeiculosNovos { get; set; }

        /// <summary>
        /// Informações de Cobrança.
        /// </summary>
        [XmlElement("cobr")]
        public InformacoesCargaNormal_Cobranca InformacoesCobranca { get; set; }

        /// <summary>
        /// Informações do Cte Substituto.
        /// </summary>
        [XmlElement("infCteSub")]
        public InformacoesCargaNormal_CTeSubstituto InformacoesCTeSubstituto { get; set; }

        /// <summary>
        /// Informações do Cte Globalizado.
        /// </summary>
        [XmlElement("infGlobalizado")]
        public InformacoesCargaNormal_Globalizado InformacoesGlobalizado { get; set; }

        /// <summary>
        /// Informações do Serviço Vinculado.
        /// </summary>
        [XmlElement("infServVinc")]
        public InformacoesCargaNormal_ServicoVinculado InformacoesServicoVinculado { get; set; }
    }

    /// <summary>
    /// One infQ entry: unit code, measure type and quantity are kept as text, so a quantity such as
    /// "12.5" is not parsed or range-checked here.
    /// </summary>
    public class InformacoesCargaNormal_Carga_Quantidade
    {
        [XmlElement("cUnid")]
        public string CodigoUnidade { get; set; }

        [XmlElement("tpMed")]
        public string TipoMedida { get; set; }

        [XmlElement("qCarga")]
        public string QuantidadeCarga { get; set; }
    }

    /// <summary>
    /// ValorCarga and ValorCargaAverbada are independent strings; no total is computed from
    /// Quantidades.
    /// </summary>
    public class InformacoesCargaNormal_Carga
    {
        /// <summary>
        /// Valor Total da Carga.
        /// </summary>
        [XmlElement("vCarga")]
        public string ValorCarga { get; set; }

        /// <summary>
        ///  Produto Predominante. Ex: LANCHE, BEBIDA.
        /// </summary>
        [XmlElement("proPred")]
        public string Produto { get; set; }

        /// <summary>
        /// Outras Caracteristicas da Carga.
        /// </summary>
        [XmlElement("xOutCat")]
        public string OutrasCaracteristicas { get; set; }

        /// <summary>
        /// Informação de Quantidades.
        /// </summary>
        [XmlElement("infQ")]
        public List<InformacoesCargaNormal_Carga_Quantidade> Quantidades { get; set; }

        /// <summary>
        /// Valor da Carga Averbada.
        /// </summary>
        [XmlElement("vCargaAverb")]
        public string ValorCargaAverbada { get; set; }
    }

    /// <summary>
    /// Informações das Notas Fiscais de Produtos.
    /// </summary>
    public class InformacesFiscaisNF
    {
        [XmlElement("nRoma")]
        public string NumeroRomaneio { get; set; }

        [XmlElement("nPed")]
        public string NumeroPedido { get; set; }

        [XmlElement("mod")]
        public string Modelo { get; set; }

        [XmlElement("serie")]
        public string Serie { get; set; }

        [XmlElement("nDoc")]
        public string Numero { get; set; }

        [XmlElement("dEmi")]
        public string DataEmissao { get; set; }

        /// <summary>
        /// The ICMS and ICMS-ST values of the paper invoice are copied as given; nothing here sums
        /// them or checks them against ValorTotal.
        /// </summary>
        [XmlElement("vBC")]
        public string ValorBaseCalculoIcms { get; set; }

        [XmlElement("vICMS")]
        public string ValorTotalIcms { get; set; }

        [XmlElement("vBCST")]
        public string ValorBaseCalculoIcmsST { get; set; }

        [XmlElement("vST")]
        public string ValorIcmsST { get; set; }

        [XmlElement("vProd")]
        public string ValorTotalProdutos { get; set; }

        [XmlElement("vNF")]
        public string ValorTotal { get; set; }

        [XmlElement("nCFOP")]
        public string CFOP { get; set; }

        [XmlElement("nPeso")]
        public string PesoTotalEmKG { get; set; }

        [XmlElement("PIN")]
        public string PIN { get; set; }

        /// <summary>
        /// Expected delivery date as text; the same dPrev field appears in each of the three
        /// document classes.
        /// </summary>
        [XmlElement("dPrev")]
        public string DataPrevista { get; set; }

        /// <summary>
        /// Each list item becomes its own infUnidCarga or infUnidTransp element; the same pair of
        /// lists recurs in the NF-e and other-document classes.
        /// </summary>
        [XmlElement("infUnidCarga")]
        public List<BaseUnidadeCarga> InformacesFiscaisNF_UnidCarga { get; set; }

        [XmlElement("infUnidTransp")]
        public List<BaseUnidadeTransporte> InformacesFiscaisNF_UnidTransp { get; set; }
    }

    /// <summary>
    /// Informações das Notas Fiscais Eletrônicas.
    /// </summary>
    public class InformacesFiscaisNFe
    {
        /// <summary>
        /// Access key of the NF-e kept as text; its length and digits are not checked here.
        /// </summary>
        [XmlElement("chave")]
        public string ChaveAcesso { get; set; }

        [XmlElement("PIN")]
        public string PIN { get; set; }

        [XmlElement("dPrev")]
        public string DataPrevista { get; set; }

        [XmlElement("infUnidCarga")]
        public List<BaseUnidadeCarga> InformacesFiscaisNF_UnidCarga { get; set; }

        [XmlElement("infUnidTransp")]
        public List<BaseUnidadeTransporte> InformacesFiscaisNF_UnidTransp { get; set; }
    }

    /// <summary>
    /// Informações dos Demais Documentos.
    /// </summary>
    public class InformacesDemaisDocumentos
    {
        /// <summary>
        /// Raw tpDoc code; DescricaoTipoDocumento reads only its first two characters.
        /// </summary>
        [XmlElement("tpDoc")]
        public string TipoDocumento { get; set; }

        /// <summary>
        /// Turns the start of TipoDocumento into a label: the first two characters are taken, any
        /// hyphen is removed, spaces are trimmed and the rest is parsed. "00" gives 0 and
        /// "Declaração", "59" gives "CF-e SAT", "5-" becomes "5" and gives "Outros", and "99" also
        /// gives "Outros".
        /// </summary>
        public string DescricaoTipoDocumento
        {
            get
            {
                // Substring(0, 2) throws for null and for a value shorter than two characters,
                // such as "0"; a pair such as "A1" makes int.Parse throw a FormatException.
                switch (int.Parse(this.TipoDocumento.Substring(0, 2).Replace("-", "").Trim()))
                {
                    case 0:
                        return "Declaração";
                    case 10:
                        return "Dutoviário";
                    case 59:
                        return "CF-e SAT";
                    case 65:
                        return "NFC-e";
                    default:
                        return "Outros";
                }
            }
        }

        /// <summary>
        /// Kept separately from the tpDoc code; the label property does not read it.
        /// </summary>
        [XmlElement("descOutros")]
        public string DescricaoDocumento { get; set; }

        [XmlElement("nDoc")]
        public string Numero { get; set; }

        [XmlElement("dEmi")]
        public string DataEmissao { get; set; }

        [XmlElement("vDocFisc")]
        public string ValorDocumento { get; set; }

        [XmlElement("dPrev")]
        public string DataPrevista { get; set; }

        [XmlElement("infUnidCarga")]
        public List<BaseUnidadeCarga> InformacesFiscaisNF_UnidCarga { get; set; }

        [XmlElement("infUnidTransp")]
        public List<BaseUnidadeTransporte> InformacesFiscaisNF_UnidTransp { get; set; }
    }

    /// <summary>
    /// Holds three lists, one per kind of document; nothing in this class makes them exclusive, so
    /// all three can be filled and written at once.
    /// </summary>
    public class InformacoesCargaNormal_InfDocumentos
    {
        /// <summary>
        /// Informações das NFs de produtos.
        /// </summary>
        [XmlElement("infNF")]
        public List<InformacesFiscaisNF> InformacoesNFs { get; set; }

        /// <summary>
        /// Informações das NFe eletrônicas.
        /// </summary>
        [XmlElement("infNFe")]
        public List<InformacesFiscaisNFe> InformacoesNFes { get; set; }

        /// <summary>
        /// Informações de outros Documentos.
        /// </summary>
        [XmlElement("infOutros")]
        public List<InformacesDemaisDocumentos> InformacoesDemaisDocumentos { get; set; }
    }

    /// <summary>
    /// Emissor do Documento de Transporte Anterior.
    /// </summary>
    public class InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior
    {
        /// <summary>
        /// CNPJ and CPF are independent properties; whichever is non-null is written, and the class
        /// does not choose between them.
        /// </summary>
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("CPF")]
        public string CPF { get; set; }

        [XmlElement("IE")]
        public string IE { get; set; }

        [XmlElement("UF")]
        public string UF { get; set; }

        [XmlElement("xNome")]
        public string Nome { get; set; }

        /// <summary>
        /// Each idDocAnt entry groups the paper and electronic references for this earlier issuer.
        /// </summary>
        [XmlElement("idDocAnt")]
        public List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior> InfoDocumentos { get; set; }
    }

    /// <summary>
    /// Documentos de Transportes Anteriores.
    /// </summary>
    public class InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior
    {
        /// <summary>
        /// Paper and electronic references are two separate lists, each written as repeated
        /// idDocAntPap or idDocAntEle elements.
        /// </summary>
        [XmlElement("idDocAntPap")]
        public List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorPapel> IdDocsAnteriorPapel { get; set; }

        [XmlElement("idDocAntEle")]
        public List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorEletronico> IdDocsAnteriorEletronico { get; set; }
    }

    /// <summary>
    /// Valores para Documento do tipo Papel.
    /// </summary>
    public class InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorPapel
    {
        [XmlElement("tpDoc")]
        public string Tipo { get; set; }

        /// <summary>
        /// Parses the same way as InformacesDemaisDocumentos.DescricaoTipoDocumento: "07" and "7-"
        /// both give 7 and "ATRE", "13" gives "BL(Bill of Lading)", and any other number, such as
        /// "14" or "00", gives "Outros". Null, a one-character value or a non-numeric pair throws.
        /// </summary>
        public string DescricaoTipoDocumento
        {
            get
            {
                switch (int.Parse(this.Tipo.Substring(0, 2).Replace("-", "").Trim()))
                {
                    case 7:
                        return "ATRE";
                    case 8:
                        return "DTA(Despacho de Transito Aduaneiro)";
                    case 9:
                        return "Conhecimento Aéreo Internacional";
                    case 10:
                        return "Conhecimento - Carta de Porte Internacional";
                    case 11:
                        return "Conhecimento Avulso";
                    case 12:
                        return "TIF(Transporte Internacional Ferroviário)";
                    case 13:
                        return "BL(Bill of Lading)";
                    default:
                        return "Outros";
                }
            }
        }

        /// <summary>
        /// Series, subseries, number and date of the paper document are plain strings copied from
        /// the XML.
        /// </summary>
        [XmlElement("serie")]
        public string Serie { get; set; }

        [XmlElement("subser")]
        public string SubSerie { get; set; }

        [XmlElement("nDoc")]
        public string Numero { get; set; }

        [XmlElement("dEmi")]
        public string DataEmissao { get; set; }
    }

    /// <summary>
    /// Valores para Documento do tipo Eletronico.
    /// </summary>
    public class InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorEletronico
    {
        /// <summary>
        /// CT-e access key of the earlier document, kept as text.
        /// </summary>
        [XmlElement("chCTe")]
        public string Chave { get; set; }
    }

    /// <summary>
    /// Documentos de transportes anteriores.
    /// </summary>
    public class InformacoesCargaNormal_InfDocumentosAnteriores
    {
        /// <summary>
        /// Each emiDocAnt element becomes one issuer entry, kept in document order.
        /// </summary>
        [XmlElement("emiDocAnt")]
        public List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior> EmissoresAnterior { get; set; }
    }

    /// <summary>
    /// Informações Especificas do Modal.
    /// </summary>
    public class InformacoesCargaNormal_Modal
    {
        /// <summary>
        /// Versão do Modal.
        /// </summary>
        [XmlAttribute("versaoModal")]
        public string Versao { get; set; }

        /// <summary>
        /// Modal de Transporte.
        /// </summary>
        [XmlElement("rodo", typeof(ModalRodoviarioNormal))]
        [XmlElement("aereo", typeof(ModalAereoNormal))]
        [XmlElement("aquav", typeof(ModalAquaviarioNormal))]
        [XmlElement("ferrov", typeof(ModalFerroviarioNormal))]
        [XmlElement("duto", typeof(ModalDutoviarioNormal))]
        [XmlElement("multimodal", typeof(ModalMultimodalNormal))]
        public BaseModalTransporte ModalTransporte { get; set; }
    }

    /// <summary>
    /// Informações dos Veiculos Novos.
    /// </summary>
    public class InformacoesCargaNormal_VeiculoNovo
    {
        /// <summary>
        /// One veicNovos entry per vehicle; unit value and freight value are separate strings, and
        /// no total is computed from them.
        /// </summary>
        [XmlElement("chassi")]
        public string Chassi { get; set; }

        [XmlElement("cCor")]
        public string CodigoCor { get; set; }

        [XmlElement("xCor")]
        public string NomeCor { get; set; }

        [XmlElement("cMod")]
        public string CodigoModelo { get; set; }

        [XmlElement("vUnit")]
        public string ValorUnitario { get; set; }

        [XmlElement("vFrete")]
        public string ValorUnitarioFrete { get; set; }
    }
}
