/*
 * Builds the recipient block from Vm_CTe.Destinatario as three borderless rows. The first holds
 * company name, municipality/UF and CEP. The second holds the full address. The third holds
 * CPF/CNPJ, state registration, country and phone. CTe_ReadXml replaces Destinatario only when the
 * XML carries a recipient.
 */
using org.pdfclown.documents;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        private class CTe_BlocoDestinatario : BlocoBase
        {
            #region Propriedades

            public override string Cabecalho
            {
                get
                {
                    return "Destinatario";
                }
            }

            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Topo;
                }
            }

            #endregion

            #region Contrutores

            public CTe_BlocoDestinatario(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // Destinatario must be set when this block is built, because every field below
                // reads from it.
                EmpresaViewModel dest = ViewModel.Vm_CTe.Destinatario;

                // Each row is 3.5 high, while each field inside asks for AlturaPadrão − 3.
                FlexibleLine linha1_Principal = new FlexibleLine()
                {
                    Height = 3.5f
                }
                .ComElemento(new CampoAlinhadoSemBorda("Razão Social", dest.RazaoSocial, Estilo, AlinhamentoHorizontal.Esquerda)
                          { Height = LinhaCampos.AlturaPadrão - 3 });

                // Each ComElemento call continues the chain started above. Only the last reference
                // of each chain (linha1_1, linha2, linha3_3) is added to the stack, after
                // ComLarguras has set its widths.
                FlexibleLine linha1 = linha1_Principal.ComElemento(
                new CampoAlinhadoSemBorda("Município", dest.Municipio + "/" + dest.EnderecoUf, Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 });
                // Widths are 0 for the name, 26 for the municipality and 11 for the CEP; the
                // municipality reads as "Municipio/UF".
                FlexibleLine linha1_1 = linha1.ComElemento(
                new CampoAlinhadoSemBorda("CEP", Formatador.FormatarCEP(dest.EnderecoCep), Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 }).ComLarguras(0f, 26f, 11f);


                // The address comes from EnderecoLinhaCompletoSemCep_SemRegiao, in a single field
                // with width 0.
                FlexibleLine linha2 = new FlexibleLine()
                {
                    Height = 3.5f
                }.ComElemento(new CampoAlinhadoSemBorda("Endereço", dest.EnderecoLinhaCompletoSemCep_SemRegiao, Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 }).ComLarguras(0);

                FlexibleLine linha3 = new FlexibleLine()
                {
                    Height = 3.5f
                }
                .ComElemento(new CampoAlinhadoSemBorda("Cpf/Cnpj", Formatador.FormatarCpfCnpj(dest.CnpjCpf), Estilo, AlinhamentoHorizontal.Esquerda)
                          { Height = LinhaCampos.AlturaPadrão - 3 });

                FlexibleLine linha3_1 = linha3.ComElemento(
                new CampoAlinhadoSemBorda("Insc. Estadual", dest.Ie, Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 });

                FlexibleLine linha3_2 = linha3_1.ComElemento(
                new CampoAlinhadoSemBorda("Pais", dest.Pais, Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 });

                // The phone goes through Formatador.FormatarTelefone, and the four fields get
                // widths 0, 24, 16 and 18. Pais holds Brasil when the XML address had no country
                // name.
                FlexibleLine linha3_3 = linha3_2.ComElemento(
                new CampoAlinhadoSemBorda("Fone", Formatador.FormatarTelefone(dest.Telefone), Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 }).ComLarguras(0f, 24f, 16f, 18f);

                // The rows are stacked in order, and the stack is the block's only content.
                VerticalStack bLinhas = new VerticalStack();

                bLinhas.Add(linha1_1);
                bLinhas.Add(linha2);
                bLinhas.Add(linha3_3);

                MainVerticalStack.Add(bLinhas);
            }

            #endregion
        }
    }
}
