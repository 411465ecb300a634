using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of one prefab: Destroy hides an entity and keeps it, and the next Create takes it back
/// before a new copy is made.
/// </summary>
public class EntityManager : IEntityManager<AEntity>
{
    private AEntity prefab;
    private List<AEntity> pool = new List<AEntity>();

    public EntityManager(AEntity prefab)
    {
        this.prefab = prefab;
    }

    public AEntity Create()
    {
        return Create(null);
    }

    public AEntity Create(Transform parent)
    {
        return Create(parent, Vector3.zero, Vector3.zero);
    }

    public AEntity Create(Transform parent, Vector3 position, Vector3 angles)
    {
        AEntity entity;
        if (pool.Count > 0)
        {
            entity = pool[0];
            pool.RemoveAt(0);
        }
        else
        {
            entity = Object.Instantiate(prefab);
        }
        entity.SetManager(this);
        entity.transform.parent = parent;
        entity.transform.localPosition = position;
        entity.transform.localEulerAngles = angles;
        entity.gameObject.SetActive(true);
        entity.Init();
        return entity;
    }

    public void Destroy(AEntity entity)
    {
        entity.gameObject.SetActive(false);
        pool.Add(entity);
    }
}
