namespace BRIRARIA.FingerDataAccess.WinKart
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    /// <summary>
    /// The WinKart payroll database of one year (and its sections table): the rules that give each
    /// person a card number and a section for a date range.
    /// </summary>
    public class BrirariaYearDataContext : DataContext
    {
        public BrirariaYearDataContext(string connection) : base(connection)
        {
        }

        public Table<PrjRule> PrjRules
        {
            get { return GetTable<PrjRule>(); }
        }

        public Table<WSection> WSections
        {
            get { return GetTable<WSection>(); }
        }
    }

    /// <summary>A person's rule for a date range; dates are "yyyy/mm/dd".</summary>
    [Table(Name = "dbo.PrjRule")]
    public class PrjRule
    {
        [Column] public string PERNO { get; set; }
        [Column] public string KARTNO { get; set; }
        [Column] public string SECTION { get; set; }
        [Column] public string BEGINDATE { get; set; }
        [Column] public string ENDDATE { get; set; }
    }

    [Table(Name = "dbo.WSection")]
    public class WSection
    {
        [Column] public string Code { get; set; }
        [Column] public string SectionName { get; set; }
    }

    public class PersonRule
    {
        public string Perno { get; set; }
        public string Kartno { get; set; }
        public string SectionId { get; set; }
    }

    public class PersonsDt
    {
        public string Firstname { get; set; }
        public string LastName { get; set; }
        public string PerNo { get; set; }
    }
}
