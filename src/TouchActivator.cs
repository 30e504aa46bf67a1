/*
 * Turns off the TouchInputModule on this object when the scene starts.
 */
using UnityEngine;

public class TouchActivator : MonoBehaviour
{

    void Start()
    {
        GetComponent<UnityEngine.EventSystems.TouchInputModule>().enabled = false;
    }
}
