// Stand-in for JsonFx.Json.JsonWriter: writes objects as JSON text by handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public static class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
