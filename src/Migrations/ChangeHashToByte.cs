/*
 * Switches FileHashKeys.HashCode between text and binary by replacing the column.
 */
namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChangeHashToByte : DbMigration
    {
        public override void Up()
        {
           // No values are converted, so in both Up and Down every existing row ends up with a
           // null HashCode.
           DropColumn("dbo.FileHashKeys", "HashCode");
           AddColumn("dbo.FileHashKeys", "HashCode", c => c.Binary());
           
        }
        
        public override void Down()
        {
            DropColumn("dbo.FileHashKeys", "HashCode");
            AddColumn("dbo.FileHashKeys", "HashCode", c => c.String());
        }
    }
}
