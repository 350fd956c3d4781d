namespace FenteDex.UpdateService.Model.Migrations
{
	using System;
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
	
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class Add_S002_RelatorioGalonamento : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Add_S002_RelatorioGalonamento));
		
		string IMigrationMetadata.Id
		{
			get { return "201902281947312_Add_S002_RelatorioGalonamento"; }
		}
		
		string IMigrationMetadata.Source
		{
			get { return null; }
		}
		
		string IMigrationMetadata.Target
		{
			get { return Resources.GetString("Target"); }
		}
		
		public override void Up()
		{
			CreateTable(
				"dbo.S022_RelatorioGalonamento",
				c => new
					{
						S022_ID = c.Int(nullable: false, identity: true),
						C003_ID = c.Int(nullable: false),
						S022_DataInclusao = c.DateTime(nullable: false),
						S022_VersaoAtual = c.String(maxLength: 100, unicode: false),
						S022_Versao = c.Single(nullable: false),
						S022_Retornou = c.Boolean(nullable: false),
						S022_Mensagem = c.String(maxLength: 7, unicode: false),
					})
				.PrimaryKey(t => t.S022_ID)
				.ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID)
				.Index(t => t.C003_ID);
			
		}
		
		public override void Down()
		{
			DropForeignKey("dbo.S022_RelatorioGalonamento", "C003_ID", "dbo.C003_EntidadesDeRelacionamentos");
			DropIndex("dbo.S022_RelatorioGalonamento", new[] { "C003_ID" });
			DropTable("dbo.S022_RelatorioGalonamento");
		}
	}
}
