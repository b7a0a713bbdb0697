/*
 * Wraps Newtonsoft.Json so that serialize and deserialize failures return null or default(T)
 * instead of throwing.
 */
using System;
using Newtonsoft.Json;

namespace MobileFitting.Core.ServiceAccessLayer.CloudDataExchange
{
    public class JsonSerializerDeserializer : IJsonSerializerDeserializer
    {
        public string SerializeData<T>(T obj)
        {
            string returnValue = null;
            try
            {
                // Properties with null values are left out of the output JSON.
                returnValue = JsonConvert.SerializeObject(obj, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            }
            catch (Exception)
            {
            }
            return returnValue;
        }

        public T DeserializeData<T>(string jsonString)
        {
            T returnValue = default(T);
            try
            {
                // Malformed input is caught below, so callers must check the result rather than
                // catch an exception.
                returnValue = JsonConvert.DeserializeObject<T>(jsonString);
            }
            catch (Exception)
            {
            }
            return returnValue;
        }
    }
}
