/*
 * Holds one piece of face template text and its FaceDataId, linked to the FacePrint it belongs to.
 */
namespace BRIRARIA.FingerDataAccess.Models
{
    public class FacePrintData
    {
        public int Id { get; set; }
        public int FaceDataId { get; set; }
        public string Template { get; set; }

        public virtual FacePrint FacePrint { get; set; }
    }
}
