/*
 * Trigger pickup: a collider that enters looks up its parent AEntity, and ItemEffect runs on it
 * only while Available is true.
 */
using UnityEngine;

public abstract class AItem : AEntity
{
    protected abstract bool Available { get; }

    private void OnTriggerEnter(Collider other)
    {
        AEntity entity = other.GetComponentInParent<AEntity>();
        if (entity)
        {
            TakeItem(entity);
        }
    }

    internal void TakeItem(AEntity aEntity)
    {
        if (Available)
        {
            ItemEffect(aEntity);

        }
    }

    protected abstract void ItemEffect(AEntity aEntity);
}
