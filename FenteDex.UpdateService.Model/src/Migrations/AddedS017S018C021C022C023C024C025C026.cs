namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AddedS017S018C021C022C023C024C025C026 : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.C021_Veiculos",
                c => new
                    {
                        C021_ID = c.Int(nullable: false, identity: true),
                        C021_Descricao = c.String(nullable: false, maxLength: 50, unicode: false),
                        C021_Placa = c.String(nullable: false, maxLength: 50, unicode: false),
                        C021_UF_Placa = c.String(nullable: false, maxLength: 8, unicode: false),
                        C021_ID_Tipo_Propriedade = c.Short(nullable: false),
                        C021_ID_Ano_Fabricacao = c.Short(nullable: false),
                        C021_ID_Ano_Modelo = c.Short(nullable: false),
                        C021_Chassis = c.String(maxLength: 30, unicode: false),
                        C021_Renavan = c.String(maxLength: 30, unicode: false),
                        C021_Chassis_Code = c.String(nullable: false, maxLength: 15, unicode: false),
                        C021_Capacidade_Tanque = c.String(nullable: false, maxLength: 20, unicode: false),
                        C021_TP = c.String(nullable: false, maxLength: 1, fixedLength: true, unicode: false),
                        C021_IPVA = c.String(nullable: false, maxLength: 1, fixedLength: true, unicode: false),
                        C021_ID_Tipo_Combustivel = c.Int(nullable: false),
                        C021_Cor = c.String(maxLength: 25, unicode: false),
                        C021_ID_Tipo_Veiculo = c.Byte(nullable: false),
                        C021_ID_Modalidade = c.Int(nullable: false),
                        C021_ID_Estadao = c.Byte(nullable: false),
                        C021_Dt_Fim_Leasing = c.DateTime(nullable: false),
                        C021_Leasing = c.Boolean(nullable: false),
                        C021_Codigo = c.String(maxLength: 100, unicode: false),
                    })
                .PrimaryKey(t => t.C021_ID);
            
            CreateTable(
                "dbo.C022_Abastecimentos",
                c => new
                    {
                        C022_ID = c.Int(nullable: false, identity: true),
                        C021_ID = c.Int(nullable: false),
                        C003_ID_Funcionario = c.Int(nullable: false),
                        C003_ID_Posto = c.Int(nullable: false),
                        C022_Dt_Lancamento = c.DateTime(nullable: false),
                        C022_TP = c.String(nullable: false, maxLength: 1, fixedLength: true, unicode: false),
                        C022_Origem = c.String(nullable: false, maxLength: 1, fixedLength: true, unicode: false),
                        C022_QtdLitros = c.Decimal(nullable: false, precision: 18, scale: 2),
                        C022_ValorLitro = c.Decimal(nullable: false, precision: 18, scale: 2),
                        C022_TotalAbastecimento = c.Decimal(nullable: false, precision: 18, scale: 3),
                        C022_KM_Abastecimento = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.C022_ID)
                .ForeignKey("dbo.C021_Veiculos", t => t.C021_ID)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID_Funcionario)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID_Posto)
                .Index(t => t.C021_ID)
                .Index(t => t.C003_ID_Posto)
                .Index(t => t.C003_ID_Funcionario);
            
            CreateTable(
                "dbo.C023_Vistorias",
                c => new
                    {
                        C023_ID = c.Int(nullable: false, identity: true),
                        C021_ID = c.Int(nullable: false),
                        C003_ID_Responsavel = c.Int(nullable: false),
                        C003_ID_Condutor = c.Int(nullable: false),
                        C023_Dt_Vistoria = c.DateTime(nullable: false),
                        C023_TP = c.String(nullable: false, maxLength: 1, fixedLength: true, unicode: false),
                        C023_CNH_Valido = c.Boolean(nullable: false),
                        C023_Docto_Em_Dia = c.Boolean(nullable: false),
                        C023_Veiculo_Limpeza_Interna = c.Boolean(nullable: false),
                        C023_Veiculo_Limpeza_Externa = c.Boolean(nullable: false),
                        C023_Sem_Pertences_Pessoais = c.Boolean(nullable: false),
                        C023_Sem_Danos_Internos = c.Boolean(nullable: false),
                        C023_Sem_Danos_Externos = c.Boolean(nullable: false),
                        C023_Checklist_Equipamentos = c.Boolean(nullable: false),
                        C023_Pneus_Estepe_Nivel_Ideal = c.Boolean(nullable: false),
                        C023_Nivel_Combustivel_Ideal = c.Boolean(nullable: false),
                        C023_Combustivel_Origem_Ideal = c.Boolean(nullable: false),
                        C023_Sem_Manchas_Vazamento_Oleo = c.Boolean(nullable: false),
                        C023_Pneus_Sulco_Ideal = c.Boolean(nullable: false),
                        C023_Pneus_Calibragem_Ideal = c.Boolean(nullable: false),
                        C023_Nivel_Oleo_Ideal = c.Boolean(nullable: false),
                        C023_Estepe_Sulco_Ideal = c.Boolean(nullable: false),
                        C023_Estepe_Calibragem_Ideal = c.Boolean(nullable: false),
                        C023_Nivel_Arla_Ideal = c.Boolean(nullable: false),
                        C023_Sem_Sinais_Oleo_Freios = c.Boolean(nullable: false),
                        C023_Sem_Sinais_Oleo_Direcao = c.Boolean(nullable: false),
                        C023_Sem_Sinais_Oxidacao_Baterias = c.Boolean(nullable: false),
                        C023_Nivel_Agua_Radiador_Ideal = c.Boolean(nullable: false),
                        C023_Luz_Painel_Funcionando = c.Boolean(nullable: false),
                        C023_Para_Brisa_Sem_Avarias = c.Boolean(nullable: false),
                        C023_Limpadores_Para_Brisa_OK = c.Boolean(nullable: false),
                        C023_Rack_Protecao_Sem_Avarias = c.Boolean(nullable: false),
                        C023_Funcao_Luz_Freios_Funcionando = c.Boolean(nullable: false),
                        C023_Luz_Direcao_Funcionando = c.Boolean(nullable: false),
                        C023_Sinalizador_Re_Funcionando = c.Boolean(nullable: false),
                        C023_Para_Choques_Sem_Avarias = c.Boolean(nullable: false),
                        C023_Ar_Condicionado_Funcionando = c.Boolean(nullable: false),
                        C023_Retrovisores_Sem_Avarias = c.Boolean(nullable: false),
                        C023_Porta_Bloqueio_Desbloqueio_Porta_Malas = c.Boolean(nullable: false),
                        C023_Observacao = c.String(maxLength: 250, unicode: false),
                    })
                .PrimaryKey(t => t.C023_ID)
                .ForeignKey("dbo.C021_Veiculos", t => t.C021_ID)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID_Condutor)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID_Responsavel)
                .Index(t => t.C021_ID)
                .Index(t => t.C003_ID_Responsavel)
                .Index(t => t.C003_ID_Condutor);
            
            CreateTable(
                "dbo.C024_Revisoes",
                c => new
                    {
                        C024_ID = c.Int(nullable: false, identity: true),
                        C021_ID = c.Int(nullable: false),
                        C003_ID_Responsavel = c.Int(nullable: false),
                        C003_ID_Fornecedor = c.Int(nullable: false),
                        C024_Descricao = c.String(nullable: false, maxLength: 80, unicode: false),
                        C024_Dt_Ocorrido = c.DateTime(nullable: false),
                        C024_KM_Revisao = c.Int(nullable: false),
                        C024_Comentario = c.String(maxLength: 250, unicode: false),
                    })
                .PrimaryKey(t => t.C024_ID)
                .ForeignKey("dbo.C021_Veiculos", t => t.C021_ID)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID_Responsavel)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID_Fornecedor)
                .Index(t => t.C021_ID)
                .Index(t => t.C003_ID_Fornecedor)
                .Index(t => t.C003_ID_Responsavel);
            
            CreateTable(
                "dbo.C025_Multas",
                c => new
                    {
                        C025_ID = c.Int(nullable: false, identity: true),
                        C021_ID = c.Int(nullable: false),
                        C003_ID_Funcionario = c.Int(nullable: false),
                        C025_Dt_Ocorrido = c.DateTime(nullable: false),
                        C025_Dt_Vencimento = c.DateTime(nullable: false),
                        C025_ID_Status = c.Int(nullable: false),
                        C025_Numero_Processo = c.String(maxLength: 1, fixedLength: true, unicode: false),
                        C025_Valor = c.Decimal(nullable: false, precision: 18, scale: 2),
                    })
                .PrimaryKey(t => t.C025_ID)
                .ForeignKey("dbo.C021_Veiculos", t => t.C021_ID)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID_Funcionario)
                .Index(t => t.C003_ID_Funcionario)
                .Index(t => t.C021_ID);
            
            CreateTable(
                "dbo.C026_ControleVeiculos",
                c => new
                    {
                        C026_ID = c.Int(nullable: false, identity: true),
                        C021_ID = c.Int(nullable: false),
                        C003_ID_Condutor = c.Int(nullable: false),
                        C003_ID_Responsavel = c.Int(nullable: false),
                        C026_Dt_Hr_Saida = c.DateTime(nullable: false),
                        C026_KM_Saida = c.Int(nullable: false),
                        C026_Dt_Hr_Retorno = c.DateTime(),
                        C026_KM_Retorno = c.Int(),
                        C026_TP = c.String(nullable: false, maxLength: 1, fixedLength: true, unicode: false),
                        C026_Destino = c.String(maxLength: 80, unicode: false),
                        C026_Origem = c.String(nullable: false, maxLength: 1, fixedLength: true, unicode: false),
                    })
                .PrimaryKey(t => t.C026_ID)
                .ForeignKey("dbo.C021_Veiculos", t => t.C021_ID)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID_Condutor)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID_Responsavel)
                .Index(t => t.C021_ID)
                .Index(t => t.C003_ID_Condutor)
                .Index(t => t.C003_ID_Responsavel);
            
            CreateTable(
                "dbo.S017_Backup_Restore_Status",
                c => new
                    {
                        S017_ID = c.Int(nullable: false, identity: true),
                        SO17_Descricao = c.String(nullable: false, maxLength: 40),
                        SO17_TP_Local = c.String(nullable: false, maxLength: 40),
                        SO17_Modulo = c.String(nullable: false, maxLength: 60),
                        SO17_Tabelas_do_Modulo = c.String(nullable: false, maxLength: 20),
                        SO17_ID_Status = c.Int(nullable: false),
                        SO17_ID_Status_Backup_Tranportado = c.Int(nullable: false),
                        SO17_ID_Status_Restore = c.Int(nullable: false),
                        SO17_Dt_Hr_Restore = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.S017_ID);
            
            CreateTable(
                "dbo.S018_Backup_Restore_Clientes",
                c => new
                    {
                        S018_ID = c.Int(nullable: false, identity: true),
                        S017_ID = c.Int(nullable: false),
                        C003_ID = c.Int(nullable: false),
                        S018_Dt_Hr_Restore = c.DateTime(nullable: false),
                        S018_Server_Restore = c.String(nullable: false, maxLength: 10),
                        S018_Dt_Hr_Transfer_Backup = c.DateTime(),
                        S018_Server_Transfer_Backup = c.String(maxLength: 10),
                        S018_Log = c.String(),
                    })
                .PrimaryKey(t => t.S018_ID)
                .ForeignKey("dbo.S017_Backup_Restore_Status", t => t.S017_ID)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID)
                .Index(t => t.S017_ID)
                .Index(t => t.C003_ID);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.S018_Backup_Restore_Clientes", "C003_ID", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.S018_Backup_Restore_Clientes", "S017_ID", "dbo.S017_Backup_Restore_Status");
            DropForeignKey("dbo.C026_ControleVeiculos", "C003_ID_Responsavel", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.C026_ControleVeiculos", "C003_ID_Condutor", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.C025_Multas", "C003_ID_Funcionario", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.C024_Revisoes", "C003_ID_Fornecedor", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.C024_Revisoes", "C003_ID_Responsavel", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.C023_Vistorias", "C003_ID_Responsavel", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.C023_Vistorias", "C003_ID_Condutor", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.C022_Abastecimentos", "C003_ID_Posto", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.C022_Abastecimentos", "C003_ID_Funcionario", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.C026_ControleVeiculos", "C021_ID", "dbo.C021_Veiculos");
            DropForeignKey("dbo.C025_Multas", "C021_ID", "dbo.C021_Veiculos");
            DropForeignKey("dbo.C024_Revisoes", "C021_ID", "dbo.C021_Veiculos");
            DropForeignKey("dbo.C023_Vistorias", "C021_ID", "dbo.C021_Veiculos");
            DropForeignKey("dbo.C022_Abastecimentos", "C021_ID", "dbo.C021_Veiculos");
            DropIndex("dbo.S018_Backup_Restore_Clientes", new[] { "C003_ID" });
            DropIndex("dbo.S018_Backup_Restore_Clientes", new[] { "S017_ID" });
            DropIndex("dbo.C026_ControleVeiculos", new[] { "C003_ID_Responsavel" });
            DropIndex("dbo.C026_ControleVeiculos", new[] { "C003_ID_Condutor" });
            DropIndex("dbo.C026_ControleVeiculos", new[] { "C021_ID" });
            DropIndex("dbo.C025_Multas", new[] { "C021_ID" });
            DropIndex("dbo.C025_Multas", new[] { "C003_ID_Funcionario" });
            DropIndex("dbo.C024_Revisoes", new[] { "C003_ID_Responsavel" });
            DropIndex("dbo.C024_Revisoes", new[] { "C003_ID_Fornecedor" });
            DropIndex("dbo.C024_Revisoes", new[] { "C021_ID" });
            DropIndex("dbo.C023_Vistorias", new[] { "C003_ID_Condutor" });
            DropIndex("dbo.C023_Vistorias", new[] { "C003_ID_Responsavel" });
            DropIndex("dbo.C023_Vistorias", new[] { "C021_ID" });
            DropIndex("dbo.C022_Abastecimentos", new[] { "C003_ID_Funcionario" });
            DropIndex("dbo.C022_Abastecimentos", new[] { "C003_ID_Posto" });
            DropIndex("dbo.C022_Abastecimentos", new[] { "C021_ID" });
            DropTable("dbo.S018_Backup_Restore_Clientes");
            DropTable("dbo.S017_Backup_Restore_Status");
            DropTable("dbo.C026_ControleVeiculos");
            DropTable("dbo.C025_Multas");
            DropTable("dbo.C024_Revisoes");
            DropTable("dbo.C023_Vistorias");
            DropTable("dbo.C022_Abastecimentos");
            DropTable("dbo.C021_Veiculos");
        }
    }
}
