/*
 * Maps each Documento value to the XML namespace and the element names that XmlTools uses to
 * rebuild a processed document: the wrapping root, the signed document element, its protocol and
 * its event records. All six lookups are switch statements whose default returns string.Empty, so
 * a value they do not list gives an empty string rather than an exception. NFe and NFCe share
 * every answer, and CTe and CTeOs share all but GetElement_Doc. Only the two namespace lookups
 * list NFSe and Sat.
 */
namespace FenteDex.Framework.DFe
{
    #region Using Directives
    using System.Xml.Linq;
    #endregion

    public static class NamespacesDFe
    {
        /// <summary>
        /// These are const, so code in other assemblies that reads them gets the value fixed at its
        /// own compile time.
        /// </summary>
        public const string Namespace_NFeNFCe = "http://www.portalfiscal.inf.br/nfe";
        public const string Namespace_CTe = "http://www.portalfiscal.inf.br/cte";
        public const string Namespace_MDFe = "http://www.portalfiscal.inf.br/mdfe";
        public const string Namespace_NFSe = "http://www.centi.com.br/files/nfse.xsd";
        public const string Namespace_CFe = "";
        /// <summary>
        /// Returns the namespace URI as a string; Documento.CTeOs, for example, takes the CTe
        /// branch and returns Namespace_CTe.
        /// </summary>
        public static string GetNamespace(Documento doc)
        {
            switch (doc)
            {
                case Documento.NFe:
                case Documento.NFCe:
                    {
                        return Namespace_NFeNFCe;
                    }

                case Documento.CTe:
                case Documento.CTeOs:
                    {
                        return Namespace_CTe;
                    }

                case Documento.NFSe:
                    {
                        return Namespace_NFSe;
                    }

                case Documento.Sat:
                    {
                        return Namespace_CFe;
                    }

                case Documento.MDFe:
                    {
                        return Namespace_MDFe;
                    }

                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Same mapping as GetNamespace, but each string is converted implicitly to XNamespace, so
        /// callers can write NameSpace + "nfeProc" to get a qualified XName. Both switches must
        /// change together or the string and XName forms disagree.
        /// </summary>
        public static XNamespace GetNamespaceX(Documento doc)
        {
            switch (doc)
            {
                case Documento.NFe:
                case Documento.NFCe:
                    {
                        return Namespace_NFeNFCe;
                    }

                case Documento.CTe:
                case Documento.CTeOs:
                    {
                        return Namespace_CTe;
                    }

                case Documento.NFSe:
                    {
                        return Namespace_NFSe;
                    }

                case Documento.Sat:
                    {
                        return Namespace_CFe;
                    }

                case Documento.MDFe:
                    {
                        return Namespace_MDFe;
                    }

                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Local name of the protocol element that SaveXmlToDisk and GenerateXmlComplete copy from
        /// the response; NFSe and Sat have no entry here.
        /// </summary>
        public static string GetElement_Protocolo(Documento doc)
        {
            switch (doc)
            {
                case Documento.NFe:
                case Documento.NFCe:
                    {
                        return "protNFe";
                    }

                case Documento.CTe:
                case Documento.CTeOs:
                    {
                        return "protCTe";
                    }

                case Documento.MDFe:
                    {
                        return "protMDFe";
                    }

                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// The one lookup where CTe and CTeOs differ: CTeOs gives "CTeOS" with a capital S, so its
        /// input must contain that exact element name.
        /// </summary>
        public static string GetElement_Doc(Documento doc)
        {
            switch (doc)
            {
                case Documento.NFe:
                case Documento.NFCe:
                    {
                        return "NFe";
                    }

                case Documento.CTe:
                    {
                        return "CTe";
                    }

                case Documento.CTeOs:
                    {
                        return "CTeOS";
                    }

                case Documento.MDFe:
                    {
                        return "MDFe";
                    }

                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Local name of event records copied from the response after the protocols.
        /// </summary>
        public static string GetElement_Evento(Documento doc)
        {
            switch (doc)
            {
                case Documento.NFe:
                case Documento.NFCe:
                    {
                        return "procEventoNFe";
                    }

                case Documento.CTe:
                case Documento.CTeOs:
                    {
                        return "procEventoCTe";
                    }

                case Documento.MDFe:
                    {
                        return "procEventoMDFe";
                    }

                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Local name of the new root that XmlTools creates around the document, protocol and
        /// events; Documento.MDFe gives "mdfeProc".
        /// </summary>
        public static string GetElement_Root(Documento doc)
        {
            switch (doc)
            {
                case Documento.NFe:
                case Documento.NFCe:
                    {
                        return "nfeProc";
                    }

                case Documento.CTe:
                case Documento.CTeOs:
                    {
                        return "cteProc";
                    }

                case Documento.MDFe:
                    {
                        return "mdfeProc";
                    }

                default:
                    {
                        return string.Empty;
                    }
            }
        }
    }
}
