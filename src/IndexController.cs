using UnityEngine;

/// <summary>
/// The index of a button among its row.
/// </summary>
public class IndexController : MonoBehaviour
{
    public int index;
}
