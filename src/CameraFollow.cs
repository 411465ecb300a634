/*
 * Places the camera distanceUp above and distanceAway behind the farthest z its target has
 * reached, with x fixed at 0. Init puts child 1 at the target as the curved-world pivot, and
 * Update varies the Y bend with camera z.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

/// <summary>
/// 摄像机跟随
/// </summary>
public class CameraFollow : MonoBehaviour
{
    private static CameraFollow current;

    public Transform target;
    public float distanceUp = 5f;
    public float distanceAway = 5f;
    public float smooth = 2f;
    public float camDepthSmooth = 2f;
    private float distance = -100;

    public void Init()
    {
        distance = -100;
        transform.GetChild(1).position = target.position;
        CurvedWorld_Controller.get.pivotPoint = transform.GetChild(1);
    }

    private void Awake()
    {
        current = this;
    }


    private void Update()
    {

        CurvedWorld_Controller.get._V_CW_Bend_Y = Mathf.Cos(transform.position.z / 100) * 5;
    }

    public static CameraFollow Current
    {
        get => current;
    }



    void LateUpdate()
    {
        if (target != null)
        {
            // distance only grows, so the camera holds still when the head is pushed back; Init
            // resets it to -100.
            if (distance < target.position.z)
            {
                distance = target.position.z;
            }

            Vector3 toPos = new Vector3(0, 0, distance) + Vector3.up * distanceUp - target.forward * distanceAway;
            transform.position = toPos;
        }
    }
}
