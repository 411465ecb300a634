/*
 * Abstract base for movement driven by a Rigidbody. It holds the body and an IController, and
 * reports world and local velocity read from the body. Subclasses supply the orders, the limits
 * and the per-frame velocity and turn updates. InitMovement zeroes the body's velocity and then
 * calls the subclass Init. Update passes Time.deltaTime to UpdateTurn first and then to
 * UpdateVelocity.
 */
using UnityEngine;
using System;

public abstract class AMovement
{
    /// <summary>
    /// Input source that subclasses read to build their orders; Movement treats a null controller
    /// as no input.
    /// </summary>
    internal IController controller;

    #region 构造和继承属性

    [SerializeField]
    protected Rigidbody mRigidbody;

    /// <summary>
    /// 上下左右前后的最大距离
    /// </summary>
    [Serializable]
    public class Direction
    {
        /// <summary>
        /// x左方向上最大距离
        /// </summary>
        public float xDown;
        /// <summary>
        /// x右方向上最大距离
        /// </summary>
        public float xUp;
        /// <summary>
        /// y方向上最大距离
        /// </summary>
        public float yUp;
        /// <summary>
        /// -y方向上最大距离
        /// </summary>
        public float yDown;
        /// <summary>
        /// z方向上最大距离
        /// </summary>
        public float zUp = 10;
        /// <summary>
        /// -z方向上最大距离
        /// </summary>
        public float zDown = 10;

        /// <summary>
        /// The parameter order puts xUp before xDown, which is not the order the fields are
        /// declared in.
        /// </summary>
        public Direction(float xUp, float xDown, float yUp, float yDown, float zUp, float zDown)
        {
            this.zUp = zUp;
            this.zDown = zDown;
            this.xDown = xDown;
            this.xUp = xUp;
            this.yUp = yUp;
            this.yDown = yDown;
        }

        /// <summary>
        /// Needs at least six values, in the order xUp, xDown, yUp, yDown, zUp, zDown; a shorter
        /// array throws IndexOutOfRangeException.
        /// </summary>
        public Direction(float[] points)
        {
            xUp = points[0];
            xDown = points[1];
            yUp = points[2];
            yDown = points[3];
            zUp = points[4];
            zDown = points[5];
        }
    }

    internal Rigidbody Rigidbody { get { return mRigidbody; } }
    //移动
    public virtual Vector3 Velocity { get { return Rigidbody.velocity; } }
    //旋转
    public virtual Vector3 TurnVelocity { get { return Rigidbody.angularVelocity; } }
    //移动
    public virtual Vector3 LocalVelocity
    {
        get
        {
            // Projects world velocity onto the body's own axes. For example, with the body turned
            // 90° about y (forward = world +x, right = world -z), a world velocity of (0,0,5)
            // gives a local velocity of (-5,0,0).
            return new Vector3(Vector3.Dot(Velocity, Rigidbody.transform.right),
                                Vector3.Dot(Velocity, Rigidbody.transform.up),
                                Vector3.Dot(Velocity, Rigidbody.transform.forward)
                                );
        }
    }

    internal abstract Vector3 TurnOrder { get; }
    internal abstract Vector3 MoveOrder { get; }

    public abstract Vector3 MaxLocalVelocity { get; }

    protected abstract Vector3 VelocityRate { get; }
    protected abstract Vector3 Accelerate { get; }
    protected abstract Vector3 Decelerate { get; }

    #endregion

    #region 各种方法
    internal abstract Vector3 GetAllLocalVelocityChange();
    internal abstract Vector3 GetTurnAccelerate();
    internal abstract void UpdateVelocity(float deltaTime);
    internal abstract void UpdateTurn(float deltaTime);
    internal abstract void Init();
    internal void InitMovement()
    {
        //物理,碰撞时间
        Rigidbody.velocity = Vector3.zero;
        // Runs after velocity is zeroed, so the subclass Init always starts from a body at rest.
        Init();
    }

    internal virtual void Update()
    {
        // Turning is updated before velocity in every frame, and both use the same frame time.
        UpdateTurn(Time.deltaTime);
        UpdateVelocity(Time.deltaTime);
    }
    #endregion
}
