/*
 * Carries embedded JSON as a string. Reading keeps the text of a JSON object and turns any other
 * token into null. Writing parses the value's string form and emits it as nested JSON rather than
 * as a quoted string.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CommonUtils.Helpers.JsonHelpers {
    public class JsonObjectToStringJsonConverter : JsonConverter {

        public override bool CanConvert(Type object_type) {
            return object_type == typeof(JTokenType);
        }

        public override object ReadJson(JsonReader reader, Type object_type, object existing_value, JsonSerializer serializer) {
            JToken obj = JToken.Load(reader);
            return obj.Type == JTokenType.Object ? obj.ToString() : null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            JToken obj = JToken.Parse(value.ToString());
            writer.WriteToken(obj.CreateReader());
        }

    }
}
