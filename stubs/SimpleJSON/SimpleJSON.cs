// Stand-in for SimpleJSON's JSON.Parse and JSONNode API (global namespace); the parsing is handed on
// to LitJson. A missing index or key reads as an empty node (AsInt 0, ToString "").
using System.Collections;
using LitJson;

public class JSONNode
{
    readonly JsonData m_data;
    internal JSONNode(JsonData data) { m_data = data; }

    public int Count { get { return m_data == null || !(m_data.IsArray || m_data.IsObject) ? 0 : m_data.Count; } }
    public JSONNode this[int i] { get { return new JSONNode(m_data != null && m_data.IsArray && i >= 0 && i < m_data.Count ? m_data[i] : null); } }
    public JSONNode this[string key]
    {
        get { return new JSONNode(m_data != null && m_data.IsObject && ((IDictionary)m_data).Contains(key) ? m_data[key] : null); }
    }
    public string Value { get { return m_data == null ? "" : m_data.ToString(); } }
    public int AsInt { get { return m_data == null ? 0 : (int)m_data; } }
    public override string ToString() { return Value; }
}

public static class JSON
{
    public static JSONNode Parse(string text) { return new JSONNode(JsonMapper.ToObject(text)); }
}
