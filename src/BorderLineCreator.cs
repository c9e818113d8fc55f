using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps a serialized delete-mark prefab reference; it does nothing at run time.
/// </summary>
public class BorderLineCreator : MonoBehaviour
{
    [SerializeField]
    private GameObject deleteX;
    private GameObject instantiatedDeleteX;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
