namespace FenteDex.Framework.DFe;

using System.Xml.Linq;

/// <summary>
/// Namespace dos XML dos DFes.
/// </summary>
public static class NamespacesDFe
{
    /// <summary>
    /// NFCe shares the NFe namespace and CTeOs shares the CTe one. The element-name helpers below
    /// pair kinds the same way, except GetElement_Doc, which gives CTeOs its own "CTeOS".
    /// </summary>
    public const string Namespace_NFeNFCe = "http://www.portalfiscal.inf.br/nfe";

    public const string Namespace_CTe = "http://www.portalfiscal.inf.br/cte";

    /// <summary>The CT-e namespace, under the name the CT-e serializers use.</summary>
    public const string SchemasDFeCte = Namespace_CTe;

    public const string Namespace_MDFe = "http://www.portalfiscal.inf.br/mdfe";

    public const string Namespace_NFSe = "http://www.centi.com.br/files/nfse.xsd";

    public const string Namespace_CFe = "";

    /// <summary>
    /// obtem o namespace de um documento fiscal correspondente.
    /// </summary>
    public static string GetNamespace(Documento doc)
    {
        // Must map each kind exactly as GetNamespaceX does, since names built from either are
        // compared.
        switch (doc)
        {
            case Documento.NFe:
            case Documento.NFCe:
                return Namespace_NFeNFCe;
            case Documento.CTe:
            case Documento.CTeOs:
                return Namespace_CTe;
            case Documento.NFSe:
                return Namespace_NFSe;
            case Documento.Sat:
                return Namespace_CFe;
            case Documento.MDFe:
                return Namespace_MDFe;
            // Unmapped kinds return an empty string.
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// obtem o XNamespace de um documento fiscal correspondente.
    /// </summary>
    public static XNamespace GetNamespaceX(Documento doc)
    {
        // Same mapping as GetNamespace, converted implicitly from the string constants.
        switch (doc)
        {
            case Documento.NFe:
            case Documento.NFCe:
                return Namespace_NFeNFCe;
            case Documento.CTe:
            case Documento.CTeOs:
                return Namespace_CTe;
            case Documento.NFSe:
                return Namespace_NFSe;
            case Documento.Sat:
                return Namespace_CFe;
            case Documento.MDFe:
                return Namespace_MDFe;
            default:
                // NFSe and Sat also get empty strings from all four element-name helpers.
                return string.Empty;
        }
    }

    /// <summary>
    /// Obtém o nome do elemento de Protocolo de acordo com o documento informado.
    /// </summary>
    public static string GetElement_Protocolo(Documento doc) => doc switch
    {
        Documento.NFe or Documento.NFCe => "protNFe",
        Documento.CTe or Documento.CTeOs => "protCTe",
        Documento.MDFe => "protMDFe",
        _ => string.Empty
    };

    /// <summary>
    /// Obtém o nome do elemento Doc de acordo com o documento informado.
    /// </summary>
    public static string GetElement_Doc(Documento doc) => doc switch
    {
        Documento.NFe or Documento.NFCe => "NFe",
        Documento.CTe => "CTe",
        Documento.CTeOs => "CTeOS",
        Documento.MDFe => "MDFe",
        _ => string.Empty
    };

    /// <summary>
    /// Obtém o nome do elemento da tag Evento de acordo com o documento informado.
    /// </summary>
    public static string GetElement_Evento(Documento doc) => doc switch
    {
        Documento.NFe or Documento.NFCe => "procEventoNFe",
        Documento.CTe or Documento.CTeOs => "procEventoCTe",
        Documento.MDFe => "procEventoMDFe",
        _ => string.Empty
    };

    /// <summary>
    /// Obtém o nome do elemento da tag Root de acordo com o documento informado.
    /// </summary>
    public static string GetElement_Root(Documento doc) => doc switch
    {
        Documento.NFe or Documento.NFCe => "nfeProc",
        Documento.CTe or Documento.CTeOs => "cteProc",
        Documento.MDFe => "mdfeProc",
        _ => string.Empty
    };
}
