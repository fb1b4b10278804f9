/// <summary>
/// Contract for a source that can be refreshed and then queried for string values by key.
/// </summary>
public interface IDataProvider
{
    void Refresh();
    string GetValue(string key);
}
