using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;

#pragma warning disable 1591

namespace FenteDex.Framework.DFe.Modelo
{
    public static class DanfeViewModelCreator
    {
        /// <summary>
        /// These are the issuance forms handled here. TextoAdicionalFisco writes a contingency
        /// header only for the two SVC forms.
        /// </summary>
        public static readonly IEnumerable<FormaEmissao> FormasEmissaoSuportadas = new FormaEmissao[]
                                                                                       {
                                                                                           FormaEmissao.Normal, FormaEmissao.ContingenciaSVCAN, FormaEmissao.ContingenciaSVCRS
                                                                                       };

        /// <summary>
        /// Cria o modelo específico a partir de um arquivo Xml do tipo NFe.
        /// <para>Caso seja informado o DocParameter poderá realizar a leitura de outro documento além de NFe, NFCe, SAT e NFS-e.</para>
        /// <para>Os campos customizados (UrlConsultaChaveAcesso, UrlConsultaQrCode e ImageConsultaQrCode) que utilizam formato Xml, são lidos e utilizados automaticamente.</para>
        /// </summary>
        /// <param name="caminho">Arquivo Xml do tipo NFe processado pela SEFAZ e que contenha o protocolo de autorização da NFe.</param>
        /// <param name="orientacao">Orientação do papel que será impresso ou exportado em PDF.</param>
        /// <param name="IsShowEncerrante">Indica caso a DFE seja do tipo NFC-e para mostrar as informações de Frente de caixa.</param>
        /// <param name="docParameter">Indica o tipo do documento que será realizado o parse do Xml para classe intermediaria.</param>
        /// <returns>Retorna a classe que realizará o preenchimento de informações em HTML, PDF ou outro objetivo produzido.</returns>
        public static DanfeViewModel CriarDeArquivoXml(string caminho, Orientacao orientacao, bool IsShowEncerrante = true, Documento? docParameter = null)
        {
            // The reader detects the encoding from a byte order mark and is disposed once the
            // whole file is read.
            using (var reader = new StreamReader(caminho, true))
                return CriarDeArquivoXmlInternal(reader, orientacao, IsShowEncerrante, docParameter);
        }

        /// <summary>
        /// Cria o modelo específico a partir de uma string Xml do tipo NFe.
        /// <para>Caso seja informado o DocParameter poderá realizar a leitura de outro documento além de NFe, NFCe, SAT e NFS-e.</para>
        /// <para>Os campos customizados (UrlConsultaChaveAcesso, UrlConsultaQrCode e ImageConsultaQrCode) que utilizam formato Xml, são lidos e utilizados automaticamente.</para>
        /// </summary>
        /// <param name="str">Arquivo Xml do tipo NFe processado pela SEFAZ e que contenha o protocolo de autorização da NFe.</param>
        /// <param name="orientacao">Orientação do papel que será impresso ou exportado em PDF.</param>
        /// <param name="IsShowEncerrante">Indica caso a DFE seja do tipo NFC-e para mostrar as informações de Frente de caixa.</param>
        /// <param name="docParameter">Indica o tipo do documento que será realizado o parse do Xml para classe intermediaria.</param>
        /// <returns>Retorna a classe que realizará o preenchimento de informações em HTML, PDF ou outro objetivo produzido.</returns>
        public static DanfeViewModel CriarDeStringXml(string str, Orientacao orientacao, bool IsShowEncerrante = true, Documento? docParameter = null)
        {
            // Rejected here so that a null string fails with ArgumentNullException instead of
            // failing inside the reader.
            if (str == null)
                throw new ArgumentNullException(nameof(str));
            using (var reader = new StringReader(str))
                return CriarDeArquivoXmlInternal(reader, orientacao, IsShowEncerrante, docParameter);
        }

        /// <summary>
        /// Works like CriarDeArquivoXmlInternal but takes text already in memory. Every
        /// InvalidOperationException is wrapped with the same generic message.
        /// </summary>
        internal static DanfeViewModel CreateFromXmlString(string xml, Orientacao orientacao, bool IsShowEncerrante, Documento? docParameter = null)
        {
            try
            {
                return Read_DocAux(xml, orientacao, IsShowEncerrante, docParameter);
            }
            catch (InvalidOperationException ex)
            {
                throw new Exception("Não foi possível interpretar o texto Xml.", ex);
            }
        }

        internal static DanfeViewModel CriarDeArquivoXmlInternal(TextReader reader, Orientacao orientacao, bool IsShowEncerrante, Documento? docParameter = null)
        {
            try
            {
                // The whole document is read into memory, because type detection works on the raw
                // text.
                return Read_DocAux(reader.ReadToEnd(), orientacao, IsShowEncerrante, docParameter);
            }
            catch (InvalidOperationException ex)
            {
                // An XmlException inside gives the line and position of the malformed text. Other
                // InvalidOperationExceptions are reported as a file that is not a processed NF-e.
                if (ex.InnerException is XmlException)
                {
                    XmlException xmlException = (XmlException)ex.InnerException;
                    throw new Exception($"Não foi possível interpretar o Xml. Linha {xmlException.LineNumber} Posição {xmlException.LinePosition}.");
                }
                throw new XmlException("O Xml não parece ser uma NF-e processada.", ex);
            }
        }

        /// <summary>
        /// The type found in the text always wins over docParameter. docParameter is used only when
        /// none of the markers below match.
        /// </summary>
        internal static DanfeViewModel Read_DocAux(string xml, Orientacao orientacao, bool IsShowEncerrante, Documento? docParameter = null)
        {
            var doc = docParameter;

            // Each type needs both its model code and its root tag. Model 55 and 65 share "<NFe",
            // so the model code alone tells NF-e from NFC-e.
            if (xml.Contains("<mod>55</mod>") && xml.Contains("<NFe"))
            {
                doc = Documento.NFe;
            }
            else if (xml.Contains("<mod>65</mod>") && xml.Contains("<NFe"))
            {
                doc = Documento.NFCe;
            }
            else if (xml.Contains("<mod>59</mod>") && xml.Contains("<CFe"))
            {
                doc = Documento.Sat;
            }
            else if (xml.Contains("<mod>57</mod>") && xml.Contains("<CTe"))
            {
                doc = Documento.CTe;
            }
            else if (xml.Contains("<mod>58</mod>") && xml.Contains("<MDFe"))
            {
                doc = Documento.MDFe;
            }
            else if (!xml.Contains("<mod>") && !xml.Contains("</mod>") && xml.Contains("<Nfse"))
            {
                doc = Documento.NFSe;
            }

            if (doc != null)
            {
                IDocAux docAux = null;
                // A Documento value without a case leaves docAux null and ends in the exception
                // below.
                switch (doc.Value)
                {
                    case Documento.NFe:
                        docAux = new IDocAux_NFe();
                        break;
                    case Documento.NFCe:
                        docAux = new IDocAux_NFCe();
                        break;
                    case Documento.NFSe:
                        docAux = new IDocAux_NFSe();
                        break;
                    case Documento.Sat:
                        docAux = new IDocAux_Sat();
                        break;
                    case Documento.CTe:
                        docAux = new IDocAux_CTe();
                        break;
                    case Documento.MDFe:
                        docAux = new IDocAux_MDFe();
                        break;
                }

                if (docAux != null)
                {
                    var ret = docAux.ReadXml(xml, orientacao);
                    // These are set after ReadXml, so they override whatever the reader filled in.
                    ret.Documento = doc.Value;
                    ret.DocAuxiliar = docAux;
                    ret.IsShowEncerrante = IsShowEncerrante;
                    return ret;
                }
                else
                {
                    throw new Exception("Não existe o tipo de documento a para converter.");
                }
            }
            else
            {
                throw new Exception("Não existe o tipo de documento a para converter.");
            }
        }
    }
}
