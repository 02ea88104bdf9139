// Stand-in for SQL Server Compact 4.0's EF provider manifest (EntityFramework.SqlServerCompact, Windows-only):
// SQLite's manifest, plus the Compact store type names that models name in [Column(TypeName = ...)] and SQLite lacks.
namespace System.Data.SqlServerCe
{
    using System.Collections.ObjectModel;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.IO;
    using System.Linq;
    using System.Xml;

    internal sealed class SqlCeProviderManifest : DbXmlEnabledProviderManifest
    {
        private const string CompactOnlyTypes =
            @"<ProviderManifest Namespace=""SQLite"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest"">
                <Types>
                  <Type Name=""image"" PrimitiveTypeKind=""Binary"">
                    <FacetDescriptions>
                      <MaxLength DefaultValue=""1073741823"" Constant=""true"" />
                      <FixedLength DefaultValue=""false"" Constant=""true"" />
                    </FacetDescriptions>
                  </Type>
                </Types>
                <Functions />
              </ProviderManifest>";

        internal SqlCeProviderManifest(DbProviderManifest sqlite)
            : base(XmlReader.Create(new StringReader(CompactOnlyTypes)))
        {
            Sqlite = sqlite;
        }

        /// <summary>SQLite's own manifest, which its SQL generation takes.</summary>
        internal DbProviderManifest Sqlite { get; }

        private bool IsCompactOnly(EdmType type)
        {
            return base.GetStoreTypes().Contains(type);
        }

        public override ReadOnlyCollection<PrimitiveType> GetStoreTypes()
        {
            return Sqlite.GetStoreTypes().Concat(base.GetStoreTypes()).ToList().AsReadOnly();
        }

        public override ReadOnlyCollection<EdmFunction> GetStoreFunctions()
        {
            return Sqlite.GetStoreFunctions();
        }

        public override ReadOnlyCollection<FacetDescription> GetFacetDescriptions(EdmType edmType)
        {
            return IsCompactOnly(edmType) ? base.GetFacetDescriptions(edmType) : Sqlite.GetFacetDescriptions(edmType);
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            if (IsCompactOnly(storeType.EdmType))
                return TypeUsage.CreateBinaryTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.Binary), false);
            return Sqlite.GetEdmType(storeType);
        }

        /// <summary>
        /// Store types for model properties come from SQLite's manifest, so columns get SQLite's
        /// type names rather than SQL Server Compact's; only "image" is added, for columns that
        /// name that type explicitly.
        /// </summary>
        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            return Sqlite.GetStoreType(edmType);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            return Sqlite.GetInformation(informationType);
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            return Sqlite.SupportsEscapingLikeArgument(out escapeCharacter);
        }

        public override string EscapeLikeArgument(string argument)
        {
            return Sqlite.EscapeLikeArgument(argument);
        }
    }
}
