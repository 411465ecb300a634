/*
 * Concrete movement that pushes the Rigidbody forward at speed times the controller's throttle and
 * steers x toward a target of horizontal input × 2.1. Each update applies the difference from the
 * current velocity as a VelocityChange force. The other abstract members return zero and
 * UpdateTurn does nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class Movement : AMovement
{
    public float speed;

    public override Vector3 MaxLocalVelocity
    {
        get
        {
            return Vector3.zero;
        }
    }
    protected override Vector3 VelocityRate
    {
        get
        {
            return Vector3.zero;
        }
    }
    protected override Vector3 Accelerate
    {
        get
        {
            return Vector3.zero;
        }
    }
    protected override Vector3 Decelerate
    {
        get
        {
            return Vector3.zero;
        }
    }
    internal override Vector3 TurnOrder
    {
        get
        {
            return Vector3.zero;
        }
    }

    internal override Vector3 MoveOrder
    {
        get
        {
            if (controller == null)
                return Vector3.zero;
            return new Vector3(controller.GetMoveHorizontal(), 0, controller.GetMoveThrottle());
        }
    }

    internal override Vector3 GetAllLocalVelocityChange()
    {
        return Vector3.zero;
    }

    internal override Vector3 GetTurnAccelerate()
    {
        return Vector3.zero;
    }

    internal override void Init()
    {
        //物理,碰撞时间
        Rigidbody.velocity = Vector3.zero;
        // Restores the base speed on every init.
        speed = GameDefine.MinSpeed;
    }

    internal override void UpdateTurn(float deltaTime)
    {
    }

    internal override void UpdateVelocity(float deltaTime)
    {
        Vector3 onZTimeAdd = Vector3.forward * MoveOrder.z * speed;
        // The x velocity needed to reach the target in one frame. For example, input 0.5 gives a
        // target of 1.05; from x = 0.05 with dt 0.02 that is 1.0 / 0.02 = 50.
        Vector3 onXTimeAdd = (MoveOrder.x * 2.1f - Rigidbody.position.x) / deltaTime * Vector3.right;
        // Halves the x velocity when applying it would leave the body farther from the target than
        // it is now.
        if (Mathf.Abs(MoveOrder.x * 2.1f - Rigidbody.position.x) < Mathf.Abs(MoveOrder.x * 2.1f - (onXTimeAdd.x * deltaTime + Rigidbody.position.x)))
        {
            onXTimeAdd *= 0.5f;
        }
        // Subtracting the current velocity makes the body's velocity equal the desired one
        // regardless of mass. Because the desired y is 0, vertical velocity is cancelled too.
        Rigidbody.AddForce(onZTimeAdd + onXTimeAdd - Rigidbody.velocity, ForceMode.VelocityChange);
    }
}
