namespace Project_Website.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class _123kkdkasdasds : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(_123kkdkasdasds));
        
        string IMigrationMetadata.Id
        {
            get { return "201503131641482_123kkdkasdasds"; }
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
