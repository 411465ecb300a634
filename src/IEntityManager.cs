using UnityEngine;

/// <summary>
/// Creates and destroys entities, optionally parented and placed with a position and Euler angles.
/// </summary>
public interface IEntityManager<T>
{
    T Creat();
    T Creat(Transform parent);
    T Creat(Transform parent, Vector3 position, Vector3 angles);
    void Destory(T entity);
}
