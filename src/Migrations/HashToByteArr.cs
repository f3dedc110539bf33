namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class HashToByteArr : DbMigration
    {
        public override void Up()
        {
            // HashCode is part of the key, so the key is dropped before the column changes and
            // rebuilt after it.
            DropPrimaryKey("dbo.PlatformHashKeys");
            // Old hash values are hex text and are converted to their bytes, so the rebuilt key keeps
            // the rows apart. The column stays non-nullable because it belongs to the key.
            Sql(@"ALTER TABLE ""dbo"".""PlatformHashKeys"" ALTER COLUMN ""HashCode"" TYPE bytea USING decode(""HashCode"", 'hex')");
            AddPrimaryKey("dbo.PlatformHashKeys", new[] {"PlatformId", "HashCode"});
            
        }
        
        public override void Down()
        {
            DropPrimaryKey("dbo.PlatformHashKeys");
            Sql(@"ALTER TABLE ""dbo"".""PlatformHashKeys"" ALTER COLUMN ""HashCode"" TYPE varchar(128) USING encode(""HashCode"", 'hex')");
            AddPrimaryKey("dbo.PlatformHashKeys", new[] {"PlatformId", "HashCode"});
        }
    }
}
