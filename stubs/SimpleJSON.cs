// Stand-in for SimpleJSON: parsing is handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement element;

        JSONNode(JsonElement element) { this.element = element; }

        public static JSONNode Parse(string aJSON) => new JSONNode(JsonDocument.Parse(aJSON).RootElement.Clone());

        /// <summary>
        /// A missing key gives null here, not SimpleJSON's chainable null-equal placeholder.
        /// </summary>
        public JSONNode this[string aKey] =>
            element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out JsonElement value) ? new JSONNode(value) : null;

        public static explicit operator string(JSONNode node) =>
            node == null ? null : node.element.ValueKind == JsonValueKind.String ? node.element.GetString() : node.element.GetRawText();
    }
}
