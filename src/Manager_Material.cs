using UnityEngine;

public class Manager_Material : MonoBehaviour
{
    public Material ballColor;

    private static Manager_Material instance;
    public static Manager_Material Instance { get { return instance; } }
    /// <summary>
    /// The first instance wins and later copies never replace it. ballColor is read through
    /// Instance.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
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
