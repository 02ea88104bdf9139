// Stand-in for the maker's clock device library (BrirariaClocks): ZK face and face+finger devices and the
// Tibbo network module list, answered by the simulated device at the connection's address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BrirariaClocks
{
    public abstract class FaceDeviceBase<TUser> : Hardware where TUser : StFaceUserInfo, new()
    {
        protected FaceDeviceBase(TCPIPConnection connection) : base(connection) { }

        public bool TestConnection() { return Probe(d => _connection.Connected = true); }
        public int GetDeviceCapacity() { return Run(d => SimulatedDevice.Capacity); }
        public string GetFirmwareVersion() { return Run(d => "SIM-96.1"); }
        public string GetModel() { return Run(d => "Simulated face clock"); }

        public bool SetUserInfo(TUser user)
        {
            return Run(d =>
            {
                var stored = new StFaceFingerUserInfo();
                Copy(user, stored);
                if (user is StFaceFingerUserInfo withFingers)
                    stored.FingerData = withFingers.FingerData.Select(f => new StFaceFingerUserInfo.Finger { FingerIndex = f.FingerIndex, Template = f.Template }).ToList();
                d.FaceUsers[user.Id] = stored;
                return true;
            });
        }

        public bool GetUserListAsync(ref List<TUser> users)
        {
            var list = Run(d => d.FaceUsers.Values.Select(stored =>
            {
                var user = new TUser();
                Copy(stored, user);
                if (user is StFaceFingerUserInfo withFingers)
                    withFingers.FingerData = stored.FingerData.Select(f => new StFaceFingerUserInfo.Finger { FingerIndex = f.FingerIndex, Template = f.Template }).ToList();
                return user;
            }).ToList());
            if (users == null)
                users = new List<TUser>();
            users.AddRange(list);
            return true;
        }

        public bool DeleteUser(long userId)
        {
            return Run(d => d.FaceUsers.Remove(userId) | d.FaceImages.Remove(userId.ToString()));
        }

        public bool DeleteUserFaceTemplate(long userId, int faceIndex)
        {
            return Run(d =>
            {
                StFaceFingerUserInfo user;
                if (!d.FaceUsers.TryGetValue(userId, out user) || user.FaceData.Count == 0)
                    return false;
                user.FaceData.Clear();
                return true;
            });
        }

        /// <summary>Sends the user's picture file (dir\id.jpg) to the device.</summary>
        public void SendImageToDevice(string userId, string directory)
        {
            var path = Path.Combine(directory, userId + ".jpg");
            Run(d => d.FaceImages[userId] = File.ReadAllBytes(path));
        }

        /// <summary>Writes the device's picture of the user to dir\id.jpg, when it has one.</summary>
        public void GetImageFromDevice(string userId, string directory)
        {
            byte[] image = null;
            Run(d => d.FaceImages.TryGetValue(userId, out image));
            if (image != null)
                File.WriteAllBytes(Path.Combine(directory, userId + ".jpg"), image);
        }

        static void Copy(StFaceUserInfo from, StFaceUserInfo to)
        {
            to.Id = from.Id;
            to.CardNumber = from.CardNumber;
            to.Password = from.Password;
            to.UserName = from.UserName;
            to.PersonalNumber = from.PersonalNumber;
            to.Authority = from.Authority;
            to.Privilege = from.Privilege;
            to.VerifyStyle = from.VerifyStyle;
            to.FaceData = (from.FaceData ?? new List<string>()).ToList();
            to.FaceImage = from.FaceImage;
        }
    }

    public class FaceDevice : FaceDeviceBase<StFaceUserInfo>
    {
        public FaceDevice(TCPIPConnection connection) : base(connection) { }
    }

    public class FaceFingerDevice : FaceDeviceBase<StFaceFingerUserInfo>
    {
        public FaceFingerDevice(TCPIPConnection connection) : base(connection) { }

        public bool DeleteUserFingerTemplate(long userId, int fingerIndex)
        {
            return Run(d =>
            {
                StFaceFingerUserInfo user;
                return d.FaceUsers.TryGetValue(userId, out user) && user.FingerData.RemoveAll(f => f.FingerIndex == fingerIndex) > 0;
            });
        }
    }

    /// <summary>ZK face device.</summary>
    public class StFaceZ : FaceDevice
    {
        public StFaceZ(TCPIPConnection connection) : base(connection) { }
    }

    /// <summary>ZK face and fingerprint device.</summary>
    public class StClockZ : FaceFingerDevice
    {
        public StClockZ(TCPIPConnection connection) : base(connection) { }
    }

    /// <summary>A Tibbo network module as found on the network.</summary>
    public class TibboDS
    {
        public string MACAddress { get; set; }
        public string IPAddress { get; set; }
        public string OwnerName { get; set; }
        public string DeviceName { get; set; }
        public DSDataConnectionStatus DataConnectionStatus { get; set; }
        public DSErrorStatus ErrorStatus { get; set; }
        public DSIPAddressStatus IPAddressStatus { get; set; }
        public DSOverflowState EthernetToSerialBufferOverflowState { get; set; }
        public DSOverflowState SerialToEthernetBufferOverflowState { get; set; }
        public DSProgrammingMode ProgrammingMode { get; set; }
    }

    public static class TibboDSManager
    {
        /// <summary>The simulated devices made so far in this process (only local addresses exist).</summary>
        public static List<TibboDS> ActiveDevices()
        {
            return SimulatedDevice.All().Where(d => d.Address.Contains(":")).Select((d, i) => new TibboDS
            {
                IPAddress = d.Address.Substring(0, d.Address.LastIndexOf(':')),
                MACAddress = "00-00-00-00-00-" + (i + 1).ToString("X2"),
                OwnerName = "Simulated",
                DeviceName = d.Address,
                DataConnectionStatus = DSDataConnectionStatus.Established_No_Port_Echo_Detected,
                IPAddressStatus = DSIPAddressStatus.Obtained
            }).ToList();
        }
    }
}
