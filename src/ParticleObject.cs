/*
 * Treats the ParticleSystems under an effect as one unit that can be played, cleared and
 * deactivated together. Reading IsPlaying also recycles the effect: once no system is playing, it
 * clears and deactivates the object.
 */
using UnityEngine;

public class ParticleObject : MonoBehaviour
{
    [Header("Item")]
    [SerializeField]
    ParticleSystem[] particles;

    private void Start()
    {
        // Start replaces the serialized array with every ParticleSystem on this object and its
        // children.
        particles = GetComponentsInChildren<ParticleSystem>();
    }

    internal void Play()
    {
        foreach (var item in particles)
        {
            item.Play();
        }
    }

    /// <summary>
    /// 回收所有特效
    /// </summary>
    internal void ResetEffect()
    {
        foreach (var item in particles)
        {
            item.Clear();
        }
        gameObject.SetActive(false);
    }
    

    /// <summary>
    /// 用来判断当前特效是否未播放，若未播放则设置为未使用
    /// </summary>
    public bool IsPlaying
    {
        get
        {
            foreach (var item in particles)
            {
                if (item.isPlaying)
                {
                    return true;
                }
            }
            // Reading this property has a side effect; once no system is playing, the object is
            // cleared and deactivated.
            ResetEffect();
            return false;
        }
    }
}
