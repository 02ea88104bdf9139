// Stand-in for the maker's clock device library (BrirariaClocks): records, event arguments and exceptions.
using System;
using System.Collections.Generic;

namespace BrirariaClocks
{
    public class SensorRecord
    {
        public long ID { get; set; }
        public ScanState ScanState { get; set; }
        public DateTime DateTime { get; set; }
        public int Quality { get; set; }
        public int Size { get; set; }
        public int Command { get; set; }
    }

    public class TemplateRecord
    {
        public short FingerIndex { get; set; }
        public byte[] Template1 { get; set; }
        public byte[] Template2 { get; set; }
        public byte[] TemplateImage { get; set; }
        public byte Quality { get; set; }
    }

    public class EmployeeRecord
    {
        public long EmployeeId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ManagerPassword { get; set; }
        public string CardId { get; set; }
        public bool GetIoImage { get; set; }
        public bool IsIoAllowed { get; set; }
        public bool Manager { get; set; }
        public bool IsRelayAllowed { get; set; }
        public int SectionId { get; set; }
        public byte[] PersonalImage { get; set; }
        public int FingerprintCount { get; set; }
        public bool[] Fingerprints { get; set; } = new bool[10];
        public List<TemplateRecord> Templates { get; set; } = new List<TemplateRecord>();

        internal EmployeeRecord Copy()
        {
            var copy = (EmployeeRecord)MemberwiseClone();
            copy.Fingerprints = (bool[])Fingerprints.Clone();
            copy.Templates = new List<TemplateRecord>(Templates ?? new List<TemplateRecord>());
            return copy;
        }
    }

    public class SectionRecord
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class SensorUser
    {
        public int UserId { get; set; }
        public int SubID { get; set; }
        public List<int> SubIds { get; set; } = new List<int>();
    }

    public class VerifyResult
    {
        public ScanState ScanState { get; set; }
    }

    public class StFaceUserInfo
    {
        public long Id { get; set; }
        public string CardNumber { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }
        public string PersonalNumber { get; set; }
        public FaceIdAuthority Authority { get; set; }
        public int Privilege { get; set; }
        public ZkVerifyStyle VerifyStyle { get; set; }
        public List<string> FaceData { get; set; } = new List<string>();
        public byte[] FaceImage { get; set; }
    }

    public class StFaceFingerUserInfo : StFaceUserInfo
    {
        public class Finger
        {
            public int FingerIndex { get; set; }
            public string Template { get; set; }
        }

        public List<Finger> FingerData { get; set; } = new List<Finger>();
    }

    public class StFaceEmployeeInfoRecord : StFaceUserInfo
    {
    }

    public class EnrollFingerprintEventArgs : EventArgs
    {
        public bool Cancelled { get; set; }
        public SensorRecord SensorResult { get; set; }
    }

    public class VerifyFingerprintEventArgs : EventArgs
    {
        public ScanState SensorResult { get; set; }
    }

    public class IdentifyFingerprintEventArgs : EventArgs
    {
        public SensorRecord SensorResult { get; set; }
    }

    public class SendNotificationEventHandlerEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>Thrown when the device at the connection's address does not answer.</summary>
    public class ConnectionSendCommandException : Exception
    {
        public ConnectionSendCommandException(string message) : base(message) { }
    }

    public class HardwareException : Exception
    {
        public HardwareException(string message) : base(message) { }
    }
}
