// Stand-in for SQL Server Compact 4.0's SqlCeEngine (System.Data.SqlServerCe, Windows-only), on SQLite:
// only the members the code calls.
namespace System.Data.SqlServerCe
{
    using System.Data.SQLite;
    using System.IO;

    public class SqlCeEngine
    {
        private readonly string _connectionString;

        public SqlCeEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Brings a database file up to the engine's current format. SQLite files have one format, so this only
        /// checks that the file is there and readable as a database.
        /// </summary>
        public void Upgrade()
        {
            var path = SqlCeProviderServices.DataSource(_connectionString);
            if (!File.Exists(path))
                throw new FileNotFoundException("The database file cannot be found.", path);
            using (var connection = new SQLiteConnection(SqlCeProviderServices.WithoutPassword(_connectionString)))
            {
                connection.Open();
                using (var command = new SQLiteCommand("PRAGMA quick_check", connection))
                {
                    var result = command.ExecuteScalar() as string;
                    if (result != "ok")
                        throw new InvalidDataException("The database file is damaged: " + result);
                }
            }
        }
    }
}
