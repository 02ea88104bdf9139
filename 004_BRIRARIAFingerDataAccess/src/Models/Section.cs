/*
 * Entity for a named section that groups people. Persons lists its members, and each Person points
 * back through its Section property.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace BRIRARIA.FingerDataAccess.Models
{
    [DisplayName("قسمت")]
    public class Section
    {
        public int Id { get; set; }

        /// <summary>
        /// نام
        /// </summary>
        [DisplayName("نام")]
        public string Name { get; set; }

        public virtual List<Person> Persons { get; set; }
    }
}
