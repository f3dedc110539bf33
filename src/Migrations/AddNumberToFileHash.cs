namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddNumberToFileHash : DbMigration
    {
        public override void Up()
        {
            // The old key includes FileName, so it must go before FileName becomes optional and
            // Number joins the key.
            DropPrimaryKey("dbo.FileHashKeys");
            AddColumn("dbo.FileHashKeys", "Number", c => c.Short(nullable: false));
            AlterColumn("dbo.FileHashKeys", "FileName", c => c.String());
            // One version now holds at most one row per Number. FileName may be null or longer
            // than 128.
            AddPrimaryKey("dbo.FileHashKeys", new[] { "PlatformId", "PlatformVersion", "Number" });
        }
        
        public override void Down()
        {
            DropPrimaryKey("dbo.FileHashKeys");
            // Rows with a null or over-long FileName make this step fail.
            AlterColumn("dbo.FileHashKeys", "FileName", c => c.String(nullable: false, maxLength: 128));
            DropColumn("dbo.FileHashKeys", "Number");
            AddPrimaryKey("dbo.FileHashKeys", new[] { "PlatformId", "PlatformVersion", "FileName" });
        }
    }
}
