/*
 * Entity for one stored fingerprint template of a person. Unmapped read-only properties expose the
 * owner's card number, personal code and name. The methods compare template bytes, with or without
 * also checking the owner and sensor type.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace BRIRARIA.FingerDataAccess.Models
{
    using BRIRARIA.FingerDataAccess.Enums;

    [DisplayName("اثر انگشت")]
    public class FingerPrint
    {
        public int Id { get; set; }
        /// <summary>
        /// شماره انگشت اصلی شخص
        /// </summary>
        [DisplayName("شماره انگشت")]
        public int FingerNumber { get; set; }
        /// <summary>
        /// فقط برای نمایش در دیتا گرید
        /// </summary>
        [DisplayName("ایندکس انگشت")]
        public int FingerIndex { get; set; }

        /// <summary>
        /// تشخیص دستگاه سنسور فلان شرکت
        /// </summary>
        [DisplayName("نوع سنسور")]
        public SensorType SensorType { get; set; }
        /// <summary>
        /// این فیلد می تواند یکی از دو قالب ساپرما یا بایومتریک را داشته باشد
        /// </summary>
        [MaxLength(8000)]
        public byte[] Template { get; set; }
        /// <summary>
        /// کیفیت تصویر سنسور ورود و خروج
        /// </summary>
        [DisplayName("کیفیت")]
        public int? Quality { get; set; }
        public byte[] Image { get; set; }
        [DisplayName("نوع ساعت")]
        public ClockDeviceType DeviceModel { get; set; }


        public virtual Person Person { get; set; }

        #region Unmapped

        /// <summary>
        /// The unmapped getters read from Person, and their empty setters throw away any value
        /// assigned, so these properties always reflect the linked Person.
        /// </summary>
        [NotMapped]
        public string CardNumber
        {
            get { return Person != null ? Person.CardNumber : String.Empty; }
            set { }
        }
        [NotMapped]
        public Int64 Perno
        {
            get 
            {
                // Without a Person the personal code is 0.
                if (Person != null)
                    return Person.Perno;
                else
                    return 0;
            }
            set { }
        }
        [NotMapped]
        public String PersonName
        {
            get
            {
                // Joins first and last name with one space, so "A" and "B" give "A B". A null part
                // counts as empty, so a missing last name gives "A ".
                return Person != null?Person.FirstName + " " + Person.LastName:String.Empty;
            }
            set { }
        }

        #endregion
        /// <summary>
        /// بررسی مشابه بودن تمپلت
        /// </summary>
        public bool TemplatesEquals(object obj)
        {
            var fing2 = obj as FingerPrint;
            if (fing2 == null)
                return false;
            // Person is compared by reference, because Person defines no == operator, so both
            // objects must point at the same Person instance, or both must have none. The template
            // bytes and SensorType must also match.
            return Person == fing2.Person && IsEqualTemplates(Template, fing2.Template) && SensorType == fing2.SensorType;
        }
        public bool IsTemplatesEqual(object obj)
        {
            FingerPrint fing2 = obj as FingerPrint;
            // Compares only the template bytes and ignores Person and SensorType.
            return (fing2 != null) && IsEqualTemplates(Template, fing2.Template);
        }
        public bool IsEqualTemplates(byte[] template1, byte[] template2)
        {
            // A null on either side gives false, so two fingerprints that both lack a template are
            // never equal.
            if (template1 == null || template2 == null)
                return false;
            if (template1.Length != template2.Length)
                return false;
            // The indexed Where finds positions whose bytes differ, and Any stops at the first
            // one. For {1,2,3} against {1,9,3}, index 1 differs, so the result is false.
            return !template1.Where((t, i) => t != template2[i]).Any();
        }
    }
}
