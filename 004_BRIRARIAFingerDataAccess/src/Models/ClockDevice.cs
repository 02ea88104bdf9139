using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BrirariaClocks;

namespace BRIRARIA.FingerDataAccess.Models
{
    using BRIRARIA.FingerDataAccess.Enums;

    /// <summary>
    /// Clock device settings. Persons is the reverse side of Person.ClockDevices.
    /// </summary>
    [DisplayName("ساعت ها")]
    public class ClockDevice
    {

        public int Id { get; set; }

        /// <summary>
        /// نوع تشخیص
        /// </summary>
        [DisplayName("نوع تشخیص")]
        public DetectionType DetectionType { get; set; }

        /// <summary>
        /// مدل ساعت
        /// </summary>
        [DisplayName("مدل دستگاه")]
        public ClockDeviceType Model { get; set; }

        /// <summary>
        /// نوع سنسور اثر انگشت
        /// </summary>
        [DisplayName("نوع سنسور")]
        public SensorType SensorType { get; set; }

        [DisplayName("نام")]
        public string Name { get; set; }

        [DisplayName("فعال")]
        public bool IsActive { get; set; }

        /// <summary>
        /// نوع پروتکل ارتباط با ساعت
        /// </summary>
        [DisplayName("نوع پروتکل")]
        public ProtocolType ProtocolType { get; set; }

        /// <summary>
        /// شماره سریال دستگاه
        /// </summary>
        [DisplayName("شماره سریال")]
        public string SerialNumber { get; set; }

        /// <summary>
        /// تخلیه بر اساس
        /// </summary>
        [DisplayName("تخلیه بر اساس")]
        public DumpingBasedOn DumpingBasedOn { get; set; }

        /// <summary>
        /// دریافت تصویر کارکنان در حین خواندن سوابق
        /// </summary>
        [DisplayName("انتقال تصویر پرسنل")]
        public bool MoveEmployeeImage { get; set; }

        /// <summary>
        /// دریافت تصویر اثر انگشت هنگام دریافت سوابق
        /// </summary>
        [DisplayName("انتقال تصویر اثر انگشت")]
        public bool MoveFingerprintImage { get; set; }

        /// <summary>
        /// کیفیت تصاویر اثر انگشت
        /// </summary>
        [DisplayName("کیفیت اثر انگشت")]
        public FingerprintQuality FingerprintQuality { get; set; }

        /// <summary>
        /// راه ارتباطی با ساعت IP / Serial / Modem
        /// </summary>
        [DisplayName("نوع ارتباط")]
        public ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// سرعت پورت سریال
        /// </summary>
        [DefaultValue(9600)]
        [DisplayName("باد ریت")]
        public int BaudRate { get; set; }

        /// <summary>
        /// پورت سریال
        /// </summary>
        [DisplayName("درگاه سریال")]
        public int SerialPort { get; set; }

        /// <summary>
        /// آدرس ترمینال
        /// </summary>
        [DisplayName("آدرس تی آر تی")]
        public int TrtAddress { get; set; }

        /// <summary>
        /// آدرس شبکه ساعت
        /// </summary>
        [DisplayName("آی پی")]
        public string Ip { get; set; }

        /// <summary>
        /// پورت شبکه ساعت
        /// </summary>
        [DisplayName("پورت شبکه")]
        public int TcpPort { get; set; }

        /// <summary>
        /// شماره تلفن ساعت
        /// </summary>
        [DisplayName("تلفن")]
        public string Tel { get; set; }

        /// <summary>
        /// از صدا برای اطلاع رسانی استفاده کنیم یا نه
        /// </summary>
        public bool IsTone { get; set; }

        /// <summary>
        /// زمان تایم اوت خواندن از پورت
        /// </summary>
        [DefaultValue(5000)]
        public int ReadTimeout { get; set; }

        /// <summary>
        /// زمان تایم اوت نوشتن در پورت
        /// </summary>
        [DefaultValue(1000)]
        public int WriteTimeout { get; set; }

        /// <summary>
        /// تعداد میلی ثانیه‌ای که قبل از خواندن، مکث می‌کنیم
        /// </summary>
        [DefaultValue(0)]
        public int WaitBeforeRead { get; set; }

        public bool IsProtected { get; set; }

        /// <summary>
        /// رمز ساعت
        /// </summary>
        [DisplayName("پسورد ساعت")]
        public string ClockPassword { get; set; }
        
        /// <summary>
        /// پسورد تیبو
        /// </summary>

        [DisplayName("پسورد تیبو")]
        public string TibboPassword { get; set; }
        
        /// <summary>
        /// موقع اتصال فایل تمپلت ها را دیگر نخوانیم
        /// </summary>
        [DefaultValue(false)]
        public bool DoNotLoadTemplateAfterConnect { get; set; }

        /// <summary>
        /// These two flags choose, separately for reading and for writing, whether text is encoded
        /// when exchanged with the clock.
        /// </summary>
        public bool UseEncodingForGet { get; set; }
        public bool UseEncodingForSet { get; set; }
        /// <summary>
        /// Not stored. It holds only in-memory state for the current session.
        /// </summary>
        [NotMapped]
        public bool ChangeBaudrate { get; set; }

        /// <summary>
        /// Because the property is NotMapped, MaxLength creates no column limit and is not enforced
        /// by the database.
        /// </summary>
        [MaxLength(255)]
        [NotMapped]
        public string ConnectionString { get; set; }

        /// <summary>
        /// A static value shared by every ClockDevice instance. Setting it affects all devices at
        /// once.
        /// </summary>
        [NotMapped]
        public static bool IsLoading { get; set; }

        public virtual List<Person> Persons { get; set; }
    }
}
