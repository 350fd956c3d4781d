namespace FenteDex.UpdateService.Model.Migrations
{
	using System;
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
	
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class Alter_L004HostAddress : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Alter_L004HostAddress));
		
		string IMigrationMetadata.Id
		{
			get { return "201902262034024_Alter_L004HostAddress"; }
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
			AlterColumn("dbo.L004_DownloadQueue", "L004_HostAddress", c => c.String(nullable: false, maxLength: 100, unicode: false));
		}
		
		public override void Down()
		{
			AlterColumn("dbo.L004_DownloadQueue", "L004_HostAddress", c => c.String(nullable: false, maxLength: 15, unicode: false));
		}
	}
}
