// Stand-in for the curved-world shader asset (VacuumShaders.CurvedWorld): it keeps the bend and
// its pivot and bends points the way the shader would; nothing is drawn.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public enum BEND_TYPE
    {
        Cylindrical_Z_Neg,
    }

    public class CurvedWorld_Controller : MonoBehaviour
    {
        public static CurvedWorld_Controller get;

        public Transform pivotPoint;

        public float _V_CW_Bend_Y;

        void Awake()
        {
            get = this;
        }

        /// <summary>Bends the point down by _V_CW_Bend_Y × 0.001 × its squared z distance from the pivot.</summary>
        public Vector3 TransformPoint(Vector3 point, BEND_TYPE bendType)
        {
            float z = point.z - pivotPoint.position.z;
            return point + Vector3.up * (-_V_CW_Bend_Y * 0.001f * z * z);
        }
    }
}
