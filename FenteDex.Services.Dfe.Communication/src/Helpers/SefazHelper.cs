/*
 * Sends tax-document requests for NF-e/NFC-e, CT-e and MDF-e services to SEFAZ web services as
 * SOAP 1.2 posts signed with a client certificate, then turns each reply into a typed object or an
 * exception. Each public Ws* method picks a branch from typeof(T), wraps the caller's XML in the
 * service's dadosMsg element, and hands it to PostRequest. PostRequest adds the envelope and
 * optional header, posts through SOAPHelper, finds the reply element named after T and
 * deserializes it. The Ws* method then maps the status code (cStat) to a return or to one of the
 * domain exceptions. The static RejeicoesOffLine list is the only shared state; WsAutorizacao
 * reads it to decide when to raise ContingenciaOffLineException. GetWsdlData separately downloads
 * a WSDL to read its SOAP action, target namespace and header flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Xml.Linq;
using FenteDex.Framework.DFe;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.DataContract;
using FenteDex.Framework.Infra.Helpers;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.DFe.CT;
using FenteDex.Framework.DFe.MDF;

namespace FenteDex.Services.Dfe.Communication.Helpers;

/// <summary>
/// Every Ws* method throws InvalidCastException for any T it has no branch for, and throws
/// DfeEmptyReturnMessage when PostRequest yields null. No method here assigns RejeicoesOffLine.
/// </summary>
public static class SefazHelper
{
    /// <summary>
    /// Status codes that WsAutorizacao turns into ContingenciaOffLineException instead of an
    /// ordinary rejection. It has to be assigned before an authorization reply reaches one of its
    /// Contains checks. A null list makes that check throw NullReferenceException, which none of
    /// WsAutorizacao's catch blocks handle.
    /// </summary>
    public static List<int> RejeicoesOffLine { get; set; }

    /// <summary>
    /// Função generica para postar o cabeçalho e mensagens para os endpoints da NFe
    /// </summary>
    /// <typeparam name="T">Tipo do objeto para conversão</typeparam>
    /// <param name="requestbody">Mensagem XML principal da chamada</param>
    /// <param name="certificate">Certificado para envio e analse dos serviços</param>
    /// <param name="servicedata">Dados dos serviços</param>
    /// <param name="IsConvertPostData">Atribuição para considerar o envio da mensagem como o Padrão WebServices ou não<br /><br />
    /// O padrão das mensagens Xml é enviar sem caracteres, ou seja assim:
    /// <code>
    /// &lt;s:Body&gt;
    ///   &lt;dadosMsg
    ///     xmlns="http://schemas.microsoft.com/2003/10/Serialization/"
    ///   &gt;
    ///     &lt;consultaCadastro xmlns="http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro2"&gt;
    ///       &lt;consCad&gt;
    ///         &lt;infCons&gt;
    ///           &lt;xServ&gt;CONS-CAD&lt;/xServ&gt;
    ///           &lt;UF&gt;MT&lt;/UF&gt;
    ///         &lt;/infCons&gt;
    ///       &lt;/consCad&gt;
    ///     &lt;/consultaCadastro&gt;
    ///   &lt;/dadosMsg&gt;
    /// &lt;/s:Body&gt;
    /// </code>
    /// </param>
    private static T PostRequest<T>(string requestbody, X509Certificate2 certificate, ServicoSefaz servicedata, Documento documento, bool IsConvertPostData = false)
    {
        //  Cria estrutura do XML da requisição
        var deSoap = (XNamespace)"http://www.w3.org/2003/05/soap-envelope";
        // The soap12 prefix is bound to the same URI as deSoap, so the Header and Body elements
        // added below are written with the soap12 prefix.
        var root = new XElement(deSoap + "Envelope",
            new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"),
            new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"),
            new XAttribute(XNamespace.Xmlns + "soap12", "http://www.w3.org/2003/05/soap-envelope"));

        // The header is added only when the service descriptor asks for it. CTe gets cteCabecMsg,
        // MDFe gets mdfeCabecMsg, and any other Documento value, NFCe included, falls to
        // nfeCabecMsg. Each holds cUF and versaoDados taken from servicedata.
        if (servicedata.HasHeader)
        {
            // nsp and the "{TargetNS}" expanded-name string refer to the same namespace, so the
            // header element and its children all sit in the service's target namespace.
            var nsp = (XNamespace)servicedata.TargetNS;
            if (documento == Documento.CTe)
            {
                root.Add(new XElement(deSoap + "Header",
                    new XElement("{" + servicedata.TargetNS + "}cteCabecMsg",
                        new XElement(nsp + "cUF", servicedata.UF),
                        new XElement(nsp + "versaoDados", servicedata.Versao))));
            }
            else if (documento == Documento.MDFe)
            {
                root.Add(new XElement(deSoap + "Header",
                    new XElement("{" + servicedata.TargetNS + "}mdfeCabecMsg",
                        new XElement(nsp + "cUF", servicedata.UF),
                        new XElement(nsp + "versaoDados", servicedata.Versao))));
            }
            else
            {
                root.Add(new XElement(deSoap + "Header",
                    new XElement("{" + servicedata.TargetNS + "}nfeCabecMsg",
                        new XElement(nsp + "cUF", servicedata.UF),
                        new XElement(nsp + "versaoDados", servicedata.Versao))));

            }
        
        }

        // requestbody must be one well-formed XML element. This parse runs outside the try below,
        // so an XmlException here reaches the caller as is and is not wrapped in
        // WrongTypeResponseSefaz.
        root.Add(new XElement(deSoap + "Body", XElement.Parse(requestbody)));

        // The envelope is sent without formatting whitespace. The URL, SOAP action and namespace
        // all come from servicedata, and IsConvertPostData is passed to SOAPHelper unchanged.
        string soapResult = string.Empty;

        //  Envia o soap da requisição ao endpoint do webservice da sefaz e obtém a string de retorno da resposta do webservice
        soapResult = SOAPHelper.PostSoapRequest(root.ToString(SaveOptions.DisableFormatting), certificate, servicedata.url, servicedata.SoapAction, servicedata.TargetNS, IsConvertPostData);

        //  Analisa situação de retorno da string da resposta do webservice
        if (!string.IsNullOrEmpty(soapResult))
        {
            // The try covers parsing the reply, finding the result element and deserializing it.
            // Only InvalidOperationException and XmlException are caught below; anything else
            // passes to the caller unchanged.
            try
            {
                string retorno = soapResult;

                //  Converte a string de resposta em objeto XElement
                XElement xml = XElement.Parse(retorno);

                // The element to look for is derived from T and from the document kind by these
                // extension methods. The first descendant anywhere in the reply with that name is
                // used, so the SOAP envelope around it does not matter.
                var nameclass = typeof(T).ToNameRootClass();

                //  Obtém o objeto XElement base para do retorno da resposta do webservice
                var xml_retorno = xml.Descendants(nameclass.GetXName(documento)).FirstOrDefault();

                // A reply without the expected element throws InvalidOperationException. The catch
                // filter below catches it, so the caller receives WrongTypeResponseSefaz (or
                // contingency) holding the raw response instead of a null.
                if (xml_retorno == null)
                {
                    throw new InvalidOperationException("Não foi retornado uma resposta da SEFAZ...");
                }

                //  Faz a deserialização do XElement para o objeto de retorno e passa as propridades correspondentes ao objeto
                T retornoobj = (T)XmlHandler.UnSerializer(xml_retorno.ToString(), typeof(T));

                // Any result type with an XmlRetorno property gets the matched element's XML text.
                // The Ws* methods later pass that text to UsoDenegadoException.
                if (retornoobj.GetType().GetProperties().Any(p => p.Name == "XmlRetorno"))
                {
                    retornoobj.GetType().GetProperty("XmlRetorno")?.SetValue(retornoobj, xml_retorno.ToString());
                }

                return retornoobj;
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is System.Xml.XmlException)
            {
                // For example, Modelo "65" with T = retEnviNFe and an unreadable reply gives
                // ContingenciaOffLineException. The same reply for a CT-e or for Modelo "55" gives
                // WrongTypeResponseSefaz.
                if (servicedata.Modelo == "65" && typeof(T) == typeof(retEnviNFe))
                {
                    throw new ContingenciaOffLineException();
                }

                // The exception carries the compact request envelope, the raw reply string and the
                // original parse or lookup exception.
                throw new WrongTypeResponseSefaz(root.ToString(SaveOptions.DisableFormatting), soapResult, ex);

            }
        }

        // Reached only when SOAPHelper returns null or an empty string. For the reference-type
        // results used here this is null, which every calling Ws* method turns into
        // DfeEmptyReturnMessage.
        return default;
    }

    /// <summary>
    /// Reads the service description and returns the first operation's soapAction, the root
    /// targetNamespace, whether any soap12 header element appears, and the local name of the first
    /// soap12 body element found. The certificate is needed because the WSDL is fetched over the
    /// same client-authenticated channel as the service.
    /// </summary>
    public static (string action, string targetnamespace, bool hasheader, string firstelementname) GetWsdlData(X509Certificate2 certificate, string url, bool isSoapService)
    {
        if (isSoapService)
        {
            var retorno = string.Empty;

            // The query is added only when "wsdl" appears nowhere in the URL. So "Service.asmx"
            // becomes "Service.asmx?wsdl", while a URL already ending in "?wsdl" or
            // "?WSDL=1"-style text containing "wsdl" is used unchanged; the match is
            // case-sensitive.
            var webrequest = (HttpWebRequest)WebRequest.Create(url.Contains("wsdl") ? url : url + "?wsdl");
            // The certificate is attached as a client certificate for the HTTPS handshake.
            webrequest.ClientCertificates.Add(certificate);

            using (Stream stream = ((HttpWebResponse)webrequest.GetResponse()).GetResponseStream())
            {
                using StreamReader reader = new StreamReader(stream);
                retorno = reader.ReadToEnd();
                XElement xml = XElement.Parse(retorno);
                // The WSDL root must declare the soap12 prefix. Without it, Attribute returns null
                // and reading Value throws NullReferenceException.
                var ns = (XNamespace)xml.Attribute(XNamespace.Xmlns + "soap12").Value;

                // Only the first soap12 operation is read. For a WSDL with several operations, the
                // action returned belongs to whichever appears first in document order.
                var actionservice = xml.Descendants(ns + "operation").FirstOrDefault();
                var firstelement = xml.Descendants(ns + "body") ?? xml.Descendants(ns + "Body");
                // The operation's soapAction, the root's targetNamespace and at least one soap12
                // body element must all exist; a missing one raises NullReferenceException. The
                // header flag is true as soon as any soap12 header element appears.
                return (actionservice.Attribute("soapAction").Value, xml.Attribute("targetNamespace").Value, xml.Descendants(ns + "header").Any(), firstelement.FirstOrDefault().Name.LocalName);
            }
        }

        // For a non-SOAP service no request is made, and the caller gets empty strings and false.
        return (string.Empty, string.Empty, false, string.Empty);
    }

    /// <summary>
    /// Only retAdmCscNFCe is handled. The request goes inside nfeDadosMsg and is posted as
    /// Documento.NFCe, which makes an optional header nfeCabecMsg. No status code is checked, so
    /// the caller must read the result itself.
    /// </summary>
    public static T WsCscNFCe<T>( string xmlrequest, ServicoSefaz servicedata, X509Certificate2 certificate, bool IsConvertPostData = false)
    {

        if (typeof(T) == typeof(retAdmCscNFCe))
        {
            // The caller's XML becomes the single child of nfeDadosMsg in the service's target
            // namespace.
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}nfeDadosMsg", XElement.Parse(xmlrequest));

            T RetornoNfeAutoriz = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.NFCe, IsConvertPostData);

            if (RetornoNfeAutoriz == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            return RetornoNfeAutoriz;

        }

        throw new InvalidCastException($"Função ({nameof(WsCscNFCe)}), não encontrado o tipo de objeto: {typeof(T)}");
    }

    /// <summary>
    /// Only retDistDFeInt is handled, always as Documento.NFe and with IsConvertPostData left
    /// false. The result is returned without any status check.
    /// </summary>
    public static T WsDistribuicaoDFe<T>(string xmlrequest, ServicoSefaz servicedata, X509Certificate2 certificate)
    {

        if (typeof(T) == typeof(retDistDFeInt))
        {
            var nsp = (XNamespace)servicedata.TargetNS;
            // Both wrappers, nfeDistDFeInteresse and nfeDadosMsg inside it, use the service's
            // target namespace, and the caller's XML sits inside nfeDadosMsg.
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}nfeDistDFeInteresse", new XElement(nsp + "nfeDadosMsg", XElement.Parse(xmlrequest)));

            T RetornoWsDistribDFe = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.NFe);

            if (RetornoWsDistribDFe == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            return RetornoWsDistribDFe;

        }

        throw new InvalidCastException($"Função ({nameof(WsDistribuicaoDFe)}), não encontrado o tipo de objeto: {typeof(T)}");
    }

    /// <summary>
    /// Sends documents for authorization in a batch wrapper and turns the status into a result or
    /// an exception. NF-e, CT-e and MDF-e each have a batch form (retEnviNFe, retEnviCTe,
    /// retEnviMDFe) and CT-e and MDF-e also have a compressed single-document form (retCTe,
    /// retMDFe). syncrequest selects how the returned cStat is read. Domain exceptions from the
    /// branches are caught and thrown again as new instances of the same types. A WebException
    /// becomes contingency or CommunicationException depending on the model.
    /// </summary>
    public static T WsAutorizacao<T>(string xmlrequest, ServicoSefaz servicedata, X509Certificate2 certificate, bool syncrequest, bool IsZip = false, bool IsConvertPostData = false)
    {
        try
        {
            if (typeof(T) == typeof(retEnviNFe))
            {
                //  Resultado/Retorno
                string Resultado = string.Empty;

                // This namespace is used for the idLote and indSinc children. The enviNFe root
                // itself uses the literal NF-e namespace.
                var ns = (XNamespace)FenteDex.Framework.DFe.NamespacesDFe.GetNamespace(Documento.NFe);

                // idLote is 14 date-time digits followed by "1", so 15 characters. The format uses
                // the 12-hour "hh", so the hour part is 01–12. The caller's XML is added last,
                // after indSinc, which is 1 for a synchronous request and 0 otherwise.
                XElement xmldata = new XElement("{http://www.portalfiscal.inf.br/nfe}enviNFe",new XAttribute("versao", servicedata.Versao),
                    new XElement(ns + "idLote", DateTime.Now.ToString("yyyyMMddhhmmss") + "1"),
                    new XElement(ns + "indSinc", syncrequest ? 1 : 0),
                    XElement.Parse(xmlrequest));

                // With IsZip set, the whole enviNFe is serialized with default formatting,
                // compressed to Base64 text and sent in nfeDadosMsgZip. Otherwise the enviNFe
                // element itself is sent inside nfeDadosMsg.
                if (IsZip)
                {
                    var base64 = ZipFile.CompressBase64(xmlrequest);

                    Resultado = new XElement("{" + servicedata.TargetNS + "}nfeDadosMsgZip", ZipFile.CompressBase64(xmldata.ToString())).ToString(SaveOptions.DisableFormatting);
                }
                else
                {
                    Resultado = new XElement("{" + servicedata.TargetNS + "}nfeDadosMsg", xmldata).ToString(SaveOptions.DisableFormatting);
                }

                // The response element is located and deserialized as retEnviNFe. A null here
                // means the reply was empty.
                T RetornoNfeAutoriz = PostRequest<T>(Resultado, certificate, servicedata, Documento.NFe, IsConvertPostData);

                if (RetornoNfeAutoriz == null)
                {
                    throw new DfeEmptyReturnMessage();
                }

                var enviNFeRetorno = RetornoNfeAutoriz as retEnviNFe;

                // A non-numeric CodigoStatus throws FormatException. None of the catch blocks
                // below handle it, so it reaches the caller unchanged.
                var cStat = int.Parse(enviNFeRetorno.CodigoStatus);
                var Motivo = enviNFeRetorno.Resposta;

                // In synchronous mode only a batch status of 104 leads to the protocol's own
                // status. Any other batch status can only end in contingency, denial or rejection.
                if (syncrequest)
                {
                    if (cStat.Equals(104))
                    {
                        cStat = int.Parse(enviNFeRetorno.Protocolo.infProt.CodigoStatus);
                        Motivo = enviNFeRetorno.Protocolo.infProt.Resposta;

                        // Example: batch cStat 104 with protocol cStat 100 returns the result.
                        // Batch 104 with protocol 302 (not in RejeicoesOffLine) throws
                        // UsoDenegadoException. Batch 104 with protocol 999 throws
                        // NfRejectionException(999, protocol motive).
                        if (new List<int>() { 100, 103, 150, 204, 239, 539 }.Contains(cStat))
                        {
                            return RetornoNfeAutoriz;
                        }
                        else if (RejeicoesOffLine.Contains(cStat))
                        {
                            // RejeicoesOffLine is checked before the denial codes, so a code
                            // present in both lists produces contingency.
                            throw new ContingenciaOffLineException(Motivo);
                        }
                        else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
                        {
                            // The denial exception carries the raw reply XML set by PostRequest,
                            // not the code and motive.
                            throw new UsoDenegadoException(enviNFeRetorno.XmlRetorno);
                        }
                        else
                        {
                            throw new NfRejectionException(cStat, Motivo);
                        }

                    }
                    else if (RejeicoesOffLine.Contains(cStat))
                    {
                        // Example: a synchronous call answered with batch cStat 103 is not
                        // accepted here. It becomes contingency, denial or rejection like any
                        // other non-104 status.
                        throw new ContingenciaOffLineException(Motivo);
                    }
                    else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
                    {
                        throw new UsoDenegadoException(enviNFeRetorno.XmlRetorno);
                    }
                    else
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
                else
                {
                    // In asynchronous mode the accepted list lacks 100 and there is no denial
                    // branch, so 205, 301, 302 and 303 become NfRejectionException unless they are
                    // in RejeicoesOffLine.
                    if (new List<int>() { 103, 150, 204, 239, 539 }.Contains(cStat))
                    {
                        return RetornoNfeAutoriz;
                    }
                    else if (RejeicoesOffLine.Contains(cStat))
                    {
                        throw new ContingenciaOffLineException(Motivo);
                    }
                    else
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
            }
            else if (typeof(T) == typeof(retEnviCTe))
            {
                //  Resultado/Retorno
                string Resultado = string.Empty;

                // CT-e namespace for idLote. The CT-e batch has no indSinc element, even though
                // syncrequest still governs how the status is read.
                var ns = (XNamespace)FenteDex.Framework.DFe.NamespacesDFe.GetNamespace(Documento.CTe);

                // enviCTe carries versao, a 15-character idLote built like the NF-e one, and the
                // caller's CT-e.
                XElement xmlenvi = new XElement("{http://www.portalfiscal.inf.br/cte}enviCTe", new XAttribute("versao", servicedata.Versao),
                    new XElement(ns + "idLote", DateTime.Now.ToString("yyyyMMddhhmmss") + "1"),
                    XElement.Parse(xmlrequest));

                XElement xmldata = new XElement("{" + servicedata.TargetNS + "}cteDadosMsg", xmlenvi);

                // This branch does not pass IsConvertPostData, so SOAPHelper always receives false
                // for it.
                T RetornoCteAutoriz = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.CTe);

                if (RetornoCteAutoriz == null)
                {
                    throw new DfeEmptyReturnMessage();
                }

                var enviCTeRetorno = RetornoCteAutoriz as retEnviCTe;

                var cStat = int.Parse(enviCTeRetorno.CodigoStatus);
                var Motivo = enviCTeRetorno.Resposta;

                // The status handling matches the NF-e branch: in synchronous mode only batch 104
                // goes to the protocol, and asynchronous mode has no denial branch.
                if (syncrequest)
                {
                    if (cStat.Equals(104))
                    {
                        cStat = int.Parse(enviCTeRetorno.Protocolo.infProt.CodigoStatus);
                        Motivo = enviCTeRetorno.Protocolo.infProt.Resposta;

                        if (new List<int>() { 100, 103, 150, 204, 239, 539 }.Contains(cStat))
                        {
                            return RetornoCteAutoriz;
                        }
                        else if (RejeicoesOffLine.Contains(cStat))
                        {
                            throw new ContingenciaOffLineException(Motivo);
                        }
                        else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
                        {
                            throw new UsoDenegadoException(enviCTeRetorno.XmlRetorno);
                        }
                        else
                        {
                            throw new NfRejectionException(cStat, Motivo);
                        }

                    }
                    else if (RejeicoesOffLine.Contains(cStat))
                    {
                        throw new ContingenciaOffLineException(Motivo);
                    }
                    else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
                    {
                        throw new UsoDenegadoException(enviCTeRetorno.XmlRetorno);
                    }
                    else
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
                else
                {
                    if (new List<int>() { 103, 150, 204, 239, 539 }.Contains(cStat))
                    {
                        return RetornoCteAutoriz;
                    }
                    else if (RejeicoesOffLine.Contains(cStat))
                    {
                        throw new ContingenciaOffLineException(Motivo);
                    }
                    else
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
            }
            else if (typeof(T) == typeof(retCTe))
            {
                // The single-document CT-e is sent without a batch wrapper: the raw caller XML is
                // compressed and its Base64 text becomes the content of cteDadosMsg.
                XElement xmldata = new XElement("{" + servicedata.TargetNS + "}cteDadosMsg", ZipFile.CompressBase64(xmlrequest));

                T RetornoCteAutoriz = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.CTe);

                if (RetornoCteAutoriz == null)
                {
                    throw new DfeEmptyReturnMessage();
                }

                var retCTeRetorno = RetornoCteAutoriz as retCTe;

                var cStat = int.Parse(retCTeRetorno.CodigoStatus);
                var Motivo = retCTeRetorno.Resposta;

                if (syncrequest)
                {
                    // Unlike the batch branches, a batch status of 100 as well as 104 leads to the
                    // protocol's status. Example: batch 100 with protocol 100 returns the result.
                    if (new List<int>() { 100, 104 }.Contains(cStat))
                    {
                        cStat = int.Parse(retCTeRetorno.Protocolo.infProt.CodigoStatus);
                        Motivo = retCTeRetorno.Protocolo.infProt.Resposta;

                        if (new List<int>() { 100, 103, 150, 204, 239, 539 }.Contains(cStat))
                        {
                            return RetornoCteAutoriz;
                        }
                        else if (RejeicoesOffLine.Contains(cStat))
                        {
                            throw new ContingenciaOffLineException(Motivo);
                        }
                        else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
                        {
                            throw new UsoDenegadoException(retCTeRetorno.XmlRetorno);
                        }
                        else
                        {
                            throw new NfRejectionException(cStat, Motivo);
                        }
                    }
                    else if (RejeicoesOffLine.Contains(cStat))
                    {
                        throw new ContingenciaOffLineException(Motivo);
                    }
                    else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
                    {
                        throw new UsoDenegadoException(retCTeRetorno.XmlRetorno);
                    }
                    else
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
                else
                {
                    // The asynchronous rules are the same as for the batch branches, with no
                    // denial branch.
                    if (new List<int>() { 103, 150, 204, 239, 539 }.Contains(cStat))
                    {
                        return RetornoCteAutoriz;
                    }
                    else if (RejeicoesOffLine.Contains(cStat))
                    {
                        throw new ContingenciaOffLineException(Motivo);
                    }
                    else
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
            }
            else if (typeof(T) == typeof(retEnviMDFe))
            {
                //  Resultado/Retorno
                string Resultado = string.Empty;

                // MDF-e namespace for idLote. Like CT-e, the MDF-e batch has no indSinc element.
                var ns = (XNamespace)NamespacesDFe.GetNamespace(Documento.MDFe);

                // idLote here uses a 2-digit year, giving 12 digits plus "1", so 13 characters
                // against 15 for NF-e and CT-e.
                XElement xmldata = new XElement("{http://www.portalfiscal.inf.br/mdfe}enviMDFe", new XAttribute("versao", servicedata.Versao),
                    new XElement(ns + "idLote", $"{DateTime.Now.ToString("yyMMddhhmmss")}1"),
                    XElement.Parse(xmlrequest));

                // The enviMDFe is passed as a string, so LINQ to XML stores it as text. It is
                // written escaped inside mdfeDadosMsg, not as a child element.
                Resultado = new XElement("{" + servicedata.TargetNS + "}mdfeDadosMsg", xmldata.ToString(SaveOptions.DisableFormatting)).ToString(SaveOptions.DisableFormatting);

                // IsConvertPostData is forced to true for MDF-e authorization, and the method's
                // own parameter is ignored here.
                T RetornoMDFeAutoriz = PostRequest<T>(
                    Resultado,
                    certificate,
                    servicedata,
                    Documento.MDFe,
                    IsConvertPostData: true);

                if (RetornoMDFeAutoriz == null)
                {
                    throw new DfeEmptyReturnMessage();
                }

                var enviMDFeRetorno = RetornoMDFeAutoriz as retEnviMDFe;

                var cStat = int.Parse(enviMDFeRetorno.CodigoStatus);
                var Motivo = enviMDFeRetorno.Resposta;

                if (syncrequest)
                {
                    if (cStat.Equals(104))
                    {
                        cStat = int.Parse(enviMDFeRetorno.Protocolo.infProt.CodigoStatus);
                        Motivo = enviMDFeRetorno.Protocolo.infProt.Resposta;

                        if (new List<int>() { 100, 103, 150, 204, 239, 539 }.Contains(cStat))
                        {
                            return RetornoMDFeAutoriz;
                        }
                        else if (RejeicoesOffLine.Contains(cStat))
                        {
                            throw new ContingenciaOffLineException(Motivo);
                        }
                        else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
                        {
                            throw new UsoDenegadoException(enviMDFeRetorno.XmlRetorno);
                        }
                        else
                        {
                            throw new NfRejectionException(cStat, Motivo);
                        }
                    }
                    else if (RejeicoesOffLine.Contains(cStat))
                    {
                        throw new ContingenciaOffLineException(Motivo);
                    }
                    else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
                    {
                        throw new UsoDenegadoException(enviMDFeRetorno.XmlRetorno);
                    }
                    else
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
                else
                {
                    if (new List<int>() { 103, 150, 204, 239, 539 }.Contains(cStat))
                    {
                        return RetornoMDFeAutoriz;
                    }
                    else if (RejeicoesOffLine.Contains(cStat))
                    {
                        throw new ContingenciaOffLineException(Motivo);
                    }
                    else
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
            }
            else if (typeof(T) == typeof(retMDFe))
            {
                // The single-document MDF-e is compressed whole and sent as Base64 text of
                // mdfeDadosMsg, with no batch wrapper.
                var base64 = ZipFile.CompressBase64(xmlrequest);

                XElement xmldata = new XElement("{" + servicedata.TargetNS + "}mdfeDadosMsg", base64);

                T RetornoMDFeAutoriz = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.MDFe, IsConvertPostData: true);

                if (RetornoMDFeAutoriz == null)
                {
                    throw new DfeEmptyReturnMessage();
                }

                var retMDFeRetorno = RetornoMDFeAutoriz as retMDFe;

                var cStat = int.Parse(retMDFeRetorno.CodigoStatus);
                var Motivo = retMDFeRetorno.Resposta;

                // These codes are accepted before the sync/async split in both modes. So in
                // asynchronous mode every status that reaches the else branch below throws.
                if (new List<int>() { 103, 150, 204, 239, 539 }.Contains(cStat))
                {
                    return RetornoMDFeAutoriz;
                }

                if (syncrequest)
                {
                    // As with retCTe, a synchronous batch status of 100 or 104 leads to the
                    // protocol's status and motive.
                    if (new List<int>() { 100, 104 }.Contains(cStat))
                    {
                        cStat = int.Parse(retMDFeRetorno.Protocolo.infProt.CodigoStatus);
                        Motivo = retMDFeRetorno.Protocolo.infProt.Resposta;

                        if (new List<int>() { 100, 103, 150, 204, 239, 539 }.Contains(cStat))
                        {
                            return RetornoMDFeAutoriz;
                        }
                        else if (RejeicoesOffLine.Contains(cStat))
                        {
                            throw new ContingenciaOffLineException(Motivo);
                        }
                        else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
                        {
                            throw new UsoDenegadoException(retMDFeRetorno.XmlRetorno);
                        }
                        else
                        {
                            throw new NfRejectionException(cStat, Motivo);
                        }
                    }
                    else if (RejeicoesOffLine.Contains(cStat))
                    {
                        throw new ContingenciaOffLineException(Motivo);
                    }
                    else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
                    {
                        throw new UsoDenegadoException(retMDFeRetorno.XmlRetorno);
                    }
                    else
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
                else
                {
                    // Asynchronous codes that get here were not in the accepted list, so they end
                    // as contingency or rejection, never as a return.
                    if (RejeicoesOffLine.Contains(cStat))
                    {
                        throw new ContingenciaOffLineException(Motivo);
                    }
                    else
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
            }
            else
            {
                // This InvalidCastException is caught below and thrown again with the same
                // message.
                throw new InvalidCastException($"Função ({nameof(WsAutorizacao)}), não encontrado o tipo de objeto: {typeof(T)}");
            }
        }
        catch (ContingenciaOffLineException ex)
        {
            // Each domain exception is rebuilt as a new instance of the same type, so the stack
            // trace starts here. This one keeps the caught exception's message and its inner
            // exception, not the caught exception itself.
            throw new ContingenciaOffLineException(ex.Message, ex.InnerException);
        }
        catch (UsoDenegadoException ex)
        {
            // Only the raw reply XML is carried over to the new denial exception.
            throw new UsoDenegadoException(ex.XmlRetorno);
        }
        catch (NfRejectionException ex)
        {
            // The rejection is rebuilt from its status code and motive.
            throw new NfRejectionException(ex.cStat, ex.Motivo);
        }
        catch(WebException ex)
        {
            // A transport failure becomes contingency when Modelo is "65". For any other model it
            // becomes System.ServiceModel.CommunicationException, keeping the message and inner
            // exception.
            if (servicedata.Modelo == "65")
            {
                throw new ContingenciaOffLineException(ex.Message, ex.InnerException);
            }
            throw new CommunicationException(ex.Message, ex.InnerException);
        }
        catch (InvalidCastException ex)
        {
            // The rebuilt exception keeps the message and inner exception of the unsupported-type
            // error.
            throw new InvalidCastException(ex.Message, ex.InnerException);
        }
    }

    /// <summary>
    /// Queries the taxpayer registry for retConsCad only. It first sends the plain nfeDadosMsg form
    /// and, on status 215, retries once with the consultaCadastro wrapper. Both forms are posted as
    /// Documento.NFe without IsConvertPostData.
    /// </summary>
    public static T WsConsultaCadastro<T>(string xmlrequest, ServicoSefaz servicedata, X509Certificate2 certificate, bool IsAddHeader = false)
    {

        if (typeof(T) == typeof(retConsCad))
        {
            T RetornoWsConsCadastro;

            // IsAddHeader adds no SOAP header; servicedata.HasHeader alone controls that. Here it
            // chooses the extra consultaCadastro wrapper around nfeDadosMsg.
            if (IsAddHeader)
            {
                //  Ajusta a mensagem para o servidor
                //  Não pega o próprio objeto retConsCad, pois o mesmo deve utilizar o atributo xmlns para cada trecho
                //  conforme manual da sefaz.
                var nsp = (XNamespace)servicedata.TargetNS;
                // Both wrapper elements use the service's target namespace, and the caller's XML
                // is placed inside nfeDadosMsg.
                XElement xmldata = new XElement("{" + servicedata.TargetNS + "}consultaCadastro", new XElement(nsp + "nfeDadosMsg", XElement.Parse(xmlrequest)));
                RetornoWsConsCadastro = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.NFe, IsConvertPostData: false);
            }
            else
            {
                XElement xmldata = new XElement("{" + servicedata.TargetNS + "}nfeDadosMsg", XElement.Parse(xmlrequest));
                RetornoWsConsCadastro = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.NFe);
            }


            if (RetornoWsConsCadastro == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            var retConsCadRetorno = RetornoWsConsCadastro as retConsCad;

            // The status and motive sit under infCons, not on the root object as in the other
            // replies.
            var cStat = int.Parse(retConsCadRetorno.infCons.Status);
            var Motivo = retConsCadRetorno.infCons.Motivo;

            // Statuses 111 and 112 return the result. Example: the first call gets 215 and retries
            // with IsAddHeader true. If that retry also gets 215, the flag stops further recursion
            // and NfRejectionException(215, motive) is thrown.
            if (new List<int>() { 111, 112 }.Contains(cStat))
            {
                return RetornoWsConsCadastro;
            }
            else if (cStat == 215 && !IsAddHeader)
            {
                //  Tenta ajustar a requisição para o servidor alterada para o padrão wcf e não asmx
                return WsConsultaCadastro<T>(xmlrequest, servicedata, certificate, IsAddHeader: true);
            }
            else
            {
                // Any other status, including 215 on the wrapped retry, is thrown as a rejection
                // with the registry motive.
                throw new NfRejectionException(cStat, Motivo);
            }
        }

        throw new InvalidCastException($"Função ({nameof(WsConsultaCadastro)}), não encontrado o tipo de objeto: {typeof(T)}");
    }

    /// <summary>
    /// Queries the state of a document (NF-e, CT-e or MDF-e) and returns the result for a fixed set
    /// of accepted codes. Codes 205 and 301–303 throw UsoDenegadoException, and everything else
    /// throws NfRejectionException. Only the NF-e branch passes IsConvertPostData.
    /// </summary>
    public static T WsConsultaProtocolo<T>(string xmlrequest, ServicoSefaz servicedata, X509Certificate2 certificate, bool IsConvertPostData = false)
    {

        if (typeof(T) == typeof(retConsSitNFe))
        {
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}nfeDadosMsg", XElement.Parse(xmlrequest));

            T RetornoConsultaPDF = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.NFe, IsConvertPostData);

            if (RetornoConsultaPDF == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            var consSitRetorno = RetornoConsultaPDF as retConsSitNFe;

            var cStat = int.Parse(consSitRetorno.CodigoStatus);
            var Motivo = consSitRetorno.Resposta;

            // Accepted are 100 through 135 inclusive plus 150, 151, 217, 239, 539, 561, 562 and
            // 613. Example: 110 and 217 return the result, 136 falls through to rejection, and 302
            // goes to the denial branch.
            if ((cStat >= 100 && cStat <= 135) || cStat.Equals(239) || cStat.Equals(150) || cStat.Equals(151) || cStat.Equals(561) || cStat.Equals(562) || cStat.Equals(539) || cStat.Equals(613) || cStat.Equals(217))
            {
                return RetornoConsultaPDF;
            }
            else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
            {
                // The denial exception carries the raw reply XML set by PostRequest.
                throw new UsoDenegadoException(consSitRetorno.XmlRetorno);
            }
            else
            {
                throw new NfRejectionException(cStat, Motivo);
            }
        }
        else if (typeof(T) == typeof(retConsSitCTe))
        {
            // The CT-e query is wrapped in cteDadosMsg and sent as Documento.CTe with
            // IsConvertPostData false.
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}cteDadosMsg", XElement.Parse(xmlrequest));

            T RetornoConsultaPDF = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.CTe);

            if (RetornoConsultaPDF == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            var consSitRetorno = RetornoConsultaPDF as retConsSitCTe;

            var cStat = int.Parse(consSitRetorno.CodigoStatus);
            var Motivo = consSitRetorno.Resposta;

            // Same accepted codes and denial set as the NF-e branch.
            if ((cStat >= 100 && cStat <= 135) || cStat.Equals(239) || cStat.Equals(150) || cStat.Equals(151) || cStat.Equals(561) || cStat.Equals(562) || cStat.Equals(539) || cStat.Equals(613) || cStat.Equals(217))
            {
                return RetornoConsultaPDF;
            }
            else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
            {
                throw new UsoDenegadoException(consSitRetorno.XmlRetorno);
            }
            else
            {
                throw new NfRejectionException(cStat, Motivo);
            }
        }
        else if (typeof(T) == typeof(retConsSitMDFe))
        {
            // The MDF-e query is wrapped in mdfeDadosMsg and sent as Documento.MDFe with
            // IsConvertPostData false.
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}mdfeDadosMsg", XElement.Parse(xmlrequest));

            T RetornoConsultaPDF = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.MDFe);

            if (RetornoConsultaPDF == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            var consSitRetorno = RetornoConsultaPDF as retConsSitMDFe;

            var cStat = int.Parse(consSitRetorno.CodigoStatus);
            var Motivo = consSitRetorno.Resposta;

            // Same status rules again, applied to the MDF-e reply.
            if ((cStat >= 100 && cStat <= 135) || cStat.Equals(239) || cStat.Equals(150) || cStat.Equals(151) || cStat.Equals(561) || cStat.Equals(562) || cStat.Equals(539) || cStat.Equals(613) || cStat.Equals(217))
            {
                return RetornoConsultaPDF;
            }
            else if (new List<int>() { 205, 301, 302, 303 }.Contains(cStat))
            {
                throw new UsoDenegadoException(consSitRetorno.XmlRetorno);
            }
            else
            {
                throw new NfRejectionException(cStat, Motivo);
            }
        }

        throw new InvalidCastException($"Função ({nameof(WsConsultaProtocolo)}), não encontrado o tipo de objeto: {typeof(T)}");
    }

    /// <summary>
    /// Requests number-range voiding for NF-e or CT-e. The status and motive are read from the
    /// reply's Dados part. Only 102, 239, 256 and 563 return the result, and every other code,
    /// including 205 and 301–303, throws NfRejectionException.
    /// </summary>
    public static T WsInutilizacao<T>(string xmlrequest, ServicoSefaz servicedata, X509Certificate2 certificate, bool IsConvertPostData = false)
    {

        if (typeof(T) == typeof(retInutNFe))
        {
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}nfeDadosMsg", XElement.Parse(xmlrequest));

            T RetornoInutilizaPDF = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.NFe, IsConvertPostData);

            if (RetornoInutilizaPDF == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            var retInutRetorno = RetornoInutilizaPDF as retInutNFe;

            var cStat = int.Parse(retInutRetorno.Dados.CodigoStatus);
            var Motivo = retInutRetorno.Dados.Resposta;

            // Example: 256 returns the result, and 205 throws NfRejectionException(205, motive)
            // because there is no denial branch here.
            if (new List<int>() { 102, 239, 256, 563 }.Contains(cStat))
            {
                return RetornoInutilizaPDF;
            }
            else
            {
                throw new NfRejectionException(cStat, Motivo);
            }
        }
        else if (typeof(T) == typeof(retInutCTe))
        {
            // The CT-e request goes in cteDadosMsg as Documento.CTe, without IsConvertPostData.
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}cteDadosMsg", XElement.Parse(xmlrequest));

            T RetornoInutilizaPDF = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.CTe);

            if (RetornoInutilizaPDF == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            var retInutRetorno = RetornoInutilizaPDF as retInutCTe;

            var cStat = int.Parse(retInutRetorno.Dados.CodigoStatus);
            var Motivo = retInutRetorno.Dados.Resposta;

            // Same accepted list as the NF-e branch.
            if (new List<int>() { 102, 239, 256, 563 }.Contains(cStat))
            {
                return RetornoInutilizaPDF;
            }
            else
            {
                throw new NfRejectionException(cStat, Motivo);
            }
        }

        throw new InvalidCastException($"Função ({nameof(WsInutilizacao)}), não encontrado o tipo de objeto: {typeof(T)}");
    }

    /// <summary>
    /// Sends an event for NF-e, CT-e or MDF-e and returns the deserialized result with no status
    /// check, so acceptance has to be judged by the caller. Only the NF-e branch forwards
    /// IsConvertPostData; the CT-e and MDF-e branches send false.
    /// </summary>
    public static T WsRecepcaoEvento<T>(string xmlrequest, ServicoSefaz servicedata, X509Certificate2 certificate, bool IsAddHeader = false, bool IsConvertPostData = false)
    {

        if (typeof(T) == typeof(retEnvEventoNFe))
        {
            // Each branch wraps the event XML in the dadosMsg element for its document kind, in
            // the service's target namespace.
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}nfeDadosMsg", XElement.Parse(xmlrequest));

            T RetornoEvento = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.NFe, IsConvertPostData);

            if (RetornoEvento == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            return RetornoEvento;
        }
        else if (typeof(T) == typeof(retEventoCT))
        {
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}cteDadosMsg", XElement.Parse(xmlrequest));

            T RetornoEvento = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.CTe);

            if (RetornoEvento == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            return RetornoEvento;
        }
        else if (typeof(T) == typeof(retEventoMDFe))
        {
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}mdfeDadosMsg", XElement.Parse(xmlrequest));

            T RetornoEvento = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.MDFe);

            if (RetornoEvento == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            return RetornoEvento;
        }

        throw new InvalidCastException($"Função ({nameof(WsRecepcaoEvento)}), não encontrado o tipo de objeto: {typeof(T)}");
    }

    /// <summary>
    /// Polls the result of a batch authorization by receipt for NF-e, CT-e or MDF-e. The same
    /// request is repeated until a status matches a return or throw rule. Unlike WsAutorizacao, it
    /// never consults RejeicoesOffLine.
    /// </summary>
    public static T WsRetAutorizacao<T>(string xmlrequest, ServicoSefaz servicedata, X509Certificate2 certificate, bool IsConvertPostData = false)
    {
        try
        {
            // The request is rebuilt and posted again each time round the loop, with no wait
            // between attempts. A status that matches no branch below makes the loop run again.
            while (true)
            {
                if (typeof(T) == typeof(retConsReciNFe))
                {

                    XElement xmldata = new XElement("{" + servicedata.TargetNS + "}nfeDadosMsg", XElement.Parse(xmlrequest));

                    T RetornoConsultaNfeAutoriz = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.NFe, IsConvertPostData);

                    if (RetornoConsultaNfeAutoriz == null)
                    {
                        throw new DfeEmptyReturnMessage();
                    }

                    var retConsReciRetorno = RetornoConsultaNfeAutoriz as retConsReciNFe;

                    var cStat = int.Parse(retConsReciRetorno.CodigoStatus);
                    var Motivo = retConsReciRetorno.Mensagem;

                    // Checks run in order, so 204, 239 and 539 return before the "≥ 201" rejection
                    // rule can catch them. Example: 204 returns the result, 242 throws rejection,
                    // and 302 throws denial.
                    if (new List<int>() { 104, 150, 204, 239, 539 }.Contains(cStat))
                    {
                        return RetornoConsultaNfeAutoriz;
                    }
                    else if (new List<int>() { 215, 242 }.Contains(cStat))
                    {
                        // For NF-e, 215 and 242 are rejections, while the CT-e and MDF-e branches
                        // return default for the same codes.
                        throw new NfRejectionException(cStat, Motivo);
                    }
                    else if (new List<int>() { 302, 303 }.Contains(cStat))
                    {
                        throw new UsoDenegadoException(retConsReciRetorno.XmlRetorno);
                    }
                    else if (cStat.Equals(106) || (cStat >= 201))
                    {
                        // Example: 106 or 250 throws rejection. A status from 100 to 200 other
                        // than 104, 106 and 150, such as 105, matches no branch, so the loop posts
                        // the same request again.
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
                else if (typeof(T) == typeof(retConsReciCTe))
                {

                    // The CT-e receipt query uses cteDadosMsg and is posted without
                    // IsConvertPostData.
                    XElement xmldata = new XElement("{" + servicedata.TargetNS + "}cteDadosMsg", XElement.Parse(xmlrequest));

                    T RetornoConsultaCteAutoriz = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.CTe);

                    if (RetornoConsultaCteAutoriz == null)
                    {
                        throw new DfeEmptyReturnMessage();
                    }

                    var retConsReciRetorno = RetornoConsultaCteAutoriz as retConsReciCTe;

                    var cStat = int.Parse(retConsReciRetorno.CodigoStatus);
                    var Motivo = retConsReciRetorno.Mensagem;

                    if (new List<int>() { 104, 150, 204, 239, 539 }.Contains(cStat))
                    {
                        return RetornoConsultaCteAutoriz;
                    }
                    else if (new List<int>() { 215, 242 }.Contains(cStat))
                    {
                        // The caller receives null here without any exception and must handle it.
                        return default;
                    }
                    else if (new List<int>() { 302, 303 }.Contains(cStat))
                    {
                        throw new UsoDenegadoException(retConsReciRetorno.XmlRetorno);
                    }
                    else if (cStat.Equals(106) || (cStat >= 201))
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
                else if (typeof(T) == typeof(retConsReciMDFe))
                {
                    // The MDF-e receipt query uses mdfeDadosMsg and is posted without
                    // IsConvertPostData.
                    XElement xmldata = new XElement("{" + servicedata.TargetNS + "}mdfeDadosMsg", XElement.Parse(xmlrequest));

                    T RetornoConsultaMDFeAutoriz = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.MDFe);

                    if (RetornoConsultaMDFeAutoriz == null)
                    {
                        throw new DfeEmptyReturnMessage();
                    }

                    var retConsReciRetorno = RetornoConsultaMDFeAutoriz as retConsReciMDFe;

                    var cStat = int.Parse(retConsReciRetorno.CodigoStatus);
                    // The MDF-e reply's motive comes from Resposta, while the NF-e and CT-e
                    // branches read Mensagem.
                    var Motivo = retConsReciRetorno.Resposta;

                    if (new List<int>() { 104, 150, 204, 239, 539 }.Contains(cStat))
                    {
                        return RetornoConsultaMDFeAutoriz;
                    }
                    else if (new List<int>() { 215, 242 }.Contains(cStat))
                    {
                        return default;
                    }
                    else if (new List<int>() { 302, 303 }.Contains(cStat))
                    {
                        throw new UsoDenegadoException(retConsReciRetorno.XmlRetorno);
                    }
                    else if (cStat.Equals(106) || (cStat >= 201))
                    {
                        throw new NfRejectionException(cStat, Motivo);
                    }
                }
                else
                {
                    // The unsupported-type error is thrown inside the loop on the first pass and
                    // rebuilt by the catch below.
                    throw new InvalidCastException($"Função ({nameof(WsRetAutorizacao)}), não encontrado o tipo de objeto: {typeof(T)}");
                }
            }
        }
        catch (ContingenciaOffLineException ex)
        {
            // UsoDenegadoException and NfRejectionException are not caught in this method, so the
            // original instances reach the caller.
            throw new ContingenciaOffLineException(ex.Message, ex.InnerException);
        }
        catch (WebException ex)
        {
            // The model rule matches WsAutorizacao: model "65" turns a transport failure into
            // contingency, and other models get CommunicationException.
            if (servicedata.Modelo == "65")
            {
                throw new ContingenciaOffLineException(ex.Message, ex.InnerException);
            }

            throw new CommunicationException(ex.Message, ex.InnerException);
        }
        catch (InvalidCastException ex)
        {
            throw new InvalidCastException(ex.Message, ex.InnerException);
        }
    }

    /// <summary>
    /// Queries service status for NF-e, CT-e or MDF-e and returns the deserialized result without
    /// checking cStat. Only the NF-e branch forwards IsConvertPostData.
    /// </summary>
    public static T WsStatusServico<T>(string xmlrequest, ServicoSefaz servicedata, X509Certificate2 certificate, bool IsConvertPostData = false)
    {

        if (typeof(T) == typeof(retConsStatServ))
        {
            // The NF-e status request goes in nfeDadosMsg as Documento.NFe.
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}nfeDadosMsg", XElement.Parse(xmlrequest));

            T RetornoConsStatus = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.NFe, IsConvertPostData);

            if (RetornoConsStatus == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            return RetornoConsStatus;
        }
        else if (typeof(T) == typeof(retConsStatServCTe))
        {
            // The CT-e status request goes in cteDadosMsg as Documento.CTe.
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}cteDadosMsg", XElement.Parse(xmlrequest));

            T RetornoConsStatus = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.CTe);

            if (RetornoConsStatus == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            return RetornoConsStatus;
        }
        else if (typeof(T) == typeof(retConsStatServMDFe))
        {
            // The MDF-e status request goes in mdfeDadosMsg as Documento.MDFe.
            XElement xmldata = new XElement("{" + servicedata.TargetNS + "}mdfeDadosMsg", XElement.Parse(xmlrequest));

            T RetornoConsStatus = PostRequest<T>(xmldata.ToString(SaveOptions.DisableFormatting), certificate, servicedata, Documento.MDFe);

            if (RetornoConsStatus == null)
            {
                throw new DfeEmptyReturnMessage();
            }

            return RetornoConsStatus;
        }

        // Reached only when T is none of the three status result types.
        throw new InvalidCastException($"Função ({nameof(WsStatusServico)}), não encontrado o tipo de objeto: {typeof(T)}");
    }
}
