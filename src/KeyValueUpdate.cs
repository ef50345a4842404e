/// <summary>
/// 数据变化: the key of the changed value in PlayerKernalData and its new value.
/// </summary>
public class KeyValueUpdate
{
    private string key;
    private object value;

    public string Key
    {
        get { return key; }
    }

    public object Value
    {
        get { return value; }
    }

    public KeyValueUpdate(string key, object value)
    {
        this.key = key;
        this.value = value;
    }
}

/// <summary>
/// 数据变化事件的委托
/// </summary>
public delegate void del_PlayerKernalData(KeyValueUpdate kv);
