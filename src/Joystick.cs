/*
 * Singleton controller that turns horizontal mouse or single-touch drags into a steering value
 * clamped to [-1, 1]; the throttle is fixed at 1. While the button is held, each frame adds that
 * frame's drag, scaled by screen width and ControllerSensibility. OnDisable saves the value and
 * OnEnable zeroes it, so Reborn must be called after re-enabling to restore the saved value.
 */
using UnityEngine;

class Joystick : MonoBehaviour, IController
{
    private static Joystick _instance;
    public static Joystick Instance { get { return _instance; } }

    private float lastMousePointX = 0;
    float rebornMoveHorizontal = 0;
    private float moveHorizontal;
    private float lastMoveHorizontal;
    private float moveThrottle = 1;

    private bool open = false;


    private void Awake()
    {
        // The first instance stays registered; later ones never replace it.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    internal void Reborn()
    {
        moveHorizontal = rebornMoveHorizontal;
    }

    private void OnDisable()
    {
        rebornMoveHorizontal = moveHorizontal;
    }
    public float GetMoveHorizontal()
    {
        return moveHorizontal;
    }

    public float GetMoveThrottle()
    {
        return moveThrottle;
    }

    private void OnEnable()
    {
        Input.multiTouchEnabled = false;
        moveHorizontal = 0;
    }

    private void Update()
    {
        //触屏操作
        if (Input.GetMouseButtonDown(0))
        {
            if (!open)
            {
                //记录点击位置
                lastMousePointX = Input.mousePosition.x;
                lastMoveHorizontal = moveHorizontal;
            }
        }

        if (Input.GetMouseButton(0))
        {
            float valueX = Input.mousePosition.x - lastMousePointX;
            // Caps only a rightward jump, at one screen width.
            valueX = Mathf.Min(valueX, Screen.width);
            // For example, with sensibility 1, a screen 1000 px wide and a 100 px drag, this adds
            // 2 * 100 / 1000 = 0.2.
            float value = GameDefine.ControllerSensibility * 2 * (valueX) / Screen.width;
            moveHorizontal += value;
            moveHorizontal = Mathf.Min(1f, moveHorizontal);
            moveHorizontal = Mathf.Max(-1f, moveHorizontal);
            // Moves the anchor every frame so that only new motion is added.
            lastMousePointX = Input.mousePosition.x;
        }
    }
}
