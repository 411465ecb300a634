/*
 * Once DeleteAll is called, destroys one child AEntity per frame through its manager, which
 * unparents it, then destroys its own GameObject when none is left.
 */
using UnityEngine;

public class SceneLinePart : MonoBehaviour
{
    bool isDeleted;

    internal void DeleteAll()
    {
        isDeleted = true;
    }

    private void Update()
    {
        if (isDeleted)
        {
            AEntity aEntity = GetComponentInChildren<AEntity>();
            if (aEntity != null)
            {
                aEntity.DestroyEntity();
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
