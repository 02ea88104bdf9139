/*
 * Maps the tblUserGroup table: a keyed group with a code, a required name of up to 50 characters,
 * a ShobeCode and a permission string of up to 100 characters. The nested configuration restates
 * the key.
 */
namespace BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel
{
    #region Using...

    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    #endregion

    [Table("tblUserGroup")]
    public class tblUserGroup
    {
        [Key]
        public int UserGroupId { get; set; }
        public int UserGroupCode { get; set; }
        [Required, MaxLength(50)]
        public string UserGroupName { get; set; }
        [Required]
        public short ShobeCode { get; set; }
        [MaxLength(100)]
        public string GroupPermission { get; set; }

        public class tblUserGroupConfiguration : EntityTypeConfiguration<tblUserGroup>
        {
            public tblUserGroupConfiguration()
            {
                HasKey(user => user.UserGroupId);
            }
        }
    }
}
