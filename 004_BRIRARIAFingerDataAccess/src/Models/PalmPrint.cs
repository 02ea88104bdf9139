/*
 * Entity Framework entity holding one biometric template, the sensor and device types that go with
 * it, and a link to its person.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Data.Entity;

namespace BRIRARIA.FingerDataAccess.Models
{
    using BRIRARIA.FingerDataAccess.Enums;

    [DisplayName("اثر انگشت")]
    public class PalmPrint
    {
        [Key]
        public Int64 Id { get; set; }
        [DisplayName("نوع سنسور")]
        public SensorType SensorType { get; set; }

        /// <summary>
        /// Caps the stored template at 8000 bytes, which also bounds the mapped column size.
        /// </summary>
        [MaxLength(8000)]
        public Byte[] Template { get; set; }

        [DisplayName("نوع ساعت")]
        public ClockDeviceType DeviceModel { get; set; }

        public virtual Person Person { get; set; }
    }
}
