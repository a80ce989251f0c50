// Replacement for the JSONObject library, not its code: parses JSON text and prints it back,
// handing the work to System.Text.Json.
using System.Text.Json.Nodes;

public class JSONObject
{
    private readonly JsonNode _node;

    public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
    {
        _node = JsonNode.Parse(str);
    }

    public override string ToString()
    {
        return _node == null ? "null" : _node.ToJsonString();
    }
}
