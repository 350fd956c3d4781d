using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.Spatial;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
	// COMPLEMENTO PARA A CLASSE ALIAS QUE DEFINE A CONFIGURAÇÃO DO MODELO 
	internal class C003Configuration : EntityTypeConfiguration<C003_EntidadesDeRelacionamentos>
	{
		public C003Configuration()
		{
		   //Complemento para o mapeamento da tabela da base de dados
		  ToTable("C003_EntidadesDeRelacionamentos");
		   
		   //Configura o campo da base de dados correspondente a PK
		  HasKey(a => a.C003_ID);
			
		   //Configura a propriedade que mapeia para o respectivo campo da base de dados correspondente a essa tabela.
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_ID).HasColumnName( "C003_ID").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_CNPJ_CPF).HasColumnName( "C003_CNPJ_CPF").HasMaxLength(18);
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_DataCadastro).HasColumnName( "C003_DataCadastro").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_DataDesativacao).HasColumnName( "C003_DataDesativacao").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_EMail).HasColumnName( "C003_EMail").HasMaxLength(500).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_FAX).HasColumnName( "C003_FAX").HasMaxLength(15).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_HomePage).HasColumnName( "C003_HomePage").HasMaxLength(100).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_IE).HasColumnName( "C003_IE").HasMaxLength(20).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_IsCliente).HasColumnName( "C003_IsCliente").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_IsDesativado).HasColumnName( "C003_IsDesativado").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_IsFornecedor).HasColumnName( "C003_IsFornecedor").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_IsFuncionario).HasColumnName( "C003_IsFuncionario").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_IsInadimplente).HasColumnName( "C003_IsInadimplente").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_IsParceiro).HasColumnName( "C003_IsParceiro").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_Messenger).HasColumnName( "C003_Messenger").HasMaxLength(100).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_MotivoDesativacao).HasColumnName( "C003_MotivoDesativacao").HasMaxLength(1000).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_Nome).HasColumnName( "C003_Nome").HasMaxLength(100).IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_NomeContato).HasColumnName( "C003_NomeContato").HasMaxLength(100).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_Observacao).HasColumnName( "C003_Observacao").HasMaxLength(1000).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_RazaoSocial).HasColumnName( "C003_RazaoSocial").HasMaxLength(100).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_RG).HasColumnName( "C003_RG").HasMaxLength(20).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_Senha).HasColumnName( "C003_Senha").HasMaxLength(50).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_Telefone1).HasColumnName( "C003_Telefone1").HasMaxLength(15).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_Telefone2).HasColumnName( "C003_Telefone2").HasMaxLength(15).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_Telefone3).HasColumnName( "C003_Telefone3").HasMaxLength(15).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_IsArquivoMorto).HasColumnName( "C003_IsArquivoMorto").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_LocalArquivo).HasColumnName( "C003_LocalArquivo").HasMaxLength(15).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_UtilizarUrlMobileDefinida).HasColumnName( "C003_UtilizarUrlMobileDefinida").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_URL_Servidor_Mobile).HasColumnName( "C003_URL_Servidor_Mobile").HasMaxLength(50).IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_Porta_Servidor_Mobile).HasColumnName( "C003_Porta_Servidor_Mobile").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_IsSuporteSobDemanda).HasColumnName( "C003_IsSuporteSobDemanda").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_DfeQtdePendente).HasColumnName( "C003_DfeQtdePendente").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_DfeUltimaComunicacao).HasColumnName( "C003_DfeUltimaComunicacao").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_DfeIsBloqueio).HasColumnName( "C003_DfeIsBloqueio").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_CRT).HasColumnName( "C003_CRT").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_IndividualizarProdutos).HasColumnName( "C003_IndividualizarProdutos").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_CertificadoNoBanco).HasColumnName( "C003_CertificadoNoBanco").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_VencimentoCertificado).HasColumnName( "C003_VencimentoCertificado").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_IsAutomacao).HasColumnName( "C003_IsAutomacao").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_AutomacaoModelo).HasColumnName( "C003_AutomacaoModelo").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_AutomacaoTipoComunicacao).HasColumnName( "C003_AutomacaoTipoComunicacao").HasMaxLength(100);
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_ID_ResponsavelComercial).HasColumnName( "C003_ID_ResponsavelComercial").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C004_ID).HasColumnName( "C004_ID").IsRequired();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C012_ID).HasColumnName( "C012_ID").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C015_ID).HasColumnName( "C015_ID").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C020_ID).HasColumnName( "C020_ID").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C027_ID).HasColumnName( "C027_ID").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C035_IDContaBancaria).HasColumnName( "C035_IDContaBancaria").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.AX001_Id).HasColumnName( "AX001_Id").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.TpPlus_ID).HasColumnName( "TpPlus_ID").IsOptional();
			
		   //Configura a propriedade correspondente ao campo da base de dados e aplica as regras de leitura/escrita
		  Property(a => a.C003_ProvedorEmail).HasColumnName( "C003_ProvedorEmail").IsOptional();
		   
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C003_EntidadesDeRelacionamentosFilhos).WithOptional(a => a.C003_EntidadesDeRelacionamentos_Filhos).HasForeignKey(a => a.C003_ID_ResponsavelComercial).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasRequired(a => a.C009_SobreLogin).WithRequiredPrincipal(a => a.C003_EntidadesDeRelacionamentos).WillCascadeOnDelete(true);
		   //Mapeia a proprieadade de relacionamento 
		  HasRequired(a => a.C010_SobreFuncionarios).WithRequiredPrincipal(a => a.C003_EntidadesDeRelacionamentos).WillCascadeOnDelete(true);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C011_ErrorManager).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C013_WSSugestoes_Cliente).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Cliente).HasForeignKey(a => a.C003_ID_Cliente).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C013_WSSugestoes_Funcionario).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Funcionario).HasForeignKey(a => a.C003_ID_Funcionario).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C014_Empresa).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_IDEntidade).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C015_Matriz).WithOptional(a => a.C003_Matriz).HasForeignKey(a => a.C003_ID_Matriz).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasRequired(a => a.C016_SobrePortaleEntidades).WithRequiredPrincipal(a => a.C003_EntidadesDeRelacionamentos).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C022_Abastecimentos_Funcionario).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Funcionario).HasForeignKey(a => a.C003_ID_Funcionario).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C022_Abastecimentos_Posto).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Posto).HasForeignKey(a => a.C003_ID_Posto).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C023_Vistorias_Condutor).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Condutor).HasForeignKey(a => a.C003_ID_Condutor).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C023_Vistorias_Responsavel).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Responsavel).HasForeignKey(a => a.C003_ID_Responsavel).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C024_Revisoes_Fornecedor).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Fornecedor).HasForeignKey(a => a.C003_ID_Fornecedor).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C024_Revisoes_Responsavel).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Responsavel).HasForeignKey(a => a.C003_ID_Responsavel).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C025_Multas).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C026_ControleVeiculos_Condutor).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Condutor).HasForeignKey(a => a.C003_ID_Condutor).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C026_ControleVeiculos_Responsavel).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Responsavel).HasForeignKey(a => a.C003_ID_Responsavel).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C033_BaseConhecimento).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C038_ContatoResponsavels).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C041_Conexao).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.C044_RecursosTPPlusVersionamento).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasRequired(a => a.L001_EntityHostAddress).WithRequiredPrincipal(a => a.C003_EntidadesDeRelacionamentos).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.L004_DownloadQueue).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_Id).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.L005_ReleaseTelemetry).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_Id).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.R001_Enderecos_EntidadesDeRelacimentos).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(true);
		   //Mapeia a proprieadade de relacionamento 
		  HasRequired(a => a.R003_SobreResponsaveis_EntidadesDeRelacionamentos).WithRequiredPrincipal(a => a.C003_EntidadesDeRelacionamentos).WillCascadeOnDelete(true);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.R004_EntidadesDeRelacionamentos_SoftwaresComercializados).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.R008_ER_SC_Modules).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.R014_TitulosXClienteXSoftware).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.S002_Auditoria).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.S013_CartaoIdentifid_Malote).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.S016_Sistema_Status).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.S018_Backup_Restore_Clientes).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.S022_RelatorioGalonamento).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.S023_Equipamentos).WithRequired(a => a.C003EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_Id).WillCascadeOnDelete(true);

		//Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.S024_RelatorioPreco).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.T003_Titulos_Usuario).WithOptional(a => a.C003_EntidadesDeRelacionamentos_Usuario).HasForeignKey(a => a.C003_Usuario).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.T006_DispositivoAutorizado).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID_Cliente).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.T007_AtendimentosSuporte).WithOptional(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(true);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.T008_Sms_EnviadosRecebidos).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.T009_Extrato_Sms).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.T010_AtendimentoObservacoes).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID_Usuario).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.T013_SolicitacoesDesenvolvimento_Funcionarios).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Funcionario).HasForeignKey(a => a.C003_ID_Consultor).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.T014_SobreDesenvolvimento).WithRequired(a => a.C003_EntidadesDeRelacionamentos).HasForeignKey(a => a.C003_ID_Desenvolvedor).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.T018_Faturamento_Cliente).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Cliente).HasForeignKey(a => a.C003_ID_Cliente).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.T018_Faturamento_Funcionario).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Funcionario).HasForeignKey(a => a.C003_ID_Funcionario).WillCascadeOnDelete(false);
		   //Mapeia a proprieadade de relacionamento 
		  HasMany(a => a.T020_Ligacoes).WithRequired(a => a.C003_EntidadesDeRelacionamentos_Cliente).HasForeignKey(a => a.C003_ID_Cliente).WillCascadeOnDelete(false);
		}
	}
}
