/*
 * Creates FileHashKeys, which holds one hash per file of a platform version, keyed by platform,
 * version and file name. Rollback drops the table.
 */
namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddPlatformVersionHistoryManagerTable : DbMigration
    {
        public override void Up()
        {
            // PlatformId has to match a row in dbo.Platforms, and it also gets an index of its
            // own.
            CreateTable(
                "dbo.FileHashKeys",
                c => new
                {
                    PlatformId = c.Short(nullable: false),
                    PlatformVersion = c.String(nullable: false, maxLength: 128),
                    FileName = c.String(nullable: false, maxLength: 128),
                    HashCode = c.String(),
                })
                .PrimaryKey(t => new { t.PlatformId, t.PlatformVersion, t.FileName })
                .ForeignKey("dbo.Platforms", t => t.PlatformId)
                .Index(t => t.PlatformId);
            
        }
        
        public override void Down()
        {
            // The foreign key and the index are removed before the table, in the reverse order of
            // Up.
            DropForeignKey("dbo.FileHashKeys", "PlatformId", "dbo.Platforms");
            DropIndex("dbo.FileHashKeys", new[] { "PlatformId" });
            DropTable("dbo.FileHashKeys");
        }
    }
}
