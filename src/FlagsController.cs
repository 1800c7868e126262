using UnityEngine;

/// <summary>
/// A rival's flag on the PvP screen: GetFlag puts a sprite named by the country code under this
/// object, drawn on the given sorting layer and order.
/// </summary>
public class FlagsController : MonoBehaviour {

    public void GetFlag(string country, string layer, int order, Vector3 scale)
    {
        GameObject flag = new GameObject("Flag");
        MeshRenderer render = flag.AddComponent<MeshRenderer>();
        render.sortingLayerName = layer;
        render.sortingOrder = order;
        flag.AddComponent<tk2dSprite>().SetSprite(country);
        flag.transform.parent = transform;
        flag.transform.localPosition = Vector3.zero;
        flag.transform.localScale = scale;
    }
}
