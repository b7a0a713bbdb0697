/*
 * Contract for turning objects into JSON strings and back, typed generically.
 */
namespace MobileFitting.Core.ServiceAccessLayer.CloudDataExchange
{
    public interface IJsonSerializerDeserializer
    {
        string SerializeData<T>(T obj);
        T DeserializeData<T>(string jsonString);
    }
}
