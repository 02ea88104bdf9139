/*
 * Maps the tblUserAccount table of login accounts. Name, UserName and Password are required and
 * capped at 255 or 50 characters. Each account also holds a group code, a person code and several
 * flags. The nested configuration only restates UserAccountId as the key.
 */
namespace BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel
{
    #region Using...

    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    #endregion

    [Table("tblUserAccount")]
    public class tblUserAccount
    {
        [Key] 
        public int UserAccountId { get; set; }
        public int UserGroupCode { get; set; }
        [MaxLength(50), Required] 
        public string UserName { get; set; }
        [MaxLength(50), Required] 
        public string Password { get; set; }
        public bool IfEntryToSystem { get; set; }
        public bool Status { get; set; }
        /// <summary>
        /// Stored as fixed-length nchar, so SQL Server pads shorter values with spaces up to 50
        /// characters.
        /// </summary>
        [Column(TypeName="nchar"), MaxLength(50)]
        public string IEPwd { get; set; }
        public bool ActiveTalar { get; set; }
        public int SendToTalar { get; set; }
        [MaxLength(255), Required]
        public string Name { get; set; }
        public long PersonCode { get; set; }
        /// <summary>
        /// Mapped to a tinyint column, which matches the byte range of 0 to 255.
        /// </summary>
        [Column(TypeName = "tinyint")]
        public byte Jensiat { get; set; }
        public bool RollCallPermission { get; set; }
        public bool IsOnline { get; set; }
        [MaxLength(150)]
        public string HostName { get; set; }
        [MaxLength(100)]
        public string UserPermission { get; set; }

        public class tblUserAccountConfiguration : EntityTypeConfiguration<tblUserAccount>
        {
            public tblUserAccountConfiguration()
            {
                HasKey(user => user.UserAccountId);
            }
        }
    }
}
