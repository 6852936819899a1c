/*
 * Declares a migration whose Up and Down are empty, so applying or reverting it changes no schema.
 */
namespace Project_Website.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class _123kkdkasdasds : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
