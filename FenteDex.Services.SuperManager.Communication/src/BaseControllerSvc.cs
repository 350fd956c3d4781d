/*
 * Adds to the base controller a lazily created protocol object for one automation device. It is
 * configured from the database on first access and cached in a field until it is replaced through
 * the setter.
 */
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Model;
using System.Linq;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Services.SuperManager.Communication
{
    public class BaseControllerSvc: BaseController
    {
        public enum TypeRefreshCards
        {
            AssociationBout = 1,
            UnassociationFunctionary = 2,
            defaultCards = 3
        }
        public const int ConstQtdeMinutosErro = 10;
        public C027_Automacoes SettingsPlacar { get; set; }
        private Protocolo_Placar _controlePlacar;
        public Protocolo_Placar ControllerPlacar
        {
            get
            {
                // Only an access that finds no cached instance queries the database. If no
                // matching automation row exists, the getter returns null and the next access
                // queries again.
                if (_controlePlacar == null)
                {
                    using (var db = GetContextModel(enum_NotMappedEFCore.readOnly, false))
                    {
                        var settingPlacar = db.C027_Automacoes.Where(a => a.C027_IdTipoAutomacao == (int)enum_Automacao_Tipo.PlacarEletronico).FirstOrDefault();
                        if (settingPlacar != null)
                        {
                            _controlePlacar = new Communication.Protocolo_Placar();
                            var ip = settingPlacar.C027_HostAddress;
                            // A port of zero or less in the settings falls back to 12212.
                            var port = settingPlacar.C027_Porta > 0 ? settingPlacar.C027_Porta : 12212;

                            _controlePlacar.OpenPorts(port, ip);
                        }
                    }
                }

                return _controlePlacar;
            }
            set
            {
                _controlePlacar = value;
            }
        }
    }
}
