/*
 * Carries a document's type, its CPF or CNPJ, and its series-and-number as plain strings.
 */
namespace FenteDex.Framework.DFe.Modelo
{
    public class DocumentoViewModel
    {
        public string TipoDocumento { get; set; }

        public string CpfCnpj { get; set; }

        public string SerieNumeroDoc { get; set; }
    }
}
