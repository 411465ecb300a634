// Stand-in for the fracturing asset: the object's children are its chunks; an explosion moves them
// away from the point and a reset puts them back. Nothing is drawn.
using UnityEngine;

public class FracturedObject : MonoBehaviour
{
    Vector3[] home;

    Vector3[] Home()
    {
        if (home == null)
        {
            home = new Vector3[transform.childCount];
            for (int i = 0; i < home.Length; i++)
                home[i] = transform.GetChild(i).localPosition;
        }
        return home;
    }

    /// <summary>Moves each chunk away from the point, farther for more force.</summary>
    public void Explode(Vector3 point, float force)
    {
        Home();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform chunk = transform.GetChild(i);
            Vector3 away = (chunk.position - point).normalized;
            chunk.position += (away == Vector3.zero ? Vector3.up : away) * force * 0.01f;
        }
    }

    /// <summary>Puts every chunk back where it was.</summary>
    public void ResetChunks()
    {
        for (int i = 0; i < Home().Length; i++)
            transform.GetChild(i).localPosition = home[i];
    }
}
