// Stand-in for NGUI: a small replacement written from the game's calls, not the library.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Transform cachedTransform
    {
        get { return transform; }
    }
}
