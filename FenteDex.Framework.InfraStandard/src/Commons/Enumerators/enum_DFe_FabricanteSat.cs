/*
 * Lists the SAT device makers, each with a display label and the names of its driver file and
 * config file; Nenhum has only a label, and ATV_Care has an empty config name.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DFe_FabricanteSat
    {
        [DLLVersionAtt(Display = "Nenhum")]
        Nenhum = 0,
        [DLLVersionAtt(Display = "Bematech", FileName = "SAT_Bematech.dll", FileConfig = "bemasat.xml")]
        Bematech = 1,
        [DLLVersionAtt(Display = "Daruma", FileName = "SAT_Daruma.dll", FileConfig = "sat.ini")]
        Daruma = 2,
        [DLLVersionAtt(Display = "ATV Care", FileName = "SAT_AtvCare.dll", FileConfig = "")]
        ATV_Care = 3,
    }
}
