/*
 * Row object that carries one biometric template between a clock and the database. It holds the
 * template as bytes, string or face data, along with the owning Person and the transfer's messages
 * and flags. Most person-related properties are computed from Person, and their setters discard
 * the value, so they always follow the Person the row points to. The ToShow properties turn the
 * template kind and the identification mode into text from MainResource. The constructors that
 * take arguments fill the fingerprint fields and set LastScanErrorState to Duplicated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;
using System.Text;
using BrirariaClocks;

namespace BRIRARIA.FingerDataAccess.Other
{
    using BRIRARIA.FingerDataAccess.Enums;
    using BRIRARIA.FingerDataAccess.Models;

    public class InTransferingFormatTemplate
    {
        public int Id { get; set; }
        /// <summary>
        /// Message, Status and the three flags are public fields rather than properties. The flags
        /// start as false.
        /// </summary>
        public String Message;
        public String Status;
        public bool HaveToBeSaved = false;
        public bool HaveToBeDeleted = false;
        public bool HasError = false;
        public Person Person { get; set; }
        public FingerPrint FingerPrint { get; set; }
        [DisplayName("نوع ساعت")]
        public ClockDeviceType DeviceModel { get; set; }
        public TemplateType TemplateType { get; set; }
        [DisplayName("نوع الگو")]
        public string TemplateTypeToShow
        {
            get
            {
                // Palm and any other unlisted value fall to default and are shown with the same
                // PersonalNumber text as PersonalInfo.
                switch (TemplateType)
                {
                    case TemplateType.Face:
                        return FingerDataAccess.MainResource.Face;
                    case TemplateType.Finger:
                        return FingerDataAccess.MainResource.Finger;
                    case TemplateType.PersonalInfo:
                        return FingerDataAccess.MainResource.PersonalNumber;
                    default:
                        return FingerDataAccess.MainResource.PersonalNumber;
                }
            }
            set
            {
            }
        }
        [DisplayName("شماره انگشت")]
        public int FingerNumber { get; set; }
        [DisplayName("ایندکس انگشت")]
        public int FingerIndex { get; set; }
        [DisplayName("نوع سنسور")]
        public SensorType SensorType { get; set; }
        /// <summary>
        /// The finger and palm templates exist as both bytes and strings. None of the code here
        /// keeps the two forms in step.
        /// </summary>
        [MaxLength(8000)]
        public byte[] TemplateFing { get; set; }
        public string TemplateFingString { get; set; }
        [MaxLength(8000)]
        public byte[] TemplatePalm { get; set; }
        public string TemplatePalmString { get; set; }
        [DisplayName("کیفیت")]
        public int? Quality { get; set; }
        public byte[] Image { get; set; }
        public List<FacePrintData> TemplateFace { get; set; }
        public int FaceDataId { get; set; }
        public string SetNameButton { get; set; }
        public string SetImageButton { get; set; }
        public string GetImageButton { get; set; }
        /// <summary>
        /// The parameterless constructor leaves this at ScanState's default value, while the other
        /// constructors set it to Duplicated.
        /// </summary>
        public ScanState LastScanErrorState { get; set; }
        public IdentificationMode Identification
        {
            get
            {
                // Without a Person this reports FingerPrintOrFaceOrCardOrPassword (23). A Person's
                // own unset mode would be FingerPrintOnly (0).
                if (Person != null)
                    return Person.IdentificationMode;
                else
                    return IdentificationMode.FingerPrintOrFaceOrCardOrPassword;
            }
            set { }
        }
        public String IdentificationToShow
        {
            get
            {
                // Modes without a case, such as None, FingerPrintOrFace or any palm mode, fall to
                // default and are shown with the FingerPrintOrFaceOrCardOrPassword text.
                switch (Identification)
                {
                    case IdentificationMode.FaceOnly:
                        return FingerDataAccess.MainResource.Face;
                    case IdentificationMode.FingerPrintOrPasswordOrCard:
                        return FingerDataAccess.MainResource.FingerPrintOrPasswordOrCard;
                    case IdentificationMode.FingerPrintOnly:
                        return FingerDataAccess.MainResource.FingerPrintOnly;
                    case IdentificationMode.CardOnly:
                        return FingerDataAccess.MainResource.CardOnly;
                    case IdentificationMode.Password:
                        return FingerDataAccess.MainResource.Password;
                    case IdentificationMode.UserId:
                        return FingerDataAccess.MainResource.UserId;
                    case IdentificationMode.FingerPrintOrCard:
                        return FingerDataAccess.MainResource.FingerPrintOrCard;
                    case IdentificationMode.CardOrPassword:
                        return FingerDataAccess.MainResource.CardOrPassword;
                    case IdentificationMode.FingerPrintOrPassword:
                        return FingerDataAccess.MainResource.FingerPrintOrPassword;
                    case IdentificationMode.FaceOrCard:
                        return FingerDataAccess.MainResource.FaceOrCard;
                    case IdentificationMode.FingerPrintAndFace:
                        return FingerDataAccess.MainResource.FingerPrintAndFace;
                    case IdentificationMode.FingerPrintAndCard:
                        return FingerDataAccess.MainResource.FingerPrintAndCard;
                    case IdentificationMode.FingerPrintAndPassword:
                        return FingerDataAccess.MainResource.FingerPrintAndPassword;
                    case IdentificationMode.FingerPrintAndUserId:
                        return FingerDataAccess.MainResource.FingerPrintAndUserId;
                    case IdentificationMode.FaceAndCard:
                        return FingerDataAccess.MainResource.FaceAndCard;
                    case IdentificationMode.FaceAndPassword:
                        return FingerDataAccess.MainResource.FaceAndPassword;
                    case IdentificationMode.CardAndPassword:
                        return FingerDataAccess.MainResource.CardAndPassword;
                    case IdentificationMode.FingerPrintAndPasswordAndCard:
                        return FingerDataAccess.MainResource.FingerPrintAndPasswordAndCard;
                    case IdentificationMode.FingerPrintAndFaceAndCard:
                        return FingerDataAccess.MainResource.FingerPrintAndFaceAndCard;
                    case IdentificationMode.FingerPrintAndCarNumberOrUserId:
                        return FingerDataAccess.MainResource.FingerPrintAndCarNumberOrUserId;
                    case IdentificationMode.FingerPrintAndPasswordAndUserId:
                        return FingerDataAccess.MainResource.FingerPrintAndPasswordAndPIN;
                    case IdentificationMode.FaceAndPasswordAndCard:
                        return FingerDataAccess.MainResource.FaceAndPasswordAndCard;
                    case IdentificationMode.FaceOrCardOrPassword:
                        return FingerDataAccess.MainResource.FaceOrCardOrPassword;
                    case IdentificationMode.FingerPrintAndFaceAndPassword:
                        return FingerDataAccess.MainResource.FingerPrintAndFaceAndPassword;
                    default:
                        return FingerDataAccess.MainResource.FingerPrintOrFaceOrCardOrPassword;
                }

            }
            set { }
        }
        [NotMapped]
        public string CardNumber
        {
            get { return Person != null ? Person.CardNumber : String.Empty; }
            set { }
        }
        [NotMapped]
        public String PersonalCode {
            get 
            {
                // Perno 1234 becomes "1234". Without a Person the result is the string "0", while
                // PersonId gives the number 0.
                if (Person != null)
                    return Person.Perno.ToString();
                else
                    return "0";
            }
            set { }
        }
        [NotMapped]
        public long PersonId
        {
            get 
            {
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
                // Returns an empty string only when there is no Person or both names are exactly
                // empty. A null name is not String.Empty, so two null names give a single space.
                if (Person != null)
                    if (Person.FirstName != String.Empty || Person.LastName != String.Empty)
                        return Person.FirstName + " " + Person.LastName;
                return String.Empty;
            }
            set { }
        }
        public string InClockName
        {
            // Can still be null when the Person's own InClockName is null.
            get { return Person != null ? Person.InClockName : String.Empty; }
            set { }
        }
        public static byte[] GetBytes(string str)
        {
            // ASCII encoding replaces every character above 127 with '?', so non-ASCII text does
            // not survive a round trip. A null string throws ArgumentNullException.
            return Encoding.ASCII.GetBytes(str);
        }

        public static string GetString(byte[] bytes)
        {
            // Bytes above 127 decode as '?'.
            return Encoding.ASCII.GetString(bytes);
        }
        public Bitmap StatusImage { get; set; }
        /// <summary>
        /// Leaves Person null and every other member at its default.
        /// </summary>
        public InTransferingFormatTemplate()
        {

        }
        public InTransferingFormatTemplate(int? fingerIndex, byte[] template, Person person)
        {
            // A missing finger index is treated as index 0.
            if (fingerIndex.HasValue)
                FingerIndex = fingerIndex.Value;
            else
                FingerIndex = 0;
            // The array is stored as given, not copied, so later changes made through the caller's
            // reference show here too.
            TemplateFing = template;
            Person = person;
            if (Person != null)
                PersonId = Person.Perno;
            // Every constructor that takes arguments marks the row as Duplicated.
            LastScanErrorState   = ScanState.Duplicated;
        }
        /// <summary>
        /// fingerprint must not be null, because its members are read for the chained constructor
        /// call before this body runs. DeviceModel and TemplateType are not copied, so they stay at
        /// ST_PRO and Finger.
        /// </summary>
        public InTransferingFormatTemplate(FingerPrint fingerprint)
            : this(fingerprint.FingerIndex, fingerprint.Template, fingerprint.Person)
        {
            FingerNumber = fingerprint.FingerNumber;
            SensorType = fingerprint.SensorType;
            try
            {
                // Quality is copied only when it has a value and Image only when it is non-null,
                // so the defaults remain otherwise.
                if (fingerprint.Quality.HasValue) Quality = fingerprint.Quality;
                if (fingerprint.Image != null) Image = fingerprint.Image;
            }
            catch (Exception) { } 
        }
    }
}
