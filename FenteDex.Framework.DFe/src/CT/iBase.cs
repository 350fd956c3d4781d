/*
 * XML data model for the shared blocks of a CT-e: identification, the party classes with their
 * addresses, ICMS groups, tax totals, substitution references, cargo and transport units, seals,
 * service values and complements. XmlSerializer maps each property to the element or attribute
 * named in its attribute, and a nested class becomes a nested element. A party's
 * BaseEnderecoComum, for example, is written under that party's own tag (enderDest, enderReceb,
 * enderExped, enderReme or enderToma). Values stay strings and pass through unchanged. The only
 * logic sits in read-only label properties, which parse the leading digits of a code into fixed
 * text and are never written to XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Both lists serialize as repeated ObsCont and ObsFisco sibling elements with no wrapper
    /// element, so a null or empty list writes none.
    /// </summary>
    public class BaseComplemento
    {
        [XmlElement("xCaracAd")]
        public string CaracteristicaTransporte { get; set; }

        [XmlElement("xCaracSer")]
        public string CaracteristicaServico { get; set; }

        [XmlElement("xEmi")]
        public string FuncionarioEmissor { get; set; }

        [XmlElement("xObs")]
        public string Observacoes { get; set; }

        [XmlElement("ObsCont")]
        public List<BaseObservacao> ObservacoesContribuinte { get; set; }

        [XmlElement("ObsFisco")]
        public List<BaseObservacao> ObservacoesFisco { get; set; }
    }

    /// <summary>
    /// Campo becomes the xCampo attribute on each ObsCont or ObsFisco element, while Texto becomes
    /// its child xTexto element.
    /// </summary>
    public class BaseObservacao
    {
        [XmlAttribute("xCampo")]
        public string Campo { get; set; }

        [XmlElement("xTexto")]
        public string Texto { get; set; }
    }

    public class BaseCteComplementar
    {
        [XmlElement("chCTe")]
        public string ChaveAcesso { get; set; }
    }

    /// <summary>
    /// CNPJ and CPF are independent properties. The serializer writes whichever are non-null, so
    /// setting only one yields only that element, and the same holds in BaseRecebedor,
    /// BaseExpedidor, BaseRemetente and BaseTomador.
    /// </summary>
    public class BaseDestinatario
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set;  }

        [XmlElement("CPF")]
        public string CPF { get; set; }

        [XmlElement("IE")]
        public string IE { get; set; }

        [XmlElement("xNome")]
        public string Nome { get; set; }

        [XmlElement("fone")]
        public string Fone { get; set; }

        [XmlElement("ISUF")]
        public string ISUF { get; set; }

        /// <summary>
        /// The address is the shared BaseEnderecoComum layout. Here it is written under enderDest,
        /// and the other party classes reuse it under their own tag names.
        /// </summary>
        [XmlElement("enderDest")]
        public BaseEnderecoComum Endereco { get; set; }

        [XmlElement("email")]
        public string Email { get; set; }
    }

    public class BaseRecebedor
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("CPF")]
        public string CPF { get; set; }

        [XmlElement("IE")]
        public string IE { get; set; }

        [XmlElement("xNome")]
        public string Nome { get; set; }

        [XmlElement("fone")]
        public string Fone { get; set; }

        [XmlElement("enderReceb")]
        public BaseEnderecoComum Endereco { get; set; }

        [XmlElement("email")]
        public string Email { get; set; }
    }

    public class BaseExpedidor
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("CPF")]
        public string CPF { get; set; }

        [XmlElement("IE")]
        public string IE { get; set; }

        [XmlElement("xNome")]
        public string Nome { get; set; }

        [XmlElement("fone")]
        public string Fone { get; set; }

        [XmlElement("enderExped")]
        public BaseEnderecoComum Endereco { get; set; }

        [XmlElement("email")]
        public string Email { get; set; }
    }

    public class BaseRemetente
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("CPF")]
        public string CPF { get; set; }

        [XmlElement("IE")]
        public string IE { get; set; }

        [XmlElement("xNome")]
        public string Nome { get; set; }

        [XmlElement("xFant")]
        public string Fantasia { get; set; }

        [XmlElement("fone")]
        public string Fone { get; set; }

        [XmlElement("enderReme")]
        public BaseEnderecoComum Endereco { get; set; }

        [XmlElement("email")]
        public string Email { get; set; }
    }

    public class BaseTomador
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("CPF")]
        public string CPF { get; set; }

        [XmlElement("IE")]
        public string IE { get; set; }

        [XmlElement("xNome")]
        public string Nome { get; set; }

        [XmlElement("xFant")]
        public string Fantasia { get; set; }

        [XmlElement("fone")]
        public string Fone { get; set; }

        [XmlElement("enderToma")]
        public BaseEnderecoComum Endereco { get; set; }

        [XmlElement("email")]
        public string Email { get; set; }
    }

    /// <summary>
    /// Unlike the other party classes, this one has no CPF and uses BaseEnderecoEmitente, whose
    /// layout includes a phone element but no country elements.
    /// </summary>
    public class BaseEmitente
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("IE")]
        public string IE { get; set; }

        [XmlElement("IEST")]
        public string IEST { get; set; }

        [XmlElement("xNome")]
        public string Nome { get; set; }

        [XmlElement("xFant")]
        public string Fantasia { get; set; }

        [XmlElement("enderEmit")]
        public BaseEnderecoEmitente Endereco { get; set; }

        [XmlElement("CRT")]
        public string CRT { get; set; }
    }

    public class BaseEnderecoEmitente
    {
        [XmlElement("xLgr")]
        public string Logradouro { get; set; }

        [XmlElement("nro")]
        public string Numero { get; set; }

        [XmlElement("xCpl")]
        public string Complemento { get; set; }

        [XmlElement("xBairro")]
        public string Bairro { get; set; }

        [XmlElement("cMun")]
        public string CodigoMunicipio { get; set; }

        [XmlElement("xMun")]
        public string NomeMunicipio { get; set; }

        [XmlElement("CEP")]
        public string CEP { get; set; }

        [XmlElement("UF")]
        public string UF { get; set; }

        [XmlElement("fone")]
        public string Telefone { get; set; }
    }

    /// <summary>
    /// Same street fields as BaseEnderecoEmitente, but this layout adds cPais and xPais and drops
    /// fone.
    /// </summary>
    public class BaseEnderecoComum
    {
        [XmlElement("xLgr")]
        public string Logradouro { get; set; }

        [XmlElement("nro")]
        public string Numero { get; set; }

        [XmlElement("xCpl")]
        public string Complemento { get; set; }

        [XmlElement("xBairro")]
        public string Bairro { get; set; }

        [XmlElement("cMun")]
        public string CodigoMunicipio { get; set; }

        [XmlElement("xMun")]
        public string NomeMunicipio { get; set; }

        [XmlElement("CEP")]
        public string CEP { get; set; }

        [XmlElement("UF")]
        public string UF { get; set; }

        [XmlElement("cPais")]
        public string CodigoPais { get; set; }

        [XmlElement("xPais")]
        public string NomePais { get; set; }
    }

    /// <summary>
    /// Each property maps to its own child element. After deserialization, the group present in the
    /// XML is the one that is non-null, and on output only the non-null groups are written.
    /// </summary>
    public class BaseIcms
    {
        [XmlElement("ICMS00")]
        public Icms00 Icms_00 { get; set; }

        [XmlElement("ICMS45")]
        public Icms45 Icms_45 { get; set; }

        [XmlElement("ICMS90")]
        public Icms90 Icms_90 { get; set; }

        [XmlElement("ICMSOutraUF")]
        public ICMSOutraUF Icms_OutraUF { get; set; }

        [XmlElement("ICMSSN")]
        public SimplesNacional Icms_SimplesNacional { get; set; }
    }

    public class Icms00
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        /// <summary>
        /// A get-only property with a fixed text. XmlSerializer skips read-only properties, so Nome
        /// is never written to or read from XML, and the same holds for every Nome below.
        /// </summary>
        public string Nome
        {
            get
            {
                return "Tributada integralmente";
            }
        }

        [XmlElement("vBC")]
        public string ValorBaseCalculo { get; set; }

        [XmlElement("pICMS")]
        public string Aliquota { get; set; }

        [XmlElement("vICMS")]
        public string Valor { get; set; }
    }

    public class Icms45
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        /// <summary>
        /// The label comes from CST parsed as an integer, using only its first two characters when
        /// CST has more than one.
        /// </summary>
        public string Nome { get
            {
                // For example, "41" gives "ICMS não tributada", "51" gives "ICMS diferido", and
                // any other number such as "40" or "4" falls to "ICMS isenção". A null or empty
                // CST, or leading characters that aren't an integer, throw instead of returning a
                // label.
                switch(int.Parse(CST.Length > 1 ? CST.Substring(0, 2) : CST))
                {
                    case 41:
                        {
                            return "ICMS não tributada";
                        }
                    case 51:
                        {
                            return "ICMS diferido";
                        }
                    default:
                        {
                            return "ICMS isenção";
                        }
                }
            }
        }
    }

    public class Icms90
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("pRedBC")]
        public string PercentualReducao { get; set; }

        [XmlElement("vBC")]
        public string ValorBaseCalculo { get; set; }

        [XmlElement("pICMS")]
        public string Aliquota { get; set; }

        [XmlElement("vICMS")]
        public string Valor { get; set; }

        [XmlElement("vCred")]
        public string ValorCredito { get; set; }

        public string Nome
        {
            get
            {
                return "Outros";
            }
        }
    }

    public class ICMSOutraUF
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("pRedBCOutraUF")]
        public string PercentualReducaoBC { get; set; }

        [XmlElement("vBCOutraUF")]
        public string ValorBaseICMS { get; set; }

        [XmlElement("pICMSOutraUF")]
        public string AliquotaICMS { get; set; }

        [XmlElement("vICMSOutraUF")]
        public string ValorICMS { get; set; }

        public string Nome
        {
            get
            {
                return "ICMS outros";
            }
        }
    }

    public class SimplesNacional
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        public string Nome
        {
            get
            {
                return "ICMS Simples Nacional";
            }
        }

        [XmlElement("indSN")]
        public string IndSN { get; set; }
    }

    public class BaseIdentificacao
    {
        [XmlElement("cUF")]
        public string CodigoUF { get; set; }

        [XmlElement("cCT")]
        public string CodigoCT { get; set; }

        [XmlElement("CFOP")]
        public string CFOP { get; set; }

        [XmlElement("natOp")]
        public string NaturezaOperacao { get; set; }

        [XmlElement("mod")]
        public string Modelo { get; set; }

        [XmlElement("serie")]
        public string Serie { get; set; }

        [XmlElement("nCT")]
        public string Numero { get; set; }

        /// <summary>
        /// Dates such as dhEmi and dhCont are plain strings, so their format is whatever the caller
        /// set or the XML contained.
        /// </summary>
        [XmlElement("dhEmi")]
        public string DataEmissao { get; set; }

        [XmlElement("tpImp")]
        public string TipoImpressao { get; set; }

        [XmlElement("cDV")]
        public string DigitoVerificador { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("tpCTe")]
        public string TipoCTe { get; set; }

        /// <summary>
        /// Only the first character of TipoCTe is read. "1", "2" and "3" select the complement,
        /// annulment and substitute labels, and any other digit, for example "0", gives "CT-e
        /// Normal". A null or empty TipoCTe, or a non-digit first character, throws.
        /// </summary>
        public string NomeTipoCTe
        {
            get
            {
                switch (int.Parse(TipoCTe.Substring(0, 1)))
                {
                    case 1:
                        {
                            return "CT-e de Complemento de Valores";
                        }
                    case 2:
                        {
                            return "CT-e de Anulação de Valores";
                        }
                    case 3:
                        {
                            return "CT-e Substituto";
                        }
                    default:
                        {
                            return "CT-e Normal";
                        }
                }
            }
        }

        [XmlElement("procEmi")]
        public string ProcessoEmissao { get; set; }

        [XmlElement("verProc")]
        public string VersaoProcesso { get; set; }

        [XmlElement("cMunEnv")]
        public string CodigoMunicipioOrigem { get; set; }

        [XmlElement("xMunEnv")]
        public string NomeMunicipioOrigem { get; set; }

        [XmlElement("UFEnv")]
        public string UFOrigem { get; set; }

        [XmlElement("cMunIni")]
        public string CodigoMunicipioInicial { get; set; }

        [XmlElement("xMunIni")]
        public string NomeMunicipioInicial { get; set; }

        [XmlElement("UFIni")]
        public string UFInicial { get; set; }

        [XmlElement("cMunFim")]
        public string CodigoMunicipioFinal { get; set; }

        [XmlElement("xMunFim")]
        public string NomeMunicipioFinal { get; set; }

        [XmlElement("UFFim")]
        public string UFFinal { get; set; }

        [XmlElement("indIEToma")]
        public string IndicadorIE { get; set; }

        [XmlElement("dhCont")]
        public string DataHoraContingencia { get; set; }

        [XmlElement("xJust")]
        public string JustificativaContingencia { get; set; }
    }

    /// <summary>
    /// Tax fields that ImpostoOS inherits.
    /// </summary>
    public class BaseImposto
    {
        [XmlElement("vTotTrib")]
        public string ValorTotalTributos { get; set; }

        [XmlElement("infAdFisco")]
        public string InformacoesAdicionaisFisco { get; set; }

        /// <summary>
        /// A nested group written as an ICMSUFFim element only when this property is non-null.
        /// </summary>
        [XmlElement("ICMSUFFim")]
        public ICMSUFFim ICMSUFFim { get; set; }
    }

    /// <summary>
    /// All bases, rates and amounts are strings, and the class does no arithmetic, so agreement
    /// between vBCUFFim, the percentages and the resulting values rests on whoever fills it.
    /// </summary>
    public class ICMSUFFim
    {
        [XmlElement("vBCUFFim")]
        public string BaseCalculoIcmsFimServico { get; set; }

        [XmlElement("pFCPUFFim")]
        public string PercentualFcpIcmsFimServico { get; set; }

        [XmlElement("pICMSUFFim")]
        public string AliquotaIcmsFimServico { get; set; }

        [XmlElement("pICMSInter")]
        public string AliquotaIcmsInterestadual { get; set; }

        [XmlElement("pICMSInterPart")]
        public string PercentualIcmsPartilhaUFs { get; set; }

        [XmlElement("vFCPUFFim")]
        public string ValorFcpIcmsFimServico { get; set; }

        [XmlElement("vICMSUFFim")]
        public string ValorIcmsUfFimServico { get; set; }

        [XmlElement("vICMSUFIni")]
        public string ValorIcmsUfInicioServico { get; set; }
    }

    public class BaseInformacoesCteSubstituicao
    {
        /// <summary>
        /// The element name here is chCte, while BaseCteComplementar uses chCTe. XML names are
        /// case-sensitive, so each class reads only its own spelling.
        /// </summary>
        [XmlElement("chCte")]
        public string ChaveAcesso { get; set; }

        [XmlElement("refCteAnu")]
        public string ChaveAcessoAnulacao { get; set; }

        [XmlElement("tomaICMS")]
        public BaseTomadorICMS InformacoesContribuinte { get; set; }
    }

    /// <summary>
    /// With no XmlElement attributes, each element takes the property name itself (CNPJ, xContato,
    /// email, fone, idCSRT, hashCSRT), so renaming a property changes the XML.
    /// </summary>
    public class BaseInformacoesResponsavelTecnico
    {
        public string CNPJ { get; set; }
        public string xContato { get; set; }
        public string email { get; set; }
        public string fone { get; set; }
        public string idCSRT { get; set; }
        public string hashCSRT { get; set; }
    }

    public class BaseLacre
    {
        [XmlElement("nLacre")]
        public string Numero { get; set; }
    }

    /// <summary>
    /// Abstract and without members, so it adds no XML content of its own. Any modal data has to
    /// come from a derived type.
    /// </summary>
    public abstract class BaseModalTransporte
    {

    }

    /// <summary>
    /// Three ways of referencing a document: refNFe and refCte hold single strings, and refNF nests
    /// a full BaseTomadorICMS_InfDocumentoFiscalTomador. Whichever are null are omitted on output.
    /// </summary>
    public class BaseTomadorICMS
    {
        [XmlElement("refNFe")]
        public string ChaveAcessoNFeEmitidaTomador { get; set; }

        [XmlElement("refNF")]
        public BaseTomadorICMS_InfDocumentoFiscalTomador InformacoesNFouCTEmitidoTomador { get; set; }

        [XmlElement("refCte")]
        public string ChaveAcessoCTeEmitidaTomador { get; set; }

    }

    public class BaseTomadorICMS_InfDocumentoFiscalTomador
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("CPF")]
        public string CPF { get; set; }

        [XmlElement("mod")]
        public string Modelo { get; set; }

        [XmlElement("serie")]
        public string Serie { get; set; }

        [XmlElement("subserie")]
        public string SubSerie { get; set; }

        [XmlElement("nro")]
        public string Numero { get; set; }

        [XmlElement("valor")]
        public string Valor { get; set; }

        /// <summary>
        /// Uses dEmi, not the dhEmi name of BaseIdentificacao.
        /// </summary>
        [XmlElement("dEmi")]
        public string DataEmissao { get; set; }
    }

    public class BaseUnidadeCarga
    {
        [XmlElement("tpUnidCarga")]
        public string TipoUnidadeCarga { get; set; }

        /// <summary>
        /// Only the first character of tpUnidCarga is read. "1" gives "Container", "2" "ULD", "3"
        /// "Pallet", and any other digit, such as "4", gives "Outros". A null or empty value, or a
        /// non-digit first character, throws.
        /// </summary>
        public string DescricaoTipoUnidadeCarga
        {
            get
            {
                switch (int.Parse(TipoUnidadeCarga.Substring(0, 1)))
                {
                    case 1:
                        {
                            return "Container";
                        }
                    case 2:
                        {
                            return "ULD";
                        }
                    case 3:
                        {
                            return "Pallet";
                        }
                    default:
                        {
                            return "Outros";
                        }
                }
            }
        }

        [XmlElement("idUnidCarga")]
        public string IdentificacaoUnidadeCarga { get; set; }

        /// <summary>
        /// Each seal is its own lacUnidCarga element wrapping one nLacre, repeated without a
        /// wrapper element.
        /// </summary>
        [XmlElement("lacUnidCarga")]
        public List<BaseLacre> LacresUnidadeCarga { get; set; }

        [XmlElement("qtdRat")]
        public string QuantidadeRateada { get; set; }
    }

    public class BaseUnidadeTransporte
    {
        [XmlElement("tpUnidTransp")]
        public string TipoUnidadeTransporte { get; set; }

        [XmlElement("idUnidTransp")]
        public string IdentificacaoUnidadeTransporte { get; set; }

        [XmlElement("lacUnidTransp")]
        public List<BaseLacre> LacresUnidadeTransporte { get; set; }

        /// <summary>
        /// Cargo units nest inside a transport unit as repeated infUnidCarga elements, each
        /// carrying its own seals and qtdRat.
        /// </summary>
        [XmlElement("infUnidCarga")]
        public List <BaseUnidadeCarga> InformacaoUnidadeDeCarga { get; set; }

        [XmlElement("qtdRat")]
        public string QuantidadeRateada { get; set; }
    }

    public class BaseValoresPrestacao
    {
        [XmlElement("vTPrest")]
        public string ValorTotal { get; set; }

        [XmlElement("vRec")]
        public string ValorReceber { get; set; }

        /// <summary>
        /// One Comp element per component, each with xNome and vComp. Nothing here checks that the
        /// components add up to vTPrest or vRec.
        /// </summary>
        [XmlElement("Comp")]
        public List<BaseComponente> Componentes { get; set; }
    }

    public class BaseComponente
    {
        [XmlElement("xNome")]
        public string Nome { get; set; }

        [XmlElement("vComp")]
        public string Valor { get; set; }
    }
}
