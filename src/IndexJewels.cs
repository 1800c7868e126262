using UnityEngine;

/// <summary>
/// The gem type an item's gem slot takes.
/// </summary>
public class IndexJewels : MonoBehaviour
{
    public int indexType;
}
