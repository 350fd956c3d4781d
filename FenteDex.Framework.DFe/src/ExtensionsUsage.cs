namespace FenteDex.Framework.DFe;

using System;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// Reads the DocumentDf attribute placed on Documento members and builds XML element names in each
/// document kind's namespace.
/// </summary>
public static class ExtensionsUsage
{
    /// <summary>
    /// Obtém o display do atributo do documento fiscal.
    /// </summary>
    public static string GetAtt_Display(this Documento _enum) => _enum.GetAtt<DocumentDf>().Display;

    /// <summary>
    /// Obtém o atributo do modelo de um documento fiscal.
    /// </summary>
    public static string GetAtt_Modelo(this Documento _enum) => (_enum.GetAtt<DocumentDf>()).Modelo;

    /// <summary>
    /// obtem o nome de um elemento XML a partir de uma string informada.
    /// </summary>
    public static XName GetXName(this string value, Documento doc) => XName.Get(value.Trim(), NamespacesDFe.GetNamespace(doc));

    /// <summary>
    /// Obtém o atributo da especificação do enum informando.
    /// </summary>
    private static T GetAtt<T>(this Enum _enum)
    {
        var memInfo = _enum.GetType().GetMember(_enum.ToString());
        object[] attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
        if (attributes.Any())
        {
            return (T)attributes[0];
        }
        // Members without the attribute yield default(T), so both getters above need every member
        // they receive to carry DocumentDf.
        return default(T);
    }
}
