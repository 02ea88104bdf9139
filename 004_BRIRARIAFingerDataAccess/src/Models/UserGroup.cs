/*
 * Entity for a row of the UserGroup table, holding a group's code, name, ShobeCode and permission
 * text. The nested Entity Framework configuration declares UserGroupId as the key, which the Key
 * attribute also marks.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace BRIRARIA.FingerDataAccess.Models
{
    [Table("UserGroup")]
    public class UserGroup
    {
        /// <summary>
        /// گروه بندی کاربران
        /// </summary>
        public class UserGroupConfiguration : EntityTypeConfiguration<UserGroup>
        {
            public UserGroupConfiguration()
            {
                HasKey(user => user.UserGroupId);
            }
        }

        [Key]
        public int UserGroupId { get; set; }
        public int UserGroupCode { get; set; }
        [Required]
        [MaxLength(50)]
        public string UserGroupName { get; set; }
        /// <summary>
        /// ShobeCode is a non-nullable short and always has a value, so Required never rejects it.
        /// </summary>
        [Required]
        public short ShobeCode { get; set; }
        [MaxLength(100)]
        public string GroupPermission { get; set; }
    }
}
