/*
 * Contract for a document helper: ReadXml takes an XML string and an Orientacao and returns a
 * DanfeViewModel, the Bloco_ methods take that model and a sheet width and return blocks or
 * elements, and properties expose the pdfclown File and Document plus the available orientations
 * and XML statuses; RecreatePdfDocument takes an orientation.
 */
using org.pdfclown.documents;
using org.pdfclown.files;
using System.Collections.Generic;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    public interface IDocAux
    {
        List<Orientacao> OrientacaosDisponiveis { get; }
        File File { get; }
        Document PdfDocument { get; }
        List<StatusXML> XmlsDisponiveis { get; }

        List<BlocoBase> Bloco_Todos(DanfeViewModel viewModel, float widhtFolha);

        BlocoBase Bloco_Canhoto(DanfeViewModel viewModel, float widhtFolha);

        ElementoBase Bloco_Produtos(DanfeViewModel viewModel, float widhtFolha);

        ElementoBase Bloco_Eventos(DanfeViewModel viewModel, float widhtFolha);

        DanfeViewModel ReadXml(string xml, Orientacao orientacao);

        string Xml(StatusXML status);

        void RecreatePdfDocument(Orientacao orientacao);
    }
}
