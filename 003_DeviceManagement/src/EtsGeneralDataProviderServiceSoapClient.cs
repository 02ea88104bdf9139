using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DeviceManagement.EtsGeneralDataProviderServiceSoapClient
{
    /// <summary>
    /// Client of the ETS general data provider SOAP service (TransferPersonForm's ETS import). The
    /// person columns are in the order the form reads them: personal number, first name, last
    /// name, card number, section.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface EtsGeneralDataProviderServiceSoap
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

    public class EtsGeneralDataProviderServiceSoapClient : ClientBase<EtsGeneralDataProviderServiceSoap>, EtsGeneralDataProviderServiceSoap
    {
        public EtsGeneralDataProviderServiceSoapClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public DevicePerson[] GetDevicePersons(DeviceModuleType moduleType)
        {
            return Channel.GetDevicePersons(moduleType);
        }
    }
}
