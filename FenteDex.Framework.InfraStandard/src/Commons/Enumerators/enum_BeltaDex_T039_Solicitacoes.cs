/*
 * Request kinds numbered 0 to 10 in explicit order. enum_DFe_T039 carries the same names and
 * values, so a change here needs the same change there.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_BeltaDex_T039_Solicitacoes
    {
        ConsultaCadastro_Cliente = 0,
        ConsultaCadastro_Produto = 1,
        ConsultaCadastro_Produtos_DosSubGrupoEmMassa = 2,
        ConsultaCadastro_Produtos_E_SubGrupos_DosSubGrupoEmMassa = 3,
        ConsultaCadastroGrupoSubGrupo = 4,
        ConsultaAndSalvaProdutosEmMassa = 5,
        EnvioEmail_Vendas = 6,
        EnvioEmail_Faturas = 7,
        ConsultaCep = 8,
        ImpressaoViaESCPOS = 9,
        GerarImpressaoViaESCPOS = 10
    }
}
