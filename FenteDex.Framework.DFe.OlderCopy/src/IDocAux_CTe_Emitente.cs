/*
 * Builds the sender block from Vm_CTe.Remetente in the same three-row borderless layout as the
 * other party blocks: name with municipality/UF and CEP, then the full address, then CPF/CNPJ,
 * state registration, country and phone. CTe_ReadXml replaces Remetente only when the XML has a
 * sender element.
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
        private class CTe_BlocoRemetente : BlocoBase
        {
            #region Propriedades

            public override string Cabecalho
            {
                get
                {
                    return "Remetente";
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

            public CTe_BlocoRemetente(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // Remetente must not be null here; each field below dereferences it.
                EmpresaViewModel rem = ViewModel.Vm_CTe.Remetente;

                // Rows are 3.5 high, and each field in them is given AlturaPadrão − 3.
                FlexibleLine linha1_Principal = new FlexibleLine()
                {
                    Height = 3.5f
                }
                .ComElemento(new CampoAlinhadoSemBorda("Razão Social", rem.RazaoSocial, Estilo, AlinhamentoHorizontal.Esquerda)
                          { Height = LinhaCampos.AlturaPadrão - 3 });

                // The municipality and the CEP are appended to the same chain; only linha1_1, the
                // end of the chain, goes into the stack.
                FlexibleLine linha1 = linha1_Principal.ComElemento(
                new CampoAlinhadoSemBorda("Município", rem.Municipio + "/" + rem.EnderecoUf, Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 });
                // Widths in field order are 0, 26 and 11; the CEP is shown through
                // Formatador.FormatarCEP.
                FlexibleLine linha1_1 = linha1.ComElemento(
                new CampoAlinhadoSemBorda("CEP", Formatador.FormatarCEP(rem.EnderecoCep), Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 }).ComLarguras(0f, 26f, 11f);


                // The full address without CEP or region is shown as one field with width 0.
                FlexibleLine linha2 = new FlexibleLine()
                  {
                      Height = 3.5f
                  }.ComElemento(new CampoAlinhadoSemBorda("Endereço", rem.EnderecoLinhaCompletoSemCep_SemRegiao, Estilo, AlinhamentoHorizontal.Esquerda)
                    { Height = LinhaCampos.AlturaPadrão - 3 }).ComLarguras(0);

                FlexibleLine linha3 = new FlexibleLine()
                {
                    Height = 3.5f
                }
                .ComElemento(new CampoAlinhadoSemBorda("Cpf/Cnpj", Formatador.FormatarCpfCnpj(rem.CnpjCpf), Estilo, AlinhamentoHorizontal.Esquerda)
                          { Height = LinhaCampos.AlturaPadrão - 3 });

                FlexibleLine linha3_1 = linha3.ComElemento(
                new CampoAlinhadoSemBorda("Insc. Estadual", rem.Ie, Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 });

                FlexibleLine linha3_2 = linha3_1.ComElemento(
                new CampoAlinhadoSemBorda("Pais", rem.Pais, Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 });

                // Widths 0, 24, 16 and 18 cover CPF/CNPJ, IE, country and phone. The CPF/CNPJ
                // value is the CNPJ when it is non-blank and otherwise the CPF, as set by
                // Remetente_From.
                FlexibleLine linha3_3 = linha3_2.ComElemento(
                new CampoAlinhadoSemBorda("Fone", Formatador.FormatarTelefone(rem.Telefone), Estilo, AlinhamentoHorizontal.Esquerda)
                { Height = LinhaCampos.AlturaPadrão - 3 }).ComLarguras(0f, 24f, 16f, 18f);

                // The three chains are stacked top to bottom, and the stack is the block's only
                // content.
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
