/*
 * Holds one clock device's settings as an Entity Framework entity, mapped to the ClockSetting
 * table, with the people linked to that clock. Most connection details are not columns of their
 * own. They are packed into ConnectionString as a type prefix, a ':' and then ';'-separated
 * key=value items, and are read and written through not-mapped properties. Those properties go
 * through GetConnectionStringValue, SetConnectionStringValue and ClearConnectionStringValue, so
 * every edit rewrites the whole string. Changing ConnectionType swaps the prefix and then drops
 * keys that belong to other connection kinds.
 */
namespace BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using System.Linq;

    [Table("ClockSetting")]
    public class ClockSetting
    {
        #region Constructors
        public ClockSetting()
        {
            // Starts the navigation collection as an empty set, so a new instance can have people
            // added before it is ever loaded or saved.
            People = new HashSet<Person>();
        }

        #endregion Constructors

        #region Properties

        [Required]
        public int ID { get; set; }
        public int FingerprintPictureQuality { get; set; }
        [MaxLength(255)]
        public string Name { get; set; }

        public bool IsActive { get; set; }
        [MaxLength(255)]
        public string ConnectionString { get; set; }
        public int ProtocolType { get; set; }
        public int FingerPrintType { get; set; }
        public long? ClockSerial { get; set; }
        public int ClockType { get; set; }
        public bool MoveEmployeeImage { get; set; }
        public bool MoveFingerprintImage { get; set; }
        public ICollection<Person> People { get; set; }
        public int ExportType { get; set; }
        [DefaultValue(false)]
        public bool DonotLoadUsersAndTemplatesAfterConnecting { get; set; }
        #region NotMapped Properties
        [NotMapped]
        public FingerprintQuality FingerprintPictureQuality1 { get { return (FingerprintQuality)FingerprintPictureQuality; } set { FingerprintPictureQuality = (int)value; } }

        [NotMapped]
        public string FingerprintPictureQualityString
        {
            get
            {
                // Any stored value outside 0 to 3, such as 4, reaches the default branch and shows
                // as an empty string.
                switch (FingerprintPictureQuality1)
                {
                    case FingerprintQuality.High:
                        return MainResource.High;
                    case FingerprintQuality.Medium:
                        return MainResource.Medium;
                    case FingerprintQuality.Low:
                        return MainResource.Low;
                    case FingerprintQuality.NoPicture:
                        return MainResource.NoPicture;
                    default:
                        return string.Empty;
                }
            }
        }

        [NotMapped]
        public BrirariaClocks.ProtocolType ProtocolType1 { get { return (BrirariaClocks.ProtocolType)ProtocolType; } set { ProtocolType = (int)value; } }

        [NotMapped]
        public int BaudRate { get { int result; if (int.TryParse(GetConnectionStringValue("BaudRate"), out result)) return result; return 9600; } set { if (BaudRate != value) SetConnectionStringValue("BaudRate", value.ToString()); } }

        [NotMapped]
        public int ComPort { get { int result; if (int.TryParse(GetConnectionStringValue("ComPort"), out result)) return result; return 1; } set { if (ComPort != value) SetConnectionStringValue("ComPort", value.ToString()); } }

        [NotMapped]
        public bool ChangeBaudrate { get { bool result; if (bool.TryParse(GetConnectionStringValue("ChangeBaudrate"), out result)) return result; return false; } set { if (ChangeBaudrate != value) SetConnectionStringValue("ChangeBaudrate", value.ToString()); } }

        /// <summary>
        /// The property reads and writes the key "TRTAddress", not "TrtAddress";
        /// GetConnectionStringValue matches keys exactly, case included.
        /// </summary>
        [NotMapped]
        public int TrtAddress { get { int result; if (int.TryParse(GetConnectionStringValue("TRTAddress"), out result)) return result; return 1; } set { if (TrtAddress != value) SetConnectionStringValue("TRTAddress", value.ToString()); } }
        [NotMapped]
        public string Ip { get { return GetConnectionStringValue("IP"); } set { if (Ip != value) SetConnectionStringValue("IP", value.ToString()); } }
        [NotMapped]
        public int IpPort { get { int result; if (int.TryParse(GetConnectionStringValue("IPPort"), out result)) return result; return 1; } set { if (IpPort != value) SetConnectionStringValue("IPPort", value.ToString()); } }

        [NotMapped]
        public string Tel { get { return GetConnectionStringValue("Tel"); } set { if (Tel != value) SetConnectionStringValue("Tel", value.ToString()); } }

        /// <summary>
        /// Unlike the other flags, this one defaults to true when the key is missing or cannot be
        /// parsed.
        /// </summary>
        [NotMapped]
        public bool IsTone { get { bool result; if (bool.TryParse(GetConnectionStringValue("IsTone"), out result)) return result; return true; } set { if (IsTone != value) SetConnectionStringValue("IsTone", value.ToString()); } }

        [NotMapped]
        public bool IsProtected { get { bool result; if (bool.TryParse(GetConnectionStringValue("IsProtected"), out result)) return result; return false; } set { if (IsProtected != value) SetConnectionStringValue("IsProtected", value.ToString()); } }
        [NotMapped]
        public string TibboPassword { get { return GetConnectionStringValue("TibboPassword"); } set { if (TibboPassword != value) SetConnectionStringValue("TibboPassword", value); } }

        [NotMapped]
        public FingerprintType FingerprintType1 { get { return (FingerprintType)FingerPrintType; } set { FingerPrintType = (int)value; } }

        /// <summary>
        /// Reads the prefix before the first ':'; assigning a value rewrites the prefix and removes
        /// keys that do not fit the new kind.
        /// </summary>
        [NotMapped]
        public ConnectionType ConnectionType { get { return GetConnectionType(); } set { SetConnectionType(value); } }

        [NotMapped]
        public ClockDeviceType ClockDeviceType
        {
            get
            {
                // Values 1 to 3 pick a specific model. 0 and any other number map to ST_PRO.
                switch (ClockType)
                {
                    case 1:
                        return ClockDeviceType.ST_PROR2;
                    case 2:
                        return ClockDeviceType.ST_Vision;
                    case 3:
                        return ClockDeviceType.ST_Shine;
                    default:
                        return ClockDeviceType.ST_PRO;
                }
            }
        }

        private ConnectionType GetConnectionType()
        {
            if (string.IsNullOrEmpty(ConnectionString)) return ConnectionType.Serial;
            string[] startArray = ConnectionString.Split(':');
            if (startArray.Length < 1) return ConnectionType.Serial;
            // Only the text before the first ':' counts. For example "Modem:Tel=123;" gives Modem,
            // while an unknown or lower-case prefix such as "ip" falls back to Serial.
            switch (startArray[0])
            {
                case "Serial":
                    return ConnectionType.Serial;
                case "Modem":
                    return ConnectionType.Modem;
                case "IP":
                    return ConnectionType.IP;
                default:
                    return ConnectionType.Serial;
            }
        }

        /// <summary>
        /// Defaults to 5000 when the key is missing; WriteTimeout below defaults to 1000 and
        /// WaitBeforeRead to 0. The units are not stated here.
        /// </summary>
        [NotMapped]
        public int ReadTimeout { get { int result; if (int.TryParse(GetConnectionStringValue("ReadTimeout"), out result)) return result; return 5000; } set { if (ReadTimeout != value) SetConnectionStringValue("ReadTimeout", value.ToString()); } }

        [NotMapped]
        public int WriteTimeout { get { int result; if (int.TryParse(GetConnectionStringValue("WriteTimeout"), out result)) return result; return 1000; } set { if (WriteTimeout != value) SetConnectionStringValue("WriteTimeout", value.ToString()); } }

        /// <summary>
        /// زمان انتظار برای شروع خواندن پاسخ از دستگاه بعد از ارسال دستور
        /// </summary>
        [NotMapped]
        public int WaitBeforeRead { get { int result; if (int.TryParse(GetConnectionStringValue("WaitBeforeRead"), out result)) return result; return 0; } set { if (WaitBeforeRead != value) SetConnectionStringValue("WaitBeforeRead", value.ToString()); } }

        #endregion NotMapped Properties

        #endregion Properties

        #region Private Methods

        private void SetConnectionType(ConnectionType connectionType)
        {
            bool isNewConnectionString = false;
            string[] startArray = null;
            if (string.IsNullOrEmpty(ConnectionString)) isNewConnectionString = true;
            else
            {
                // Splits only at the first ':' so the key list after it stays intact. A string
                // without any ':' counts as new, and its old text is thrown away.
                startArray = ConnectionString.Split(new[] { ':' }, 2);
                if (startArray.Length < 2)
                    isNewConnectionString = true;
            }

            // The enum name becomes the prefix, which matches the literal cases GetConnectionType
            // reads back.
            if (isNewConnectionString)
                ConnectionString = connectionType + ":";
            else
                ConnectionString = connectionType + ":" + startArray[1];

            // Each case removes keys of the other kinds. Modem keeps BaudRate and ComPort, because
            // a modem connection still uses a serial port, and Serial drops Tel and IsTone.
            switch (connectionType)
            {
                case ConnectionType.IP:
                    ClearConnectionStringValue("BaudRate");
                    ClearConnectionStringValue("ComPort");
                    ClearConnectionStringValue("Tel");
                    ClearConnectionStringValue("IsTone");
                    break;

                case ConnectionType.Serial:
                    ClearConnectionStringValue("IP");
                    ClearConnectionStringValue("IPPort");
                    ClearConnectionStringValue("Tel");
                    ClearConnectionStringValue("IsTone");

                    break;

                case ConnectionType.Modem:
                    ClearConnectionStringValue("IP");
                    ClearConnectionStringValue("IPPort");
                    break;
            }
        }

        /// <summary>
        /// Returns the first match. An item without '=' is skipped. Only the first ':' and the
        /// first '=' of an item split, so values may hold them; a ';' still ends a value.
        /// </summary>
        private string GetConnectionStringValue(string key)
        {
            // A null or empty string, or one with no ':', gives an empty string. The typed getters
            // then fall back to their defaults.
            if (string.IsNullOrEmpty(ConnectionString)) return "";
            string[] startArray = ConnectionString.Split(new[] { ':' }, 2);
            if (startArray.Length < 2) return "";
            string[] items = (startArray[1]).Split(';');
            foreach (var item in items)
            {
                string[] values = item.Split(new[] { '=' }, 2);
                if (values.Length > 1)
                {
                    if (values[0] == key)
                        return values[1];
                }
            }
            return "";

        }

        private void SetConnectionStringValue(string key, string value)
        {
            string newConnectionString = string.Empty;
            // An empty string is first given the Serial prefix, so writing any value to a blank
            // setting also makes it a Serial connection.
            if (string.IsNullOrEmpty(ConnectionString)) ConnectionString = "Serial:";

            string[] startArray = ConnectionString.Split(new[] { ':' }, 2);
            newConnectionString = startArray[0] + ":";

            // With a prefix but no ':', the key is appended without a trailing ';'. For example
            // "IP" plus ComPort=2 gives "IP:ComPort=2".
            if (startArray.Length < 2)
            {
                ConnectionString = newConnectionString + key + "=" + value;
                return;
            }



            bool find = false;
            string[] items = (startArray[1]).Split(';');
            foreach (var item in items)
            {
                // The whole key list is rebuilt. Blank items and items without '=' are dropped,
                // and every kept item ends in ';'. For example "Serial:BaudRate=9600;ComPort=1"
                // with ComPort set to 3 becomes "Serial:BaudRate=9600;ComPort=3;".
                if (!string.IsNullOrEmpty(item.Trim()))
                {
                    string[] values = item.Split('=');
                    if (values.Length > 1
                        )
                    {
                        if (values[0] == key)
                        {
                            newConnectionString += key + "=" + value + ";";
                            find = true;
                        }
                        else
                        {
                            newConnectionString += item + ";";
                        }
                    }
                }

            }
            // A key that is not present yet is appended at the end, after the existing items.
            if (!find)
                newConnectionString += key + "=" + value + ";";

            ConnectionString = newConnectionString;
        }

        private void ClearConnectionStringValue(string key)
        {
            if (string.IsNullOrEmpty(ConnectionString)) return;
            string[] startArray = ConnectionString.Split(new[] { ':' }, 2);
            if (startArray.Length < 2) return;
            string newConnectionString = startArray[0] + ":";
            // Keeps each non-blank item that has an '=' and whose key differs from the one given,
            // then joins them with a trailing ';'. Like the setter, it also drops blank items and
            // items without '='.
            newConnectionString = (from item in (startArray[1]).Split(';') where item.Trim() != "" select new { item, keyValue = item.Split('=') } into c where c.keyValue.Length > 1 where c.keyValue[0] != key select c.item).Aggregate(newConnectionString, (current, item) => current + (item + ";"));
            ConnectionString = newConnectionString;
        }



        #endregion Private Methods

        #region Overrided Methods
        public override bool Equals(object obj)
        {
            if (obj == null || obj is ClockSetting == false)
                return false;

            ClockSetting s = obj as ClockSetting;
            // Two settings count as equal only when name, ID, the full connection string text and
            // the serial number all match. A different key order in ConnectionString makes them
            // unequal.
            return Name == s.Name && ID == s.ID && ConnectionString == s.ConnectionString && ClockSerial == s.ClockSerial;
        }
        #endregion

        #region Static Members

        /// <summary>
        /// The flag is static, so it is shared by every ClockSetting in the process rather than
        /// kept per record.
        /// </summary>
        static bool _isLoading;
        [NotMapped]
        public static bool IsLoading { get { return _isLoading; } set { _isLoading = value; } }

        #endregion Static Members

        /// <summary>
        /// Fluent mapping that makes ID the primary key; it must be registered with the model
        /// builder to take effect.
        /// </summary>
        public class ClockSettingConfiguration : EntityTypeConfiguration<ClockSetting>
        {
            public ClockSettingConfiguration()
            {
                HasKey(c => c.ID);
            }
        }
        public enum FingerprintQuality
        {
            High,
            Medium,
            Low,
            NoPicture
        }
    }
}
