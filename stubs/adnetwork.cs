// Stand-in for the ad networks' SDKs that the "airpush" and "startaps" objects carry: says that its
// object asked for an ad, and shows none.
using UnityEngine;

[System.Serializable]
public class adnetwork : MonoBehaviour
{
    public virtual void showads()
    {
        Debug.Log("ad asked for by " + name + " (none shown)");
    }
}
