/*
 * Identifies which clock hardware family an IClock implementation drives.
 */
namespace DeviceManagement.Controls.Clocks
{
    public enum DeviceType { FingFaceZk = 0, FaceZk = 1, StVision = 2, StPro = 3, StShine = 4 }
}
