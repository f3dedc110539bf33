namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class HashToByteArr : DbMigration
    {
        public override void Up()
        {
            // HashCode is part of the key, so the key is dropped before the column and rebuilt
            // after it.
            DropPrimaryKey("dbo.PlatformHashKeys");
            DropColumn("dbo.PlatformHashKeys", "HashCode");
            // Old hash values are discarded, not converted. The column is non-nullable because it
            // belongs to the key.
            AddColumn("dbo.PlatformHashKeys", "HashCode", c => c.Binary(nullable: false));
            AddPrimaryKey("dbo.PlatformHashKeys", new[] {"PlatformId", "HashCode"});
            
        }
        
        public override void Down()
        {
            DropPrimaryKey("dbo.PlatformHashKeys");
            DropColumn("dbo.PlatformHashKeys", "HashCode");
            AddColumn("dbo.PlatformHashKeys", "HashCode", c => c.String(nullable: false, maxLength: 128));
            AddPrimaryKey("dbo.PlatformHashKeys", new[] {"PlatformId", "HashCode"});
        }
    }
}
