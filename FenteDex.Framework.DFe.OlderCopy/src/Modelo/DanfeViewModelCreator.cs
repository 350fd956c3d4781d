/*
 * Turns XML text, read from a file or a string, into a DanfeViewModel for a chosen Documento kind.
 * Both public entry points read the whole input into one string and hand it to Read_DocAux.
 * Read_DocAux picks the matching IDocAux reader, lets it parse the XML, and then stamps the
 * orientation, document kind and reader onto the result. An InvalidOperationException from parsing
 * is rewrapped with a readable message, while other exceptions pass through unchanged. The file
 * also declares plain data holders: CidadesViewModel, Cidades, CalculoIssqnViewModel,
 * DuplicataViewModel and EventosViewModel.
 */
using org.pdfclown.documents.contents.xObjects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe.Modelo
{
    public static class DanfeViewModelCreator
    {
        #region Constantes

        public static readonly IEnumerable<FormaEmissao> FormasEmissaoSuportadas = new[]
        {
            FormaEmissao.Normal, FormaEmissao.ContingenciaSVCAN, FormaEmissao.ContingenciaSVCRS
        };

        #endregion

        #region Métodos Públicos

        public static DanfeViewModel CriarDeArquivoXml(string caminho, Documento doc, Orientacao orientacao, bool IsShowEncerrante = true)
        {
            // The second argument lets StreamReader pick the encoding from a byte order mark, and
            // the using block disposes the reader even if parsing throws.
            using (var reader = new StreamReader(caminho, true))
            {
                return CriarDeArquivoXmlInternal(reader, doc, orientacao, IsShowEncerrante);
            }
        }
        public static DanfeViewModel CriarDeStringXml(string str, Documento doc, Orientacao orientacao, bool IsShowEncerrante = true)
        {
            // Checked before any reading, so a null string fails with ArgumentNullException
            // instead of going down the parse-error path.
            if (str == null)
                throw new ArgumentNullException("str");
            using (var reader = new StringReader(str))
            {
                return CriarDeArquivoXmlInternal(reader, doc, orientacao, IsShowEncerrante);
            }
        }

        #endregion
        /// <summary>
        /// Parses text that is already in memory, skipping the reader step. Any
        /// InvalidOperationException becomes a plain Exception, with the original kept as the inner
        /// exception.
        /// </summary>
        internal static DanfeViewModel CreateFromXmlString(string xml, Documento doc, Orientacao orientacao, bool IsShowEncerrante)
        {
            try
            {
                return Read_DocAux(xml, doc, orientacao, IsShowEncerrante);
            }
            catch (System.InvalidOperationException ex)
            {
                throw new Exception("Não foi possível interpretar o texto Xml.", ex);
            }
        }
        internal static DanfeViewModel CriarDeArquivoXmlInternal(TextReader reader, Documento doc, Orientacao orientacao, bool IsShowEncerrante)
        {
            try
            {
                var texto = reader.ReadToEnd();
                return Read_DocAux(texto, doc, orientacao, IsShowEncerrante);

            }
            catch (InvalidOperationException ex)
            {
                // A malformed document arrives as an XmlException inside the
                // InvalidOperationException, and its position goes into the message, for example
                // "Linha 3 Posição 15".
                if (ex.InnerException is XmlException)
                {
                    var xmlEx = (XmlException)ex.InnerException;
                    throw new Exception($"Não foi possível interpretar o Xml. Linha {xmlEx.LineNumber} Posição {xmlEx.LinePosition}.");
                }
                // Any other InvalidOperationException is rewrapped as an XmlException that keeps
                // the original as its inner exception.
                throw new XmlException("O Xml não parece ser uma NF-e processada.", ex);
            }
        }
        internal static DanfeViewModel Read_DocAux(string xml, Documento doc, Orientacao orientacao, bool IsShowEncerrante)
        {
            IDocAux docAux = null;
            // Only the NFe and NFCe readers receive the IsShowEncerrante flag. A Documento value
            // without a case leaves docAux null.
            switch (doc)
            {
                case Documento.NFe:
                    docAux = new IDocAux_NFe(IsShowEncerrante);
                    break;
                case Documento.NFCe:
                    docAux = new IDocAux_NFCe(IsShowEncerrante);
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
                // Orientation, kind and reader are set after ReadXml, so they replace whatever the
                // reader assigned. DocAuxiliar keeps the same reader instance that produced the
                // model.
                var danfemodel = docAux.ReadXml(xml);
                danfemodel.Orientacao = orientacao;
                danfemodel.Documento = doc;
                danfemodel.DocAuxiliar = docAux;
                return danfemodel;
            }
            // This plain Exception is not an InvalidOperationException, so the callers' catch
            // blocks let it through unwrapped.
            throw new Exception("Não existe o tipo de documento a para converter.");
        }
    }

    [XmlRoot("ListaMunicipios")]
    public class CidadesViewModel
    {
        /// <summary>
        /// XmlElement on a list makes each Municipios element a direct child of ListaMunicipios,
        /// giving one Cidades per element with no wrapping list element.
        /// </summary>
        [XmlElement("Municipios")]
        public List<Cidades> Municipios { get; set; }
    }
    public class Cidades
    {
        public string ibge { get; set; }
        public string UF { get; set; }
        public string Cidade { get; set; }
    }
    public class CalculoIssqnViewModel
    {
        public string InscricaoMunicipal { get; set; }
        public double? ValorTotalServicos { get; set; }
        public double? BaseIssqn { get; set; }
        public double? ValorIssqn { get; set; }
        public double? Aliquota { get; set; }

        public bool Mostrar { get; set; }

        /// <summary>
        /// Mostrar starts false, and the nullable amounts start null, so an unset amount can be
        /// told apart from zero.
        /// </summary>
        public CalculoIssqnViewModel()
        {
            Mostrar = false;
        }
    }
    public class DuplicataViewModel
    {
        public string Numero { get; set; }
        public DateTime? Vecimento { get; set; }
        public double? Valor { get; set; }
    }
    public class EventosViewModel
    {
        public string Protocolo { get; set; }
        public int SequenciaEvento { get; set; }
        public DateTime? DataHoraEnvio { get; set; }
        public DateTime? DataHoraRecibimento { get; set; }
        public int TipoEvento { get; set; }
        public string Descricao { get; set; }
        public string Correcao { get; set; }
    }
}
