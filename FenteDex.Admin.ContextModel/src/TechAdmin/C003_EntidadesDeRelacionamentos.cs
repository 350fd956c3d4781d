/*
 * Holds one row of C003_EntidadesDeRelacionamentos as a plain object: scalar columns first,
 * nullable where a column may be empty, then single references and collections of other row types.
 * The constructor fills every collection with an empty HashSet, so callers can add or enumerate at
 * once, while the references start null. All navigations are virtual, so a subclass can override
 * them. No member validates or links values; flags, dates and keys are each set on their own.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Table C003_EntidadesDeRelacionamentos (clients, suppliers, employees and partners), as C003Configuration maps it;
    /// column types as the same table in 047 (C003_Entity).
    /// </summary>
    public class C003_EntidadesDeRelacionamentos
    {
        /// <summary>
        /// Each collection gets its own new empty HashSet, so a fresh instance has no null
        /// collection. References and nullable columns stay null, and value-type columns keep their
        /// defaults.
        /// </summary>
        public C003_EntidadesDeRelacionamentos()
        {
            // The element type here is this same class, so together with the
            // C003_EntidadesDeRelacionamentos_Filhos reference one instance can reach others of
            // its own type.
            C003_EntidadesDeRelacionamentosFilhos = new HashSet<C003_EntidadesDeRelacionamentos>();
            C011_ErrorManager = new HashSet<C011_ErrorManager>();
            // C013_WSSugestoes_Cliente and C013_WSSugestoes_Funcionario share an element type but
            // are separate sets; adding an item to one does not add it to the other. The same
            // holds for the paired C022, C023, C024, C026, T013 and T018 collections.
            C013_WSSugestoes_Cliente = new HashSet<C013_WSSugestoes>();
            C013_WSSugestoes_Funcionario = new HashSet<C013_WSSugestoes>();
            C014_Empresa = new HashSet<C014_Empresa>();
            // C015_Matriz holds C015_Holding items, apart from the single C015_Holding reference,
            // which goes with the Guid C015_ID.
            C015_Matriz = new HashSet<C015_Holding>();
            C022_Abastecimentos_Funcionario = new HashSet<C022_Abastecimentos>();
            C022_Abastecimentos_Posto = new HashSet<C022_Abastecimentos>();
            C023_Vistorias_Condutor = new HashSet<C023_Vistorias>();
            C023_Vistorias_Responsavel = new HashSet<C023_Vistorias>();
            C024_Revisoes_Fornecedor = new HashSet<C024_Revisoes>();
            C024_Revisoes_Responsavel = new HashSet<C024_Revisoes>();
            C025_Multas = new HashSet<C025_Multas>();
            C026_ControleVeiculos_Condutor = new HashSet<C026_ControleVeiculos>();
            C026_ControleVeiculos_Responsavel = new HashSet<C026_ControleVeiculos>();
            C033_BaseConhecimento = new HashSet<C033_BaseConhecimento>();
            C038_ContatoResponsavels = new HashSet<C038_ContatoResponsavel>();
            C041_Conexao = new HashSet<C041_Conexao>();
            C044_RecursosTPPlusVersionamento = new HashSet<C044_RecursosTPPlusVersionamento>();
            L004_DownloadQueue = new HashSet<L004_DownloadQueue>();
            L005_ReleaseTelemetry = new HashSet<L005_ReleaseTelemetry>();
            R001_Enderecos_EntidadesDeRelacimentos = new HashSet<R001_Enderecos_EntidadesDeRelacimentos>();
            R004_EntidadesDeRelacionamentos_SoftwaresComercializados = new HashSet<R004_EntidadesDeRelacionamentos_SoftwaresComercializados>();
            R008_ER_SC_Modules = new HashSet<R008_ER_SC_Modules>();
            R014_TitulosXClienteXSoftware = new HashSet<R014_TitulosXClienteXSoftware>();
            S002_Auditoria = new HashSet<S002_Auditoria>();
            S013_CartaoIdentifid_Malote = new HashSet<S013_CartaoIdentifid_Malote>();
            S016_Sistema_Status = new HashSet<S016_Sistema_Status>();
            S018_Backup_Restore_Clientes = new HashSet<S018_Backup_Restore_Clientes>();
            S022_RelatorioGalonamento = new HashSet<S022_RelatorioGalonamento>();
            S023_Equipamentos = new HashSet<S023_Equipamento>();
            S024_RelatorioPreco = new HashSet<S024_RelatorioPreco>();
            T003_Titulos_Usuario = new HashSet<T003_Titulos>();
            T006_DispositivoAutorizado = new HashSet<T006_DispositivoAutorizado>();
            T007_AtendimentosSuporte = new HashSet<T007_AtendimentosSuporte>();
            T008_Sms_EnviadosRecebidos = new HashSet<T008_Sms_EnviadosRecebidos>();
            T009_Extrato_Sms = new HashSet<T009_Extrato_Sms>();
            T010_AtendimentoObservacoes = new HashSet<T010_AtendimentoObservacoes>();
            T013_SolicitacoesDesenvolvimento_Funcionarios = new HashSet<T013_SolicitacoesDesenvolvimento>();
            T013_SolicitacoesDesenvolvimento_Clientes = new HashSet<T013_SolicitacoesDesenvolvimento>();
            T014_SobreDesenvolvimento = new HashSet<T014_SobreDesenvolvimento>();
            T018_Faturamento_Cliente = new HashSet<T018_Faturamento>();
            T018_Faturamento_Funcionario = new HashSet<T018_Faturamento>();
            T020_Ligacoes = new HashSet<T020_Ligacoes>();
        }

        /// <summary>
        /// Non-nullable int, so a new instance reads 0 until a value is assigned.
        /// </summary>
        public int C003_ID { get; set; }

        /// <summary>
        /// No length attribute is declared on this property, so this class itself sets no limit on
        /// the text.
        /// </summary>
        public string C003_CNPJ_CPF { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value reads DateTime.MinValue rather than null.
        /// </summary>
        public DateTime C003_DataCadastro { get; set; }

        /// <summary>
        /// Nullable, unlike C003_DataCadastro. Nothing here sets it when C003_IsDesativado changes,
        /// or clears the flag when this date changes.
        /// </summary>
        public DateTime? C003_DataDesativacao { get; set; }

        public string C003_EMail { get; set; }

        public string C003_FAX { get; set; }

        public string C003_HomePage { get; set; }

        public string C003_IE { get; set; }

        /// <summary>
        /// C003_IsCliente, C003_IsFornecedor, C003_IsFuncionario and C003_IsParceiro are separate
        /// bools, each false by default, so one row may have several of them set, or none.
        /// </summary>
        public bool C003_IsCliente { get; set; }

        public bool C003_IsDesativado { get; set; }

        public bool C003_IsFornecedor { get; set; }

        public bool C003_IsFuncionario { get; set; }

        public bool C003_IsInadimplente { get; set; }

        public bool C003_IsParceiro { get; set; }

        public string C003_Messenger { get; set; }

        public string C003_MotivoDesativacao { get; set; }

        public string C003_Nome { get; set; }

        public string C003_NomeContato { get; set; }

        public string C003_Observacao { get; set; }

        public string C003_RazaoSocial { get; set; }

        public string C003_RG { get; set; }

        public string C003_Senha { get; set; }

        public string C003_Telefone1 { get; set; }

        public string C003_Telefone2 { get; set; }

        public string C003_Telefone3 { get; set; }

        /// <summary>
        /// C003_IsArquivoMorto and C003_LocalArquivo are independent; the flag can be true with a
        /// null location, or false with one.
        /// </summary>
        public bool C003_IsArquivoMorto { get; set; }

        public string C003_LocalArquivo { get; set; }

        /// <summary>
        /// This flag, C003_URL_Servidor_Mobile and C003_Porta_Servidor_Mobile are set
        /// independently. The port is nullable, so a URL may be stored without one.
        /// </summary>
        public bool C003_UtilizarUrlMobileDefinida { get; set; }

        public string C003_URL_Servidor_Mobile { get; set; }

        public int? C003_Porta_Servidor_Mobile { get; set; }

        public bool C003_IsSuporteSobDemanda { get; set; }

        /// <summary>
        /// All three C003_Dfe* columns are nullable, so null means nothing was recorded, which is
        /// distinct from 0 pending, a minimum date or false.
        /// </summary>
        public int? C003_DfeQtdePendente { get; set; }

        public DateTime? C003_DfeUltimaComunicacao { get; set; }

        public bool? C003_DfeIsBloqueio { get; set; }

        public int? C003_CRT { get; set; }

        public bool C003_IndividualizarProdutos { get; set; }

        /// <summary>
        /// C003_CertificadoNoBanco and C003_IsAutomacao are bool? with three states: null, false
        /// and true. A plain if on them will not compile, so read them through a null check or
        /// GetValueOrDefault.
        /// </summary>
        public bool? C003_CertificadoNoBanco { get; set; }

        public DateTime? C003_VencimentoCertificado { get; set; }

        public bool? C003_IsAutomacao { get; set; }

        public int? C003_AutomacaoModelo { get; set; }

        public string C003_AutomacaoTipoComunicacao { get; set; }

        public int? C003_ID_ResponsavelComercial { get; set; }

        /// <summary>
        /// Besides C003_ID, this is the only non-nullable int key column, so every instance carries
        /// a value, 0 when unset. C012_ID through C035_IDContaBancaria, AX001_Id and TpPlus_ID may
        /// be null.
        /// </summary>
        public int C004_ID { get; set; }

        public int? C012_ID { get; set; }

        /// <summary>
        /// A Guid?, unlike the int? key columns around it.
        /// </summary>
        public Guid? C015_ID { get; set; }

        public int? C020_ID { get; set; }

        public int? C027_ID { get; set; }

        public int? C035_IDContaBancaria { get; set; }

        public int? AX001_Id { get; set; }

        /// <summary>
        /// Like C003_ID_ResponsavelComercial and C003_ProvedorEmail, this int? has no navigation
        /// property in this class.
        /// </summary>
        public int? TpPlus_ID { get; set; }

        public int? C003_ProvedorEmail { get; set; }

        /// <summary>
        /// A single reference of this class's own type, kept apart from the
        /// C003_EntidadesDeRelacionamentosFilhos collection; it starts null.
        /// </summary>
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Filhos { get; set; }

        public virtual C004_GruposDeRelacionamento C004_GruposDeRelacionamento { get; set; }

        public virtual C012_PlanosDeContas C012_PlanosDeContas { get; set; }

        public virtual C015_Holding C015_Holding { get; set; }

        public virtual C020_ServidoresBackupCloud C020_ServidoresBackupCloud { get; set; }

        public virtual C027_BandeirasPostos C027_BandeirasPostos { get; set; }

        public virtual C035_ContasBancarias C035_ContasBancarias { get; set; }

        public virtual AX001_RamosAtividade AX001_RamosAtividade { get; set; }

        /// <summary>
        /// C009_SobreLogin, C010_SobreFuncionarios, C016_SobrePortaleEntidades,
        /// L001_EntityHostAddress and R003_SobreResponsaveis_EntidadesDeRelacionamentos have no
        /// matching ID column in this class. By contrast, C004_GruposDeRelacionamento through
        /// AX001_RamosAtividade each have one by name. All of them start null.
        /// </summary>
        public virtual C009_SobreLogin C009_SobreLogin { get; set; }

        public virtual C010_SobreFuncionarios C010_SobreFuncionarios { get; set; }

        public virtual C016_SobrePortaleEntidades C016_SobrePortaleEntidades { get; set; }

        public virtual L001_EntityHostAddress L001_EntityHostAddress { get; set; }

        public virtual R003_SobreResponsaveis_EntidadesDeRelacionamentos R003_SobreResponsaveis_EntidadesDeRelacionamentos { get; set; }

        /// <summary>
        /// The collection setters are public, so code may replace a set with another collection, or
        /// with null, after construction. The constructor's empty sets only hold until that
        /// happens.
        /// </summary>
        public virtual ICollection<C003_EntidadesDeRelacionamentos> C003_EntidadesDeRelacionamentosFilhos { get; set; }

        public virtual ICollection<C011_ErrorManager> C011_ErrorManager { get; set; }

        public virtual ICollection<C013_WSSugestoes> C013_WSSugestoes_Cliente { get; set; }

        public virtual ICollection<C013_WSSugestoes> C013_WSSugestoes_Funcionario { get; set; }

        public virtual ICollection<C014_Empresa> C014_Empresa { get; set; }

        public virtual ICollection<C015_Holding> C015_Matriz { get; set; }

        public virtual ICollection<C022_Abastecimentos> C022_Abastecimentos_Funcionario { get; set; }

        public virtual ICollection<C022_Abastecimentos> C022_Abastecimentos_Posto { get; set; }

        public virtual ICollection<C023_Vistorias> C023_Vistorias_Condutor { get; set; }

        public virtual ICollection<C023_Vistorias> C023_Vistorias_Responsavel { get; set; }

        public virtual ICollection<C024_Revisoes> C024_Revisoes_Fornecedor { get; set; }

        public virtual ICollection<C024_Revisoes> C024_Revisoes_Responsavel { get; set; }

        public virtual ICollection<C025_Multas> C025_Multas { get; set; }

        public virtual ICollection<C026_ControleVeiculos> C026_ControleVeiculos_Condutor { get; set; }

        public virtual ICollection<C026_ControleVeiculos> C026_ControleVeiculos_Responsavel { get; set; }

        public virtual ICollection<C033_BaseConhecimento> C033_BaseConhecimento { get; set; }

        public virtual ICollection<C038_ContatoResponsavel> C038_ContatoResponsavels { get; set; }

        public virtual ICollection<C041_Conexao> C041_Conexao { get; set; }

        public virtual ICollection<C044_RecursosTPPlusVersionamento> C044_RecursosTPPlusVersionamento { get; set; }

        public virtual ICollection<L004_DownloadQueue> L004_DownloadQueue { get; set; }

        public virtual ICollection<L005_ReleaseTelemetry> L005_ReleaseTelemetry { get; set; }

        public virtual ICollection<R001_Enderecos_EntidadesDeRelacimentos> R001_Enderecos_EntidadesDeRelacimentos { get; set; }

        public virtual ICollection<R004_EntidadesDeRelacionamentos_SoftwaresComercializados> R004_EntidadesDeRelacionamentos_SoftwaresComercializados { get; set; }

        public virtual ICollection<R008_ER_SC_Modules> R008_ER_SC_Modules { get; set; }

        public virtual ICollection<R014_TitulosXClienteXSoftware> R014_TitulosXClienteXSoftware { get; set; }

        public virtual ICollection<S002_Auditoria> S002_Auditoria { get; set; }

        public virtual ICollection<S013_CartaoIdentifid_Malote> S013_CartaoIdentifid_Malote { get; set; }

        public virtual ICollection<S016_Sistema_Status> S016_Sistema_Status { get; set; }

        public virtual ICollection<S018_Backup_Restore_Clientes> S018_Backup_Restore_Clientes { get; set; }

        public virtual ICollection<S022_RelatorioGalonamento> S022_RelatorioGalonamento { get; set; }

        public virtual ICollection<S023_Equipamento> S023_Equipamentos { get; set; }

        public virtual ICollection<S024_RelatorioPreco> S024_RelatorioPreco { get; set; }

        public virtual ICollection<T003_Titulos> T003_Titulos_Usuario { get; set; }

        public virtual ICollection<T006_DispositivoAutorizado> T006_DispositivoAutorizado { get; set; }

        public virtual ICollection<T007_AtendimentosSuporte> T007_AtendimentosSuporte { get; set; }

        public virtual ICollection<T008_Sms_EnviadosRecebidos> T008_Sms_EnviadosRecebidos { get; set; }

        public virtual ICollection<T009_Extrato_Sms> T009_Extrato_Sms { get; set; }

        public virtual ICollection<T010_AtendimentoObservacoes> T010_AtendimentoObservacoes { get; set; }

        public virtual ICollection<T013_SolicitacoesDesenvolvimento> T013_SolicitacoesDesenvolvimento_Funcionarios { get; set; }

        public virtual ICollection<T013_SolicitacoesDesenvolvimento> T013_SolicitacoesDesenvolvimento_Clientes { get; set; }

        public virtual ICollection<T014_SobreDesenvolvimento> T014_SobreDesenvolvimento { get; set; }

        public virtual ICollection<T018_Faturamento> T018_Faturamento_Cliente { get; set; }

        public virtual ICollection<T018_Faturamento> T018_Faturamento_Funcionario { get; set; }

        /// <summary>
        /// This is the last collection. Any collection added here also needs a matching HashSet
        /// line in the constructor, or it starts null.
        /// </summary>
        public virtual ICollection<T020_Ligacoes> T020_Ligacoes { get; set; }
    }
}
