/*
 * Base for entities owned by an EntityManager: SetManager stores the owner, and DestroyEntity
 * unparents the object before handing it to that manager's Destroy.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

/// <summary>
/// 实体对象
/// </summary>
public abstract class AEntity : MonoBehaviour
{
    private EntityManager entityManager;

    public abstract void Init();

    public void DestroyEntity()
    {
        transform.parent = null;
        entityManager.Destroy(this);
    }

    /// <summary>
    /// 设置对象管理者，不要显示调用
    /// </summary>
    /// <param name="manager"></param>
    public void SetManager(EntityManager manager)
    {
        entityManager = manager;
    }

    public EntityManager GetManager()
    {
        return entityManager;
    }
}
