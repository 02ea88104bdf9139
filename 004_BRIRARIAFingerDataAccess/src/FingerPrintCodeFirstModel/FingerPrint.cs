/*
 * Maps one stored fingerprint record, holding template bytes, an optional image, the finger number
 * and index, and a link to its Person, to the FingerPrint table. The nullable Person column is the
 * foreign key. Setting PersonRef copies the person's Perno into it, and the nested configuration
 * makes the relationship required. Equality, hashing and the template comparison helpers all
 * compare the template arrays byte by byte rather than by reference. An explicit IComparable
 * implementation orders records by person, then finger number, then finger index.
 */
namespace BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using System.Linq;

    [Table("FingerPrint")]
    public class FingerPrint : IComparable<FingerPrint>
    {
        public int ID { get; set; }

        [MaxLength(8000)]
        [Required]
        public byte[] Template { get; set; }

        [MaxLength]
        public byte[] Image { get; set; }

        public int FingerNo { get; set; }
        public int? FingerIndex { get; set; }
        public int? Quality { get; set; }

        public int? FingerPrintType { get; set; }
        public string CardNum { get; set; }

        private Person _personRef;
        private long? _person;

        [Column("Person")]
        public long? Person { get { return _person; } set { _person = (value); } }

        [ForeignKey("Person")]
        public Person PersonRef { get { return _personRef; } set { _personRef = value; if (value != null) { Person = value.Perno; } } }

        [MaxLength(8000)]
        public byte[] Template2 { get; set; }

        #region Public Methods and Operators

        /// <summary>
        /// CpmparesWithAnother
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool TemplatesEquals(object obj)
        {
            FingerPrint other = obj as FingerPrint;
            if (other == null) return false;
            // Matches on owner, template bytes and fingerprint type; IsTemplatesEqual below checks
            // the bytes alone.
            var r2 = Person == other.Person
                    && IsEqualTemplates(Template, other.Template)
                          && FingerPrintType == other.FingerPrintType;

            return r2;
        }

        /// <summary>
        /// Returns whether the templates are equal
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool IsTemplatesEqual(object obj)
        {
            FingerPrint other = obj as FingerPrint;
            if (other == null) return false;
            return IsEqualTemplates(Template, other.Template);
        }
        [NotMapped]
        public FingerprintType FingerprintType1
        {
            // A null stored type reads as Suprema, but setting any value stores its number
            // explicitly.
            get { return FingerPrintType != null ? (FingerprintType)FingerPrintType : FingerprintType.Suprema; }
            set
            {
                FingerPrintType = (int)value;
            }
        }

        public bool IsEqualTemplates(byte[] template1, byte[] template2)
        {
            // A null on either side counts as unequal, so two records with null templates never
            // match here or in Equals. Arrays of different lengths fail before any byte is
            // compared.
            if (template1 == null || template2 == null) return false;
            if (template1.Length != template2.Length) return false;
            return !template1.Where((t, i) => t != template2[i]).Any();
        }

        #endregion

        #region Overrides of Object

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // Uses an exact type test, so an instance of any subclass of FingerPrint never equals
            // a plain FingerPrint.
            if (obj.GetType() != typeof(FingerPrint))
            {
                return false;
            }

            return Equals((FingerPrint)obj);
        }

        public bool Equals(FingerPrint other)
        {
            if (other == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            bool personsEqual = other.Person == this.Person;
            // Equal records need the same Person, the same ID and the same template bytes. The
            // image, finger number and Template2 play no part.
            return personsEqual && other.ID == this.ID && IsEqualTemplates(other.Template, this.Template);
        }

        public override int GetHashCode()
        {
            // The hash uses the template contents, so records with equal template bytes in
            // different arrays get the same hash when Equals returns true.
            return (int)(Person ?? (PersonRef != null ? PersonRef.Perno : 0)) * 397 ^ (Template != null ? Template.Aggregate(17, (h, b) => unchecked(h * 31 + b)) : 0);
        }
        #endregion
        public class FingerPrintConfiguration : EntityTypeConfiguration<FingerPrint>
        {
            public FingerPrintConfiguration()
            {
                HasKey(f => f.ID);

                // Ties PersonRef to Person.FingerPrints through the Person column, so every
                // fingerprint must have an owning person when saved.
                HasRequired(f => f.PersonRef)
                    .WithMany(f => f.FingerPrints)
                    .HasForeignKey(f => f.Person);
            }
        }

        #region Implementation of IComparable<in FingerPrint>

        int IComparable<FingerPrint>.CompareTo(FingerPrint other)
        {
            // Lifted comparisons involving null are false both ways. So a null Person next to 5
            // passes through to FingerNo, and a null FingerIndex in the same place ends in 0.
            if (Person > other.Person) return 1;
            if (Person < other.Person) return -1;
            if (FingerNo > other.FingerNo) return 1;
            if (FingerNo < other.FingerNo) return -1;
            if (FingerIndex > other.FingerIndex) return 1;
            if (FingerIndex < other.FingerIndex) return -1;
            return 0;
        }

        #endregion
    }
}
