/*
 * Entity for an application user account, keyed by UserAccountId. It holds the login name and
 * password, group code, personal code, permission text and online state.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRIRARIA.FingerDataAccess.Models
{
    [DisplayName("کاربران")]
    public class User
    {
        [Key]
        public int UserAccountId { get; set; }
        public int UserGroupCode { get; set; }
        [MaxLength(50)]
        [Required]
        public string UserName { get; set; }
        [MaxLength(50)]
        [Required]
        public string Password { get; set; }
        /// <summary>
        /// آیا می تواند وارد سیستم شود
        /// </summary>
        public bool IfEntryToSystem { get; set; }
        public bool Status { get; set; }
        /// <summary>
        /// IEPwd maps to a fixed-length nchar(50) column, so the database pads a shorter value with
        /// trailing spaces.
        /// </summary>
        [Column(TypeName = "nchar")]
        [MaxLength(50)]
        public string IEPwd { get; set; }
        [MaxLength(255)]
        [Required]
        public string Name { get; set; }
        public long PersonCode { get; set; }
        /// <summary>
        /// Jensiat maps to a tinyint column, so it is limited to 0 to 255, which matches the byte
        /// type.
        /// </summary>
        [Column(TypeName = "tinyint")]
        public byte Jensiat { get; set; }
        /// <summary>
        /// مجوز صدور امیه حضور و غیاب
        /// </summary>
        public bool RollCallPermission { get; set; }
        public bool IsOnline { get; set; }
        [MaxLength(150)]
        public string HostName { get; set; }
        [MaxLength(100)]
        public string UserPermission { get; set; }
    }
}
