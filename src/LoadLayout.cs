/*
 * Fills root with one button from prefab for each entry of Globals.Instance.LayoutVign, giving
 * each button its index; scale is set back to one after reparenting.
 */
using UnityEngine;

public class LoadLayout : MonoBehaviour
{
    public GameObject prefab;
    public Transform root;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < Globals.Instance.LayoutVign.Length; i++)
        {
            var variant = Instantiate(prefab);
            variant.transform.SetParent(root);
            variant.transform.localScale = Vector3.one;
            variant.GetComponent<LayoutButton>().Init(i);
        }
    }
}
