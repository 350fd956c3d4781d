namespace FenteDex.UpdateService.Model.Migrations
{
	using System;
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
	
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class AddColumnC003 : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(AddColumnC003));
		
		string IMigrationMetadata.Id
		{
			get { return "201903291354148_AddColumnC003"; }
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
			AddColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_DfeQtdePendente", c => c.Int());
			AddColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_DfeUltimaComunicacao", c => c.DateTime());
			AddColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_DfeIsBloqueio", c => c.Boolean());
		}
		
		public override void Down()
		{
			DropColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_DfeIsBloqueio");
			DropColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_DfeUltimaComunicacao");
			DropColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_DfeQtdePendente");
		}
	}
}
