using UnityEngine;

public class SoundEventManager : MonoBehaviour
{
    public static SoundEventManager I;

    void Awake()
    {
        I = this;
    }

    public void PlayMulti(AudioClip clip)
    {
        // Needs an AudioSource on this object; PlayOneShot lets clips overlap.
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
