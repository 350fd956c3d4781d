namespace FenteDex.UpdateService.Model.Migrations
{
	using System;
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
	
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class Alter_S016_Mensagem_Size : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Alter_S016_Mensagem_Size));
		
		string IMigrationMetadata.Id
		{
			get { return "201903061746497_Alter_S016_Mensagem_Size"; }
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
			AlterColumn("dbo.S016_Sistema_Status", "S016_Mensagem", c => c.String(nullable: false));
		}
		
		public override void Down()
		{
			AlterColumn("dbo.S016_Sistema_Status", "S016_Mensagem", c => c.String(nullable: false, maxLength: 150));
		}
	}
}
