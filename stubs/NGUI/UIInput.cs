// Stand-in for NGUI: a small replacement written from the game's calls, not the library.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string text;
}
