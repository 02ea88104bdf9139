/*
 * Entity for one face enrollment of a person on a given clock model. It holds the face index and
 * the FacePrintData rows that make up the template.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace BRIRARIA.FingerDataAccess.Models
{
    using BRIRARIA.FingerDataAccess.Enums;

    [DisplayName("چهره")]
    public class FacePrint
    {
        public int Id { get; set; }
        [DisplayName("نوع ساعت")]
        public ClockDeviceType DeviceModel { get; set; }
        public virtual List<FacePrintData> FaceprintDatas { get; set; }
        [DisplayName("ایندکس چهره")]
        public int FaceIndex { get; set; }

        public virtual Person Person { get; set; }
    }
}
