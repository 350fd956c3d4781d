/*
 * Checks XmlHandler and the day log of Utility_Events. The XML tests serialize an NF-e event that
 * contains non-ASCII text, read it back, and strip the namespaces from an NFS-e request. The log
 * tests write two entries for today into the real log folder and read them back through the viewer
 * methods. A last test checks how GetDatesFolders turns a date range into ddMMyyyy folder names.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using Xunit;

namespace FenteDex.Framework.InfraStandard.Tests
{
    /// <summary>
    /// The root element is evento in the NF-e namespace; versao is an attribute, while the key and
    /// the correction text are child elements.
    /// </summary>
    [XmlRoot("evento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class EventoXml
    {
        [XmlAttribute("versao")] public string Versao { get; set; }
        [XmlElement("chNFe")] public string Chave { get; set; }
        [XmlElement("xCorrecao")] public string Correcao { get; set; }
    }

    public class XmlAndLogTests
    {
        [Fact]
        public void XmlHandler_round_trips_a_fiscal_document_without_BOM()
        {
            // A 44-character key and a text containing ç test both length and encoding in the
            // round trip.
            var evento = new EventoXml { Versao = "1.00", Chave = new string('3', 44), Correcao = "Endereço de entrega" };

            var xml = XmlHandler.DoSerializer(evento, "http://www.portalfiscal.inf.br/nfe");
            var back = (EventoXml)XmlHandler.UnSerializer(xml, typeof(EventoXml));

            // The first character must be '<', so no byte order mark comes before the XML.
            Assert.StartsWith("<", xml);
            Assert.Contains("<chNFe>" + evento.Chave + "</chNFe>", xml);
            Assert.Equal(evento.Versao, back.Versao);
            Assert.Equal(evento.Correcao, back.Correcao);
        }

        /// <summary>
        /// The service writes its day log as JSON under EventsLogs/ddMMyyyy and the log viewer lists
        /// the day folders and reads the file back.
        /// </summary>
        [Fact]
        public void Service_log_is_written_and_read_back_by_the_viewer()
        {
            var today = DateTime.Now;
            // A one-day range gives a single folder name, the one today's log is written into.
            var dayFolder = Utility_Events.GetDatesFolders(today, today).Single();
            var file = Path.Combine(Utility_Events.PathLogs, dayFolder, "SATCLIENT.json");
            // Removing today's file first lets the count of exactly two entries below hold across
            // repeated runs.
            if (File.Exists(file)) File.Delete(file);

            Utility_Events.SavePathLogs("Lote 42 enviado", "T1", enum_ServiceOrApp.App_Sat, enum_Notification.Info, "Enviar");
            Utility_Events.SavePathLogs("Rejeição 539", "T1", enum_ServiceOrApp.App_Sat, enum_Notification.Erro, "Retorno");

            Assert.Contains(Utility_Events.GetPathsLogs(), f => f.Dir.Name == dayFolder);
            var logs = Utility_Events.GetContentFile(file).lista;
            Assert.Equal(2, logs.Count);
            // Each stored entry joins the method name, "()", a blank line and the message.
            Assert.Equal("Enviar()\n\nLote 42 enviado", logs[0].sEvento);
            Assert.Equal(enum_Notification.Info, logs[0].eNotification);
            Assert.Equal(enum_Notification.Error, logs[1].eNotification);
            Assert.Equal("T1", logs[1].sThread);
        }

        /// <summary>
        /// The NFS-e request is stored after its namespaces are stripped; the Id of a parent
        /// element must stay.
        /// </summary>
        [Fact]
        public void RemoveAllNamespaces_keeps_attributes_of_parent_elements()
        {
            // The Id sits on an element nested two levels below the root that declares the default
            // namespace.
            var xml = "<GerarNfseEnvio xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Rps>"
                + "<InfDeclaracaoPrestacaoServico Id=\"R42\"><Competencia>2024-03-10</Competencia></InfDeclaracaoPrestacaoServico>"
                + "</Rps></GerarNfseEnvio>";

            var result = XmlHandler.RemoveAllNamespaces(xml);

            // The attribute and its value must survive, while every xmlns declaration must be
            // gone.
            Assert.Contains("<InfDeclaracaoPrestacaoServico Id=\"R42\">", result);
            Assert.DoesNotContain("xmlns", result);
        }

        [Fact]
        public void GetDatesFolders_lists_each_day_across_a_month_end()
        {
            // Times of day are ignored: 30 Jan 18:00 to 1 Feb 08:00 still yields three folders
            // across the month end, and an end before the start yields none.
            Assert.Equal(new[] { "30012024", "31012024", "01022024" },
                Utility_Events.GetDatesFolders(new DateTime(2024, 1, 30, 18, 0, 0), new DateTime(2024, 2, 1, 8, 0, 0)));
            Assert.Empty(Utility_Events.GetDatesFolders(new DateTime(2024, 2, 2), new DateTime(2024, 2, 1)));
        }
    }
}
