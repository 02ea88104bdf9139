// Stand-in for the ETS general data provider web service (the other time-attendance system's SOAP
// service that TransferPersonForm reads persons from). It answers GetDevicePersons over SOAP 1.1
// (BasicHttpBinding) on a loopback address, from the persons of a CSV file
// (Perno,FirstName,LastName,CardNumber,SectionName; first line is the header).
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace EtsDataProviderService
{
    /// <summary>
    /// The service's SOAP port type, under the name and namespace its client (the program's
    /// EtsGeneralDataProviderServiceSoap) calls.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "EtsGeneralDataProviderServiceSoap")]
    public interface IEtsGeneralDataProviderService
    {
        [OperationContract]
        DevicePerson[] GetDevicePersons(DeviceModuleType moduleType);
    }

    [DataContract(Namespace = "http://tempuri.org/")]
    public enum DeviceModuleType
    {
        [EnumMember]
        Fing
    }

    [DataContract(Namespace = "http://tempuri.org/")]
    public class DevicePerson
    {
        [DataMember(Order = 0)]
        public string Perno { get; set; }
        [DataMember(Order = 1)]
        public string FirstName { get; set; }
        [DataMember(Order = 2)]
        public string LastName { get; set; }
        [DataMember(Order = 3)]
        public string CardNumber { get; set; }
        [DataMember(Order = 4)]
        public string SectionName { get; set; }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class EtsGeneralDataProviderService : IEtsGeneralDataProviderService
    {
        private readonly string _personsFile;

        public EtsGeneralDataProviderService(string personsFile)
        {
            _personsFile = personsFile;
        }

        /// <summary>
        /// The persons of the file, read at each call so that edits to it show at once.
        /// </summary>
        public DevicePerson[] GetDevicePersons(DeviceModuleType moduleType)
        {
            return File.ReadAllLines(_personsFile).Skip(1).Where(l => l.Trim().Length > 0).Select(l => l.Split(',')).Select(c => new DevicePerson
            {
                Perno = c[0].Trim(),
                FirstName = c.Length > 1 ? c[1].Trim() : string.Empty,
                LastName = c.Length > 2 ? c[2].Trim() : string.Empty,
                CardNumber = c.Length > 3 ? c[3].Trim() : string.Empty,
                SectionName = c.Length > 4 ? c[4].Trim() : string.Empty
            }).ToArray();
        }

        /// <summary>
        /// Opens the service at address (e.g. http://127.0.0.1:8080/EtsGeneralDataProviderService.asmx);
        /// disposing the result closes it.
        /// </summary>
        public static IDisposable Open(string address, string personsFile)
        {
            var host = new ServiceHost(new EtsGeneralDataProviderService(personsFile));
            host.AddServiceEndpoint(typeof(IEtsGeneralDataProviderService), new BasicHttpBinding(), new Uri(address));
            host.Open();
            return host;
        }

        /// <summary>
        /// EtsDataProviderService [address] [persons file]: serves until Enter is pressed.
        /// </summary>
        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/EtsGeneralDataProviderService.asmx";
            var file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "persons.csv");
            using (var host = Open(address, file))
            {
                Console.WriteLine("ETS data provider stand-in at " + address + ", persons from " + file);
                Console.ReadLine();
            }
        }
    }
}
