using UnityEngine;

/// <summary>
/// The PvP ranking popup. PVPShopController sets Mypower after Instantiate, so Start shows it.
/// </summary>
public class TopPVP : MonoBehaviour {

    public int Mypower;
    public tk2dTextMesh textMeshPower;

    void Start()
    {
        textMeshPower.text = Mypower.ToString();
        textMeshPower.Commit();
    }

    void OnclickClose()
    {
        AudioController.Instance.SoundbuttonAll();
        Destroy(gameObject);
    }
}
