/*
 * List of municipalities for XmlSerializer: the root is ListaMunicipios, and each Cidades is a
 * repeated Municipios element with no wrapper, holding ibge, UF and Cidade children named after
 * the properties.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.Modelo
{    
    [XmlRoot("ListaMunicipios")]
    public class CidadesViewModel
    {
        [XmlElement("Municipios")]
        public List<Cidades> Municipios {get; set;}
    }
    
    public class Cidades
    {        
        public string ibge { get; set; }

        public string UF { get; set; }

        public string Cidade { get; set; }
    }
}
