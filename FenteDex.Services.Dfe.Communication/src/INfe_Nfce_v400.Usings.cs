using System.Xml.Linq;

using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.Model;

using FenteDex.Framework.InfraStandard.Model;
using T12 = FenteDex.Framework.InfraStandard.Model.T012_ImagemDosMeiosDeTrocoUtilizados;

using BaseType = FenteDex.Framework.InfraStandard.Commons.Extensions.strings;
using BaseForm = FenteDex.Framework.InfraStandard.Commons.Extensions.strings;

using static FenteDex.Framework.DFe.Documento;

#pragma warning disable IDE1006 // Estilos de Nomenclatura
#pragma warning disable CS0162 // Foi detectado o código inacessível

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce_v400 : ServiceController, IDocumento
    {
    }
}
