// Stand-in for the fastJSON library (not served by NuGet): only what the service calls,
// handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace fastJSON
{
    public class JSON
    {
        public static readonly JSON Instance = new JSON();

        public string ToJSON(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
