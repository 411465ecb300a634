using System.Collections.Generic;
using UnityEngine;

public class Manager_Player : MonoBehaviour
{
    private static Manager_Player instance;
    public static Manager_Player Instance { get { return instance; } }

    internal GameEvent OnCreatePlayer;
    internal GameEvent OnDestroyPlayer;

    Dictionary<int, EntityManager> managers;
    /// <summary>
    /// Built on first access. Only id 0 exists, loaded from Resources "ObjGrid/head", so any other
    /// id throws KeyNotFoundException.
    /// </summary>
    internal Dictionary<int, EntityManager> Managers
    {
        get
        {
            if (managers == null)
            {
                managers = new Dictionary<int, EntityManager>();

                Player resource = Resources.Load<Player>("ObjGrid/head");

                EntityManager manager = new EntityManager(resource);
                managers.Add(0, manager);
            }
            return managers;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// The player is parented to this manager's transform and given its starting length before
    /// OnCreatePlayer fires.
    /// </summary>
    public Player Create(int id, int value, Vector3 startPosition, Vector3 startRotation)
    {
        Player player = (Player)Managers[id].Create(transform, startPosition, startRotation);
        player.AddLength(value);
        if (OnCreatePlayer != null)
        {
            OnCreatePlayer();
        }
        return player;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
