using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.Sat
{
    /// <summary>
    /// CF-e cancellation request. chCanc must hold the sale key with the "CFe" prefix, and it must
    /// be signed the same way as the sale.
    /// </summary>
    public class CancSat_A
    {
        [XmlAttribute]
        public string versao { get; set; }

        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string chCanc { get; set; } //Tipo: C , Ocorrência:1:1, Tamanho:44 a 47, Descrição:Chave de acesso do CF-e a ser cancelado com o prefixo "CFe", precedida da UF do estabelecimento emitente do CF-e

        /// <summary>
        /// Plain strings in AAAAMMDD and HHMMSS form; there is no date type, so nothing is checked
        /// on load.
        /// </summary>
        [XmlElement("dEmi")]
        public string dEmi { get; set; } //Tipo: C , Ocorrência:1:1, Tamanho:8, Descrição:Data da emissão do documento fiscal eletrônico cancelado no formato AAAAMMDD.

        [XmlElement("hEmi")]
        public string hEmi { get; set; } //Tipo: C , Ocorrência:1:1, Tamanho:6, Descrição:Hora da emissão do documento fiscal eletrônico cancelado no formato HHMMSS.

        //Obs
        //O método de assinatura digital realizado sobre o CF-e de cancelamento deverá ser idêntico ao aplicado para a assinatura dos CF-e de venda ou de contingência.

        [XmlElement("ide")]
        public CancSat_B Identificacao { get; set; }

        [XmlElement("emit")]
        public CancSat_C Emitente { get; set; }

        [XmlElement("dest")]
        public CancSat_E Destinatario { get; set; }

        [XmlElement("total")]
        public CancSat_W Total { get; set; }

        [XmlElement("infAdic")]
        public CancSat_Z InfAdicional { get; set; }


    }

    public class CancSat_B
    {
        [XmlElement("cUF")]
        public string UF { get; set; }//Tipo: N , Ocorrência:1:1, Tamanho:2, Descrição:Código da Unidade Federativa do cancelamento (mesma UF constante na chave de acesso do CF-e a ser cancelado).

        [XmlElement("cNF")]
        public string CodigoNf { get; set; } //Tipo: N , Ocorrência:1:1, Tamanho:6, Descrição:Código númerico (randomico) original do extrato do CF-e original a ser cancelado.

        /// <summary>
        /// Always "59" for this document type.
        /// </summary>
        [XmlElement("mod")]
        public string Modelo { get; set; } //Tipo: N , Ocorrência:1:1, Tamanho:2, Descrição:   Valor fixo “59”.

        [XmlElement("nserieSAT")]
        public string NumeroSerieSAT { get; set; }

        [XmlElement("nCFe")]
        public string NumeroCFe { get; set; }

        [XmlElement("dEmi")]
        public string DataEmissao { get; set; }

        [XmlElement("hEmi")]
        public string HoraEmissao { get; set; }

        [XmlElement("cDV")]
        public string codigoVerifChaveAcesso { get; set; } //, Ocorrência:1:1, Tamanho:1, Descrição:Dígito Verificador da chave de acesso do CF-e a ser cancelado.

        /// <summary>
        /// Optional; it is left out when null.
        /// </summary>
        [XmlElement("CNPJ")]
        public string CNPJ_SoftwareHouse { get; set; } //Tipo: N, Ocorrência:0:1, Tamanho: 14, Descrição: CNPJ do desenvolvedor da aplicação comercial.

        /// <summary>
        /// Fixed at 344 characters, which is the base64 of a 2048-bit RSA signature.
        /// </summary>
        [XmlElement("signAC")]
        public string Sign_SoftwareHouse { get; set; } //Tipo: C , Ocorrência:1:1, Tamanho:344, Descrição: Assinatura RSA do AC com tamanho fixo de 344 (trezentos e quarenta e quatro) octetos. 

        [XmlElement("assinaturaQRCODE")]
        public string AssinaturaQrcode { get; set; }

        [XmlElement("numeroCaixa")]
        public string NumeroCaixa { get; set; }

    }

    public class CancSat_C
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }//	Tipo: C , Ocorrência:1:1, Tamanho:2, Descrição:CNPJ do emitente do CF-e a cancelar (mesmo CNPJ constante na chave de acesso do CF-e a ser cancelado).

        [XmlElement("xNome")]
        public string XNome { get; set; }//Tipo: C , Ocorrência:1:1, Tamanho:2-60, Descrição:Razão social ou nome do emitente do CF-e.

        [XmlElement("xFant")]
        public string XFant { get; set; } //V	CE2  Tipo: C , Ocorrência:0:1, Tamanho:1-60, Descrição:Nome fantasia do contribuinte.

        [XmlElement("enderEmit")]
        public CancSat_C05 EnderEmit { get; set; }

        [XmlElement("IE")]
        public string IE { get; set; }//Tipo: C , Ocorrência:1:1, Tamanho:2-14, Descrição:Inscrição Estadual do Emitente.

        [XmlElement("IM")]
        public string IM { get; set; } //Tipo: C , Ocorrência:0:1, Tamanho:1-15, Descrição:Inscrição Municipal do prestador do serviço. O campo deve ser informado quando o item da lista de serviço da LC escolhido para aquele item da NFC-e exigir a identificação da inscrição municipal do tomador na Prefeitura da localidade.
    }

    public class CancSat_C05
    {
        [XmlElement("xLgr")]
        public string Logradouro { get; set; }

        [XmlElement("nro")]
        public string Numero { get; set; }

        [XmlElement("xCpl")]
        public string Complemento { get; set; }

        [XmlElement("xBairro")]
        public string Bairro { get; set; }

        [XmlElement("xMun")]
        public string Municipio { get; set; }

        [XmlElement("CEP")]
        public string CEP { get; set; }
    }

    public class CancSat_E
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("CPF")]
        public string CPF { get; set; }
    }

    public class CancSat_W
    {
        [XmlElement("vCFe")]
        public string vCFe { get; set; }
    }

    public class CancSat_Z
    {
        [XmlElement("obsFisco")]
        public List<CancSat_Z03> obsFisco { get; set; }
    }
}
