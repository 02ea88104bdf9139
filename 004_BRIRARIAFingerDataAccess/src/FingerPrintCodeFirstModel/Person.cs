/*
 * Entity Framework code-first mapping of the Person table and of its schema changes.
 * FingerprintConfiguration enables automatic migrations for FingerPrintCodeFirstContext, and v310
 * adds the SensorUserId column that Person carries. Each Person links to one Section, to its
 * FingerPrint rows and to a set of ClockSetting rows.
 */
namespace BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel
{
    #region Using...

    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.ModelConfiguration;
    using System.Data.Entity.Migrations;

    #endregion

    public class FingerprintConfiguration : DbMigrationsConfiguration<FingerPrintCodeFirstContext>
    {
        public FingerprintConfiguration ()
        {
            AutomaticMigrationsEnabled = true;
            AutomaticMigrationsEnabled = true;
        }

        /// <summary>
        /// Runs after migrations. Passing false means the compatibility check does not throw when
        /// the database stores no model metadata.
        /// </summary>
        protected override void Seed(FingerPrintCodeFirstContext context) {
            context.Database.CompatibleWithModel(false);
            base.Seed(context);
        }
    }

    /// <summary>
    /// Explicit migration that adds a non-null bigint SensorUserId column (default 0) to Person; Down removes it
    /// again.
    /// </summary>
    public class v310 : DbMigration
    {
        public override void Up()
        {
            AddColumn("Person", "SensorUserId", c => c.Long(nullable: false, defaultValue: 0L));
        }
        
        public override void Down()
        {
            DropColumn("Person", "SensorUserId");
        }
    }


    [Table("Person")]
    public class Person
    {
        /// <summary>
        /// This field is static, so one flag is shared by every Person in the process. IsLoading is
        /// its only accessor and is NotMapped, so the flag gets no column.
        /// </summary>
        private static bool _isLoading;
        [Key] public long Perno { get; set; }

        [MaxLength(255)] public string FirstName { get; set; }

        [MaxLength(255)] public string LastName { get; set; }

        public long SensorUserId { get; set; }

        public string CardNumber { get; set; }

        [MaxLength(255)] public string Description { get; set; }

        [MaxLength(50)] public string ManagerPassword { get; set; }

        public bool GetIoImage { get; set; }

        public bool Manager { get; set; }

        public bool IsIoAllowed { get; set; }

        public bool IsRelayAllowed { get; set; }

        [MaxLength, Column(TypeName = "image")] public byte[] PersonelImage { get; set; }

        public virtual Section Section { get; set; }

        public List<FingerPrint> FingerPrints { get; set; }

        public ICollection<ClockSetting> ClockSettings { get; set; }

        /// <summary>
        /// ClockSettings starts as an empty set, so items can be added at once. FingerPrints gets
        /// no such start and stays null until it is assigned or loaded.
        /// </summary>
        public Person()
        {
            ClockSettings = new HashSet<ClockSetting>();
        }

        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        public event EventHandler Changed;

        /// <summary>
        /// Null parts count as empty: LastName "B" and FirstName "A" give "B - A", and a null
        /// FirstName gives "B - ".
        /// </summary>
        public override string ToString()
        {
            return LastName + " - " + FirstName;
        }

        [NotMapped]
        public static bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; }
        }

        /// <summary>
        /// Fluent copy of the key and of the three 255-character lengths that the attributes
        /// already set. ManagerPassword's length and the image column type rely on the attributes
        /// alone.
        /// </summary>
        public class PersonConfiguration : EntityTypeConfiguration<Person>
        {
            public PersonConfiguration()
            {
                HasKey(p => p.Perno);
                Property(p => p.FirstName).HasMaxLength(255);
                Property(p => p.LastName).HasMaxLength(255);
                Property(p => p.Description).HasMaxLength(255);
                Property(p => p.SensorUserId);
            }
        }
    }

}
