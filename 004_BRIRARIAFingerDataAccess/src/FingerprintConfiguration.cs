/*
 * Migrations configuration for FingFaceContext that turns on automatic migrations, so schema
 * changes apply without explicit migration classes.
 */
namespace BRIRARIA.FingerDataAccess
{
    using System.Data.Entity.Migrations;
    using BRIRARIA.FingerDataAccess.Models;

    public class FingerprintConfiguration : DbMigrationsConfiguration<FingFaceContext>
    {
        public FingerprintConfiguration()
	    {
            AutomaticMigrationsEnabled = true;
        }
    }
}
