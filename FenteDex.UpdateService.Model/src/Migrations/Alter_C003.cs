namespace FenteDex.UpdateService.Model.Migrations
{
	using System;
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
	
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class Alter_C003 : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Alter_C003));
		
		string IMigrationMetadata.Id
		{
			get { return "201904261745455_Alter_C003"; }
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
			AlterColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_EMail", c => c.String(maxLength: 500));
		}
		
		public override void Down()
		{
			AlterColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_EMail", c => c.String(maxLength: 100));
		}
	}
}
