// Stand-in for the maker's clock device library (BrirariaClocks): connections and the simulated devices behind them.
// Only addresses on this machine (127.0.0.0/8, ::1, localhost) answer; nothing is ever sent over the network.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;

namespace BrirariaClocks
{
    public abstract class Connection
    {
        public bool Connected { get; internal set; }

        /// <summary>Address of the device (ip:port, COMn, modem number).</summary>
        internal abstract string Address { get; }

        /// <summary>The simulated device at this address, or null when nothing answers there.</summary>
        internal abstract SimulatedDevice Device { get; }

        public void ClearInputBuffer(bool clearOutput) { }

        /// <summary>The device at this address; throws as an unanswered command does when there is none.</summary>
        internal SimulatedDevice Send()
        {
            var device = Device;
            if (device == null)
            {
                Connected = false;
                throw new ConnectionSendCommandException("No answer from the device at " + Address);
            }
            return device;
        }
    }

    public class TCPIPConnection : Connection
    {
        readonly string _ip;
        readonly int _port;

        public TCPIPConnection(string ip, int port, int readTimeout, int writeTimeout)
        {
            _ip = (ip ?? string.Empty).Trim();
            _port = port;
        }

        public bool IsProtected { get; set; }
        public string Password { get; set; }
        public NetworkModuleType NetworkModuleType { get; set; }

        internal string Ip { get { return _ip; } }
        internal override string Address { get { return _ip + ":" + _port; } }

        internal override SimulatedDevice Device
        {
            get { return IsLocal(_ip) ? SimulatedDevice.At(Address) : null; }
        }

        /// <summary>True for 127.0.0.0/8, ::1 and localhost; decided from the text alone (no name lookup).</summary>
        internal static bool IsLocal(string ip)
        {
            if (string.Equals(ip, "localhost", StringComparison.OrdinalIgnoreCase))
                return true;
            IPAddress address;
            if (!IPAddress.TryParse(ip, out address))
                return false;
            if (address.Equals(IPAddress.IPv6Loopback))
                return true;
            var bytes = address.GetAddressBytes();
            return bytes.Length == 4 && bytes[0] == 127;
        }
    }

    /// <summary>Serial and modem lines: no port is attached here, so they never answer.</summary>
    public class SerialConnection : Connection
    {
        readonly string _address;

        public SerialConnection(string address)
        {
            _address = address;
        }

        internal override string Address { get { return _address; } }
        internal override SimulatedDevice Device { get { return null; } }
    }

    public static class ConnectionFactory
    {
        public static Connection CreateTCPIPConnection(string ip, int port, int waitBeforeRead, int readTimeout, int writeTimeout, bool isProtected, string password, string tibboPassword)
        {
            return CreateTCPIPConnection(ip, port, waitBeforeRead, readTimeout, writeTimeout, isProtected, password, tibboPassword, NetworkModuleType.Tiboo);
        }

        public static Connection CreateTCPIPConnection(string ip, int port, int waitBeforeRead, int readTimeout, int writeTimeout, bool isProtected, string password, string tibboPassword, NetworkModuleType networkModuleType)
        {
            return new TCPIPConnection(ip, port, readTimeout, writeTimeout) { IsProtected = isProtected, Password = password, NetworkModuleType = networkModuleType };
        }

        public static Connection CreateSerialConnection(int port, int baudRate, Parity parity)
        {
            return new SerialConnection("COM" + port);
        }

        public static Connection CreateSerialConnection(int port, int baudRate, Parity parity, int readTimeout, int writeTimeout, int waitBeforeRead)
        {
            return new SerialConnection("COM" + port);
        }

        public static Connection CreateModemConnection(int port, int baudRate, Parity parity, string tel, bool isTone)
        {
            return new SerialConnection("COM" + port + " tel " + tel);
        }

        public static Connection CreateModemConnection(int port, int baudRate, Parity parity, int readTimeout, int writeTimeout, int waitBeforeRead, string tel, bool isTone)
        {
            return new SerialConnection("COM" + port + " tel " + tel);
        }
    }

    /// <summary>
    /// One simulated clock and its sensor, kept in memory for the life of the process and keyed by address, so
    /// what one screen sends another reads back.
    /// </summary>
    internal sealed class SimulatedDevice
    {
        internal const int Capacity = 1000;
        internal const int TemplatesPerUser = 10;
        static readonly Dictionary<string, SimulatedDevice> Devices = new Dictionary<string, SimulatedDevice>(StringComparer.OrdinalIgnoreCase);

        internal readonly string Address;
        internal readonly SortedDictionary<long, EmployeeRecord> Users = new SortedDictionary<long, EmployeeRecord>();
        internal readonly SortedDictionary<int, SectionRecord> Sections = new SortedDictionary<int, SectionRecord>();
        internal readonly Dictionary<long, byte[]> Pictures = new Dictionary<long, byte[]>();
        /// <summary>Templates per user; the position in the list is the template's index (SubID).</summary>
        internal readonly SortedDictionary<long, List<TemplateRecord>> Templates = new SortedDictionary<long, List<TemplateRecord>>();
        internal readonly SortedDictionary<long, StFaceFingerUserInfo> FaceUsers = new SortedDictionary<long, StFaceFingerUserInfo>();
        internal readonly Dictionary<string, byte[]> FaceImages = new Dictionary<string, byte[]>();

        internal SensorEnrollMode EnrollMode = SensorEnrollMode.Save2TemplatesHigh;
        internal RotateImageMode RotateImageMode = RotateImageMode.Off;
        internal FastMode FastMode;
        internal EnrollDisplacementMode EnrollDisplacementMode;
        internal FreeScanDelayMode FreeScanDelayMode;
        internal MatchingTimeoutMode MatchingTimeoutMode;
        internal LighteningCondition LighteningCondition;
        internal int BaudRate = 57600;

        SimulatedDevice(string address)
        {
            Address = address;
        }

        internal static SimulatedDevice At(string address)
        {
            lock (Devices)
            {
                SimulatedDevice device;
                if (!Devices.TryGetValue(address, out device))
                    Devices.Add(address, device = new SimulatedDevice(address));
                return device;
            }
        }

        internal static List<SimulatedDevice> All()
        {
            lock (Devices)
                return Devices.Values.ToList();
        }

        internal int TemplateCount
        {
            get { return Templates.Values.Sum(t => t.Count); }
        }

        internal List<TemplateRecord> TemplatesOf(long userId)
        {
            List<TemplateRecord> list;
            if (!Templates.TryGetValue(userId, out list))
                Templates.Add(userId, list = new List<TemplateRecord>());
            return list;
        }

        internal ScanState AddTemplate(long userId, int fingerIndex, byte[] template, byte quality, byte[] image)
        {
            if (template == null || template.Length == 0)
                return ScanState.InvalidTemplate;
            if (TemplateCount >= Capacity)
                return ScanState.FingerprintMemoryFull;
            var list = TemplatesOf(userId);
            if (list.Count >= TemplatesPerUser)
                return ScanState.FingerLimitReached;
            list.Add(new TemplateRecord { FingerIndex = (short)fingerIndex, Template1 = (byte[])template.Clone(), Quality = quality, TemplateImage = image });
            return ScanState.OK;
        }

        internal void RemoveUser(long userId)
        {
            Users.Remove(userId);
            Templates.Remove(userId);
            Pictures.Remove(userId);
        }
    }
}
