/*
 * Lists the fiscal document types, each tagged with a Description display name and a DocumentDf
 * attribute that carries the same display name and a model code. The later alias members reuse the
 * values of the first seven, so any code that resolves attributes from a value reaches identical
 * metadata whichever name it lands on.
 */
using System.ComponentModel;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Description gives the display name and DocumentDf adds the model code. Sat displays as CFe
    /// with model 59.
    /// </summary>
    public enum Documento
    {
        [Description("NFe")]
        [DocumentDf(Display = "NFe", Modelo = "55")]
        NFe = 0,
        [Description("NFCe")]
        [DocumentDf(Display = "NFCe", Modelo = "65")]
        NFCe = 1,
        /// <summary>
        /// Modelo is empty here, unlike every other member.
        /// </summary>
        [Description("NFSe")]
        [DocumentDf(Display = "NFSe", Modelo = "")]
        NFSe = 2,
        [Description("CFe")]
        [DocumentDf(Display = "CFe", Modelo = "59")]
        Sat = 3,
        [Description("CTe")]
        [DocumentDf(Display = "CTe", Modelo = "57")]
        CTe = 4,
        [Description("CTeOS")]
        [DocumentDf(Display = "CTeOS", Modelo = "67")]
        CTeOs = 5,
        [Description("MDFe")]
        [DocumentDf(Display = "MDFe", Modelo = "58")]
        MDFe = 6,

        // Other spellings the callers use: same values, each with its DocumentDf.
        [Description("NFe")]
        [DocumentDf(Display = "NFe", Modelo = "55")]
        Nfe = NFe,
        [Description("NFe")]
        [DocumentDf(Display = "NFe", Modelo = "55")]
        NF = NFe,
        [Description("NFCe")]
        [DocumentDf(Display = "NFCe", Modelo = "65")]
        Nfce = NFCe,
        [Description("NFCe")]
        [DocumentDf(Display = "NFCe", Modelo = "65")]
        NFC = NFCe,
        /// <summary>
        /// Sat has four names for value 3, so Documento.Sat.ToString() may return any of Sat, SAT,
        /// CFe or SAiDE. Repeating identical attributes on each alias keeps the Description and
        /// Modelo the same whichever name is returned.
        /// </summary>
        [Description("CFe")]
        [DocumentDf(Display = "CFe", Modelo = "59")]
        SAT = Sat,
        [Description("CFe")]
        [DocumentDf(Display = "CFe", Modelo = "59")]
        CFe = Sat,
        [Description("CFe")]
        [DocumentDf(Display = "CFe", Modelo = "59")]
        SAiDE = Sat,
        [Description("CTe")]
        [DocumentDf(Display = "CTe", Modelo = "57")]
        Cte = CTe,
        [Description("CTeOS")]
        [DocumentDf(Display = "CTeOS", Modelo = "67")]
        CteOS = CTeOs,
        [Description("MDFe")]
        [DocumentDf(Display = "MDFe", Modelo = "58")]
        Mdfe = MDFe,
    }
}
