/// <summary>
/// Pool contract; Init must run before Create, and objects go back through DestroyObject.
/// </summary>
public interface IObjectManager<T>
{
    void Init();
    T Create();
    void DestroyObject(T obj);
}
