namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Values are explicit and contiguous from 0 to 14. ConsultaCadastro_Cliente, being 0, is also
    /// what an unset field holds.
    /// </summary>
    public enum enum_BeltaDex_T039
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
        GerarImpressaoViaESCPOS = 10,
        EnvioEmail_Boletos = 11,
        EnvioEmail_DFe = 12,
        EnvioEmail_Suporte = 13,
        EnvioEmail_FenteDex = 14,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        SolicitarComandoEscPos = GerarImpressaoViaESCPOS,
    }
}
