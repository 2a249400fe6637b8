// Stand-ins for small asset packages (not the packages themselves): RotaryHeart's serializable
// dictionary, the SimpleJSON parser handing on to System.Text.Json, and a few Camera Filter Pack
// effects, which are plain camera behaviours here.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace RotaryHeart.Lib.SerializableDictionary
{
    public class SerializableDictionaryBase<TKey, TValue> : Dictionary<TKey, TValue> { }
}

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;
        JSONNode(JsonNode node) { this.node = node; }

        public static JSONNode Parse(string json)
        {
            return new JSONNode(JsonNode.Parse(json));
        }

        public JSONNode this[string key]
        {
            get { var child = node is JsonObject o && o.ContainsKey(key) ? o[key] : null; return child == null ? null : new JSONNode(child); }
        }

        public JSONNode this[int index]
        {
            get { var a = node as JsonArray; return a != null && index < a.Count && a[index] != null ? new JSONNode(a[index]) : null; }
        }

        public string Value { get { return node is JsonValue v ? v.ToString() : node.ToJsonString(); } }

        public static implicit operator string(JSONNode n) { return n == null ? null : n.Value; }

        public override string ToString() { return node.ToJsonString(); }
    }
}

public class CameraFilterPack_Blur_Bloom : UnityEngine.MonoBehaviour { }

public class CameraFilterPack_FX_Glitch1 : UnityEngine.MonoBehaviour { }

public class CameraFilterPack_TV_Vcr : UnityEngine.MonoBehaviour { }
