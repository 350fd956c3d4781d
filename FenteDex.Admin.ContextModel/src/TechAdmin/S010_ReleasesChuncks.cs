/*
 * Entity for one row of S010_ReleasesChuncks. It is keyed by S005_Id plus S010_Id and points back
 * to its parent S005_Releases_Anexos row.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S010_ReleasesChuncks
    {
        public int S005_Id { get; set; }
        public int S010_Id { get; set; }
        public long S010_Posicao { get; set; }
        public byte[] S010_Dados { get; set; }
        public long S010_PosicaoChunck { get; set; }
    
        public virtual S005_Releases_Anexos S005_Releases_Anexos { get; set; }
    }
}
