using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRIRARIA.FingerDataAccess.Models
{
    using BRIRARIA.FingerDataAccess.Enums;

    [Table("Person")]
    [DisplayName("پرسنل")]
    public class Person
    {
        public int Id { get; set; }

        /// <summary>
        /// کد پرسنلی
        /// </summary>
        [DisplayName("کد پرسنلی")]
        public Int64 Perno { get; set; }

        /// <summary>
        /// نام
        /// </summary>
        [MaxLength(255)]
        [DisplayName("نام")]
        public string FirstName { get; set; }

        /// <summary>
        /// نام خانوادگی
        /// </summary>
        [MaxLength(255)]
        [DisplayName("نام خانوادگی")]
        public string LastName { get; set; }

        /// <summary>
        /// شماره پرسنلی
        /// </summary>
        [DisplayName("شماره پرسنلی")]
        public string CardNumber { get; set; }

        /// <summary>
        /// توضیحات
        /// </summary>
        [MaxLength(255)]
        [DisplayName("توضیحات")]
        public string Description { get; set; }

        /// <summary>
        /// رمز مدیر
        /// </summary>

        [MaxLength(50)]
        [DisplayName("رمز مدیر")]
        public string ManagerPassword { get; set; }

        /// <summary>
        /// گرفتن عکس هنگام ورود و خروج - فقط در تیبو مورد استفاده قرار میگیرد
        /// </summary>
        [DisplayName("گرفتن عکس ورود و خروج")]
        public bool GetIoImage { get; set; }

        /// <summary>
        /// مدیر
        /// </summary>
        [DisplayName("مدیر")]
        public bool Manager { get; set; }

        /// <summary>
        /// آیا دسترسی به ورود و خورج دارد یا خیر
        /// </summary>
        [DisplayName("مجوز تردد")]
        public bool IsIoAllowed { get; set; }

        /// <summary>
        /// آیا مجاز به فرمان رله هست یا خیر
        /// </summary>
        [DisplayName("فعال شدن رله")]
        public bool IsRelayAllowed { get; set; }

        /// <summary>
        /// Stored in an SQL Server image column with no length limit.
        /// </summary>
        [MaxLength]
        [Column(TypeName = "image")]
        public byte[] PersonelImage { get; set; }

        /// <summary>
        /// در تیپرو تعداد کراکتر کمتر از 64 و در تیبو کمتر یا مساوی 30 می باشد
        /// </summary>
        [DisplayName("نام در ساعت")]
        public string InClockName { get; set; }


        public int Authority { get; set; }

        /// <summary>
        /// فقط برای کار تیبو
        /// شماره کارت دسترسی اگر به صورت هگزادسیم باشد
        /// </summary>
        public string CardNumberHex { get; set; }

        /// <summary>
        /// شیوه های تشخیص
        /// </summary>
        [DisplayName("نوع تشخیص")]
        public IdentificationMode IdentificationMode { get; set; }

        /// <summary>
        /// شیوه های تشخیص
        /// </summary>
        [NotMapped]
        public int CheckMethodType { get; set; }

        /// <summary>
        /// رمز ورود - فقط برای تیپرو استفاده می شود
        /// </summary>
        public string Password { get; set; }


        public virtual Section Section { get; set; }
        public virtual List<FacePrint> Faceprints { get; set; }
        public virtual List<FingerPrint> FingerPrints { get; set; }
        public virtual List<PalmPrint> PalmPrints { get; set; }
        public virtual List<ClockDevice> ClockDevices { get; set; }

        #region unmapped properties

        /// <summary>
        /// روش تشخیص که موقع بازگرداندن سوابق یا ثبت تردد لازم می باشد
        /// این فیلد در جدول نگاشت نخواهد شد
        /// </summary>
        [NotMapped]
        public IdentificationMode TempraryIdentificationMode { get; set; }

        /// <summary>
        /// شماره روش تشخیص که موقع بازگرداندن سوابق یا ثبت تردد لازم می باشد
        /// این فیلد در جدول نگاشت نخراهد شد
        /// </summary>
        [NotMapped]
        public int TempraryCheckMethodType { get; set; }

        /// <summary>
        /// شماره ای که باز کردن در برای هر پرسنل بر عهده دارد
        /// </summary>
        [NotMapped]
        public int TempraryOpenDoorType { get; set; }

        /// <summary>
        /// نمایش نام در برخی از گرید ها
        /// </summary>
        [NotMapped]
        public string FullName
        {
            // Shown as "Last-First", for example LastName "Smith" and FirstName "John" give
            // "Smith-John".
            get { return LastName + "-" + FirstName; }
            set
            {
                // A value with two or more hyphens leaves both names unchanged, so names
                // containing '-' do not round-trip. A null value throws.
                var p = value.Split('-');
                if (p.Length == 1)
                {
                    LastName = p[0];
                    FirstName = String.Empty;
                }
                else if (p.Length == 2)
                {
                    LastName = p[0];
                    FirstName = p[1];
                }
            }
        }

        /// <summary>
        /// Static and shared by all Person instances. EF does not map it.
        /// </summary>
        [NotMapped]
        public static bool IsLoading { get; set; }

        #endregion
    }
}
