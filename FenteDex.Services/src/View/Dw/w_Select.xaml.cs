using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Picks the integrator and operator (or TEF) of a payment among the configured wallets. With
    /// one choice only, it is taken at once and the caller need not show the window.
    /// </summary>
    public partial class w_Select : Window
    {
        public int idTipo { get; private set; }
        public int idOperadora { get; private set; }

        public w_Select(BaseController_Form baseCtrl, List<Proxy_Carteira> carteiras)
        {
            InitializeComponent();
            var opcoes = carteiras.Select(a => new Proxy_ListItem($"{a.Integradora} - {(a.eOperadora != null ? a.Operadora : a.Tef)}", a)).ToList();
            select.comboBoxOperadora.ItemsSource = opcoes;
            if (opcoes.Count == 1)
                Escolhe(carteiras[0]);
            baseCtrl.IsOpenView = true;
            Closed += (s, e) => baseCtrl.IsOpenView = false;
        }

        private void Escolhe(Proxy_Carteira carteira)
        {
            idTipo = (int)(carteira.eIntegradora ?? 0);
            idOperadora = carteira.eOperadora != null ? (int)carteira.eOperadora : (int)(carteira.eTef ?? 0);
        }

        private void Confirmar_Click(object sender, RoutedEventArgs e)
        {
            if ((select.comboBoxOperadora.SelectedItem as Proxy_ListItem)?.Value is Proxy_Carteira carteira)
            {
                Escolhe(carteira);
                Close();
            }
        }

        private void Cancelar_Click(object sender, RoutedEventArgs e) => Close();
    }
}
