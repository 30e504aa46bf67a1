using UnityEngine;

public class AudioCollection : MonoBehaviour
{
    public static AudioCollection I;
    public AudioClip sfx_menu_clic;

    void Awake()
    {
        // The last AudioCollection to wake is the one reached through I.
        I = this;
    }
}
