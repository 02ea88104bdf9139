namespace BRIRARIA.FingerDataAccess {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MainResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MainResource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRIRARIA.FingerDataAccess.MainResource", typeof(MainResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Card and password.
        /// </summary>
        internal static string CardAndPassword {
            get {
                return ResourceManager.GetString("CardAndPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Card only.
        /// </summary>
        internal static string CardOnly {
            get {
                return ResourceManager.GetString("CardOnly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Card or password.
        /// </summary>
        internal static string CardOrPassword {
            get {
                return ResourceManager.GetString("CardOrPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error in adding personel image.
        /// </summary>
        internal static string ErrorInAddingPersonelImage {
            get {
                return ResourceManager.GetString("ErrorInAddingPersonelImage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error in adding personel to device.
        /// </summary>
        internal static string ErrorInAddingPersonelToDevice {
            get {
                return ResourceManager.GetString("ErrorInAddingPersonelToDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Face.
        /// </summary>
        internal static string Face {
            get {
                return ResourceManager.GetString("Face", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Face and card.
        /// </summary>
        internal static string FaceAndCard {
            get {
                return ResourceManager.GetString("FaceAndCard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Face and password.
        /// </summary>
        internal static string FaceAndPassword {
            get {
                return ResourceManager.GetString("FaceAndPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Face and password and card.
        /// </summary>
        internal static string FaceAndPasswordAndCard {
            get {
                return ResourceManager.GetString("FaceAndPasswordAndCard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Face or card.
        /// </summary>
        internal static string FaceOrCard {
            get {
                return ResourceManager.GetString("FaceOrCard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Face or card or password.
        /// </summary>
        internal static string FaceOrCardOrPassword {
            get {
                return ResourceManager.GetString("FaceOrCardOrPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Finger.
        /// </summary>
        internal static string Finger {
            get {
                return ResourceManager.GetString("Finger", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint and card number or user id.
        /// </summary>
        internal static string FingerPrintAndCarNumberOrUserId {
            get {
                return ResourceManager.GetString("FingerPrintAndCarNumberOrUserId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint and card.
        /// </summary>
        internal static string FingerPrintAndCard {
            get {
                return ResourceManager.GetString("FingerPrintAndCard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint and face.
        /// </summary>
        internal static string FingerPrintAndFace {
            get {
                return ResourceManager.GetString("FingerPrintAndFace", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint and face and card.
        /// </summary>
        internal static string FingerPrintAndFaceAndCard {
            get {
                return ResourceManager.GetString("FingerPrintAndFaceAndCard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint and face and password.
        /// </summary>
        internal static string FingerPrintAndFaceAndPassword {
            get {
                return ResourceManager.GetString("FingerPrintAndFaceAndPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint and password.
        /// </summary>
        internal static string FingerPrintAndPassword {
            get {
                return ResourceManager.GetString("FingerPrintAndPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint and password and card.
        /// </summary>
        internal static string FingerPrintAndPasswordAndCard {
            get {
                return ResourceManager.GetString("FingerPrintAndPasswordAndCard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint and password and PIN.
        /// </summary>
        internal static string FingerPrintAndPasswordAndPIN {
            get {
                return ResourceManager.GetString("FingerPrintAndPasswordAndPIN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint and user id.
        /// </summary>
        internal static string FingerPrintAndUserId {
            get {
                return ResourceManager.GetString("FingerPrintAndUserId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint only.
        /// </summary>
        internal static string FingerPrintOnly {
            get {
                return ResourceManager.GetString("FingerPrintOnly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint or card.
        /// </summary>
        internal static string FingerPrintOrCard {
            get {
                return ResourceManager.GetString("FingerPrintOrCard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint or face or card or password.
        /// </summary>
        internal static string FingerPrintOrFaceOrCardOrPassword {
            get {
                return ResourceManager.GetString("FingerPrintOrFaceOrCardOrPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint or password.
        /// </summary>
        internal static string FingerPrintOrPassword {
            get {
                return ResourceManager.GetString("FingerPrintOrPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fingerprint or password or card.
        /// </summary>
        internal static string FingerPrintOrPasswordOrCard {
            get {
                return ResourceManager.GetString("FingerPrintOrPasswordOrCard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        internal static string High {
            get {
                return ResourceManager.GetString("High", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        internal static string Low {
            get {
                return ResourceManager.GetString("Low", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exceed allow manager accounts.
        /// </summary>
        internal static string ManagerExceed {
            get {
                return ResourceManager.GetString("ManagerExceed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Medium.
        /// </summary>
        internal static string Medium {
            get {
                return ResourceManager.GetString("Medium", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No picture.
        /// </summary>
        internal static string NoPicture {
            get {
                return ResourceManager.GetString("NoPicture", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Personal number.
        /// </summary>
        internal static string PersonalNumber {
            get {
                return ResourceManager.GetString("PersonalNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        internal static string UnKnown {
            get {
                return ResourceManager.GetString("UnKnown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User id.
        /// </summary>
        internal static string UserId {
            get {
                return ResourceManager.GetString("UserId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to These users could not be converted:.
        /// </summary>
        internal static string UsersCannotConvert {
            get {
                return ResourceManager.GetString("UsersCannotConvert", resourceCulture);
            }
        }
    }
}
