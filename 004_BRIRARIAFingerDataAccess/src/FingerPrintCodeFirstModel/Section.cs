/*
 * Maps the Section table: each section has an id, a name and the people in it, and it displays as
 * its name.
 */
namespace BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel
{
    #region Using...

    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;

    #endregion

    [Table("Section")]
    public class Section
    {
        public int SectionId { get; set; }
        public string SectionName { get; set; }
        public IList<Person> People { get; set; }

        public override string ToString()
        {
            return this.SectionName;
        }
    }
}
