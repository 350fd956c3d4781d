/*
 * Lays out the receiver ("Recebedor") section from ViewModel.Vm_CTe.Recebedor, using the same
 * three-row arrangement as the shipper block. The rows are the legal name with municipality/UF and
 * CEP, then the full address without CEP, then the CPF/CNPJ, state registration, country and
 * phone. The constructor does all the work and hands one vertical stack of rows to the block's
 * main stack.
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
        private class CTe_BlocoRecebedor : BlocoBase
        {
            #region Propriedades

            public override string Cabecalho
            {
                get
                {
                    return "Recebedor";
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

            public CTe_BlocoRecebedor(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // Recebedor is optional, and when it is absent the block is left without lines; the sample
                // XML has none.
                EmpresaViewModel rec = ViewModel.Vm_CTe.Recebedor;
                if (rec == null)
                    return;

                // Fields are three smaller than LinhaCampos.AlturaPadrão inside 3.5-high rows, and
                // each ComElemento result is kept and extended by the next call.
                FlexibleLine linha1_Principal = new FlexibleLine()
                {
                    Height = 3.5f
                }
                .ComElemento(new CampoAlinhadoSemBorda("Razão Social", rec.RazaoSocial, Estilo, AlinhamentoHorizontal.Esquerda)
                          { Height = LinhaCampos.AlturaPadrão - 3 });

                FlexibleLine linha1 = linha1_Principal.ComElemento(
                new CampoAlinhadoSemBorda("Município", rec.Municipio + "/" + rec.EnderecoUf, Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 });
                // The widths 0, 26 and 11 map one-to-one onto Razão Social, Município and CEP, in
                // the order they were added.
                FlexibleLine linha1_1 = linha1.ComElemento(
                new CampoAlinhadoSemBorda("CEP", Formatador.FormatarCEP(rec.EnderecoCep), Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 }).ComLarguras(0f, 26f, 11f);


                // The address row has a single field, so ComLarguras gets a single width.
                FlexibleLine linha2 = new FlexibleLine()
                {
                    Height = 3.5f
                }.ComElemento(new CampoAlinhadoSemBorda("Endereço", rec.EnderecoLinhaCompletoSemCep_SemRegiao, Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 }).ComLarguras(0);

                FlexibleLine linha3 = new FlexibleLine()
                {
                    Height = 3.5f
                }
                .ComElemento(new CampoAlinhadoSemBorda("Cpf/Cnpj", Formatador.FormatarCpfCnpj(rec.CnpjCpf), Estilo, AlinhamentoHorizontal.Esquerda)
                          { Height = LinhaCampos.AlturaPadrão - 3 });

                FlexibleLine linha3_1 = linha3.ComElemento(
                new CampoAlinhadoSemBorda("Insc. Estadual", rec.Ie, Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 });

                // The reader fills Pais with "Brasil" when the address has no country name. With
                // no address at all, the reader leaves Pais unset.
                FlexibleLine linha3_2 = linha3_1.ComElemento(
                new CampoAlinhadoSemBorda("Pais", rec.Pais, Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 });

                // Widths 0, 24, 16 and 18 go to Cpf/Cnpj, Insc. Estadual, Pais and Fone, in that
                // order.
                FlexibleLine linha3_3 = linha3_2.ComElemento(
                new CampoAlinhadoSemBorda("Fone", Formatador.FormatarTelefone(rec.Telefone), Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 }).ComLarguras(0f, 24f, 16f, 18f);

                // The rows enter their own stack before that stack is added once to
                // MainVerticalStack.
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
