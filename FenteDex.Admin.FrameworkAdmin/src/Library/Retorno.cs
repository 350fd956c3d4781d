/*
 * Plain record of type and action characters, a number, the text checksummed, and its checksum.
 */
namespace FenteDex.Admin.FrameworkAdmin.Library
{
    public class Retorno
    {
        public char Type { get; set; }
        public char Action { get; set; }
        public string NumberForChecksum { get; set; }
        public string Number { get; set; }
        public string Checksum { get; set; }

    }
}
