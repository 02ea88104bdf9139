// Stand-in for SQL Server Compact 4.0's Entity Framework provider (EntityFramework.SqlServerCompact, Windows-only).
// It serves the invariant "System.Data.SqlServerCe.4.0" on SQLite: queries and updates go to System.Data.SQLite.EF6's
// provider services, and the database operations the programs ask of a Compact file (exists, create) are done here.
namespace System.Data.SqlServerCe
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;
    using System.Text;

    public sealed class SqlCeProviderServices : DbProviderServices
    {
        public static readonly SqlCeProviderServices Instance = new SqlCeProviderServices();

        // SQLite's EF6 provider services, taken from the static Instance field as EF takes any configured provider's
        // (its factory's GetService needs a newer System.Data.SQLite than the one that ships a Linux engine).
        private readonly DbProviderServices _sqlite = (DbProviderServices)typeof(System.Data.SQLite.EF6.SQLiteProviderFactory).Assembly
            .GetType("System.Data.SQLite.EF6.SQLiteProviderServices")
            .GetField("Instance", Reflection.BindingFlags.Static | Reflection.BindingFlags.NonPublic).GetValue(null);

        private SqlCeProviderServices()
        {
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return _sqlite.CreateCommandDefinition(((SqlCeProviderManifest)providerManifest).Sqlite, commandTree);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return _sqlite.GetProviderManifestToken(connection);
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqlCeProviderManifest(_sqlite.GetProviderManifest(manifestToken));
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return File.Exists(DataSource(connection.ConnectionString));
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            using (var sqlite = new SQLiteConnection(WithoutPassword(connection.ConnectionString)))
            {
                sqlite.Open();
                using (var transaction = sqlite.BeginTransaction())
                {
                    foreach (var statement in CreateTableStatements(storeItemCollection))
                    {
                        using (var command = new SQLiteCommand(statement, sqlite, transaction))
                        {
                            if (commandTimeout.HasValue)
                                command.CommandTimeout = commandTimeout.Value;
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            return string.Join(";\n", CreateTableStatements(storeItemCollection)) + ";";
        }

        /// <summary>
        /// The file the connection string names.
        /// </summary>
        internal static string DataSource(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object value;
            if (!builder.TryGetValue("data source", out value) || string.IsNullOrWhiteSpace(value as string))
                throw new ArgumentException("The connection string names no data source.", nameof(connectionString));
            return ((string)value).Trim();
        }

        /// <summary>
        /// The Linux SQLite engine has no encryption, so a Compact password cannot be handed on.
        /// </summary>
        internal static string WithoutPassword(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            // An empty "password = ;" is dropped by the parse itself, so the rebuilt string is
            // returned either way.
            builder.Remove("password");
            return builder.ConnectionString;
        }

        /// <summary>
        /// One CREATE TABLE per entity set of the store model, with its primary key, identity column and foreign keys.
        /// </summary>
        private static IEnumerable<string> CreateTableStatements(StoreItemCollection storeItems)
        {
            var container = storeItems.GetItems<EntityContainer>().Single();
            var foreignKeys = container.BaseEntitySets.OfType<AssociationSet>()
                .Select(set => set.ElementType.ReferentialConstraints.Single())
                .ToLookup(constraint => constraint.ToRole);
            foreach (var set in container.BaseEntitySets.OfType<EntitySet>())
            {
                var entity = set.ElementType;
                var keys = entity.KeyMembers.Select(m => m.Name).ToList();
                var identity = entity.Properties.FirstOrDefault(p =>
                    keys.Count == 1 && p.Name == keys[0] && p.IsStoreGeneratedIdentity);
                var lines = new List<string>();
                foreach (var property in entity.Properties)
                {
                    var line = Quote(property.Name) + " ";
                    if (property == identity)
                        line += "integer PRIMARY KEY AUTOINCREMENT";
                    else
                        line += property.TypeName + (property.Nullable ? string.Empty : " NOT NULL");
                    lines.Add(line);
                }
                if (identity == null)
                    lines.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(Quote)) + ")");
                foreach (var constraint in foreignKeys.Where(g => ((AssociationEndMember)g.Key).GetEntityType() == entity).SelectMany(g => g))
                {
                    var principal = (AssociationEndMember)constraint.FromRole;
                    var principalSet = container.BaseEntitySets.OfType<EntitySet>().Single(s => s.ElementType == principal.GetEntityType());
                    lines.Add("FOREIGN KEY (" + string.Join(", ", constraint.ToProperties.Select(p => Quote(p.Name))) + ") REFERENCES "
                              + Quote(TableName(principalSet)) + " (" + string.Join(", ", constraint.FromProperties.Select(p => Quote(p.Name))) + ")"
                              + (principal.DeleteBehavior == OperationAction.Cascade ? " ON DELETE CASCADE" : string.Empty));
                }
                var text = new StringBuilder("CREATE TABLE " + Quote(TableName(set)) + " (\n    ");
                text.Append(string.Join(",\n    ", lines)).Append("\n)");
                yield return text.ToString();
            }
        }

        private static string TableName(EntitySet set)
        {
            return set.Table ?? set.Name;
        }

        private static string Quote(string name)
        {
            return "[" + name + "]";
        }
    }
}
