using System.Collections.Generic;

/// <summary>
/// Values handed from one scene to the next; the one instance outlives scene loads.
/// </summary>
public class SceneTransaction
{
    public static SceneTransaction Instance { get; } = new SceneTransaction();

    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public SceneTransaction Clear()
    {
        values.Clear();
        return this;
    }

    public SceneTransaction Put(string key, object value)
    {
        values[key] = value;
        return this;
    }

    /// <summary>
    /// Returns defaultValue when the key is missing or holds another type.
    /// </summary>
    public T Get<T>(string key, T defaultValue)
    {
        return values.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;
    }
}
