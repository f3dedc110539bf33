/*
 * Moves the FileHashKeys primary key from FileName to a per-version Number so FileName can become
 * nullable. Rollback puts back the key on FileName.
 */
namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddNumberToFileHash : DbMigration
    {
        public override void Up()
        {
            // The old key covers FileName, so it has to be dropped before FileName can become
            // nullable.
            DropPrimaryKey("dbo.FileHashKeys");
            AddColumn("dbo.FileHashKeys", "Number", c => c.Short(nullable: false));
            AlterColumn("dbo.FileHashKeys", "FileName", c => c.String());
            // Existing rows of one version are numbered 0, 1, ... in FileName order, so the new key
            // keeps them apart.
            Sql(@"UPDATE ""dbo"".""FileHashKeys"" AS f SET ""Number"" = n.""Number"" FROM (SELECT ""PlatformId"", ""PlatformVersion"", ""FileName"", ROW_NUMBER() OVER (PARTITION BY ""PlatformId"", ""PlatformVersion"" ORDER BY ""FileName"") - 1 AS ""Number"" FROM ""dbo"".""FileHashKeys"") AS n WHERE f.""PlatformId"" = n.""PlatformId"" AND f.""PlatformVersion"" = n.""PlatformVersion"" AND f.""FileName"" = n.""FileName""");
            // The old key made FileName unique within each version, so the UPDATE gave each row
            // its own Number before this key needs it.
            AddPrimaryKey("dbo.FileHashKeys", new[] { "PlatformId", "PlatformVersion", "Number" });
        }
        
        public override void Down()
        {
            DropPrimaryKey("dbo.FileHashKeys");
            AlterColumn("dbo.FileHashKeys", "FileName", c => c.String(nullable: false, maxLength: 128));
            DropColumn("dbo.FileHashKeys", "Number");
            // Rollback fails unless every FileName is non-null, at most 128 characters and unique
            // within its version.
            AddPrimaryKey("dbo.FileHashKeys", new[] { "PlatformId", "PlatformVersion", "FileName" });
        }
    }
}
