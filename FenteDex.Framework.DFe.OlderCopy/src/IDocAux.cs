/*
 * Declares a document provider's contract: ReadXml turns XML text into a DanfeViewModel, the
 * Bloco_ members build layout blocks from such a model, and Xml returns text for a StatusXML.
 */
using System.Collections.Generic;
using FenteDex.Framework.DFe.Blocos;

namespace FenteDex.Framework.DFe
{
    public interface IDocAux
    {
        List<Orientacao> OrientacaosDisponiveis { get; }
        List<StatusXML> XmlsDisponiveis { get; }

        BaseDocAux BaseDoc { get; }

        bool IsExist_Evento { get; }

        List<BlocoBase> Bloco_Todos(Modelo.DanfeViewModel viewModel);
        BlocoBase Bloco_Canhoto(Modelo.DanfeViewModel viewModel);
        ElementoBase Bloco_Produtos(Modelo.DanfeViewModel viewModel);
        ElementoBase Bloco_Eventos(Modelo.DanfeViewModel viewModel);

        Modelo.DanfeViewModel ReadXml(string xml);
        string Xml(StatusXML status);
    }
}
