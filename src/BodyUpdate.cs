/*
 * Body segment entity whose Init moves it to the world origin.
 */
using UnityEngine;

public class BodyUpdate : AEntity
{
    public override void Init()
    {
        transform.position = Vector3.zero;
    }

    private void LateUpdate()
    {
    }
}
