namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class HashToByteArr : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(HashToByteArr));
        
        string IMigrationMetadata.Id
        {
            get { return "202203230958093_HashToByteArr"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
