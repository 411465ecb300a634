/// <summary>
/// Pool contract; Init must run before Creat, and objects go back through DestoryObject.
/// </summary>
public interface IObjectManager<T>
{
    void Init();
    T Creat();
    void DestoryObject(T obj);
}
