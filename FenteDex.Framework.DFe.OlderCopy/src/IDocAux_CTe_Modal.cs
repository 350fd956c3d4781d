/*
 * Adds the modal-specific block at the page base, with a header that ends in the modal name. Only
 * modal codes outside the listed CTeModeTransporte cases get a row: the company RNTRC next to a
 * fixed statement about road-transport legislation.
 */
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        /// <summary>
        /// Classe do Bloco do Informações Modal
        /// </summary>
        private class CTe_BlocoModal : BlocoBase
        {
            #region Propriedades

            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Base;
                }
            }

            public override string Cabecalho
            {
                get
                {
                    return "INFORMAÇÕES ESPECÍFICAS DO MODAL " + ViewModel.Vm_CTe.Modal;
                }
            }

            #endregion

            #region Construtores

            public CTe_BlocoModal(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // IdModal is parsed as an integer, so "01" becomes 1, and a non-numeric IdModal
                // throws FormatException. Each listed modal adds nothing here.
                switch (int.Parse(viewModel.Vm_CTe.IdModal))
                {
                    case (int)CTeModeTransporte.Aquaviario:
                        break;
                    case (int)CTeModeTransporte.Aereo:
                        break;
                    case (int)CTeModeTransporte.Ferroviario:
                        break;
                    case (int)CTeModeTransporte.Dutoviario:
                        break;
                    case (int)CTeModeTransporte.Multimodal:
                        break;
                    default:
                        // RNTC comes from CTe_ReadXml.Modal, which fills it under the same default
                        // branch. The two fields get widths 15 and 0, and the second has an empty
                        // label.
                        AdicionarLinhaCampos()
                          .ComCampo("RNTRC DA EMPRESA", ViewModel.Vm_CTe.RNTC, AlinhamentoHorizontal.Esquerda)
                          .ComCampo(string.Empty, "ESTE CONHECIMENTO DE TRANSPORTE ATENDE À LEGISLAÇÃO DE TRANSPORTE RODOVIÁRIO EM VIGOR.", AlinhamentoHorizontal.Esquerda)
                          .ComLarguras(15f, 0f);
                        break;
                }
            }

            #endregion
        }
    }
}
