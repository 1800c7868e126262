/*
 * Runs a five-tab shop panel. On enable the board grows from its current scale to full size with a
 * bounce, a tab button's IndexController index picks which tab is active, and closing shrinks the
 * board to a tenth before hiding it so the next enable animates again.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using MiniJSON;

public class SystemShopController : MonoBehaviour {

    public GameObject[] btnAllShopON;
    public GameObject[] btnAllShopOFF;
    public GameObject[] systemAllShop;

    public GameObject Board;

	void OnEnable () {
        this.Board.transform.DOScale(1f, 0.75f).SetEase(Ease.OutBack);
    }
    
    public void OnclickBtnAllShop(tk2dUIItem uiitem) {
        AudioController.Instance.SoundbuttonAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        OpenTab(index);
    }

    public void OpenTab(int itab) {
        // The loop is fixed at five, so each of the three arrays needs at least five entries.
        for (int i = 0; i < 5; i++) {
            if (i == itab) {
                btnAllShopON[i].SetActive(true);
                btnAllShopOFF[i].SetActive(false);
                systemAllShop[i].SetActive(true);
            } else {
                btnAllShopON[i].SetActive(false);
                btnAllShopOFF[i].SetActive(true);
                systemAllShop[i].SetActive(false);
            }
        }
    }

    private void OnclickClose() {
        AudioController.Instance.SoundbuttonAll();
        Board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        this.gameObject.SetActive(false);
    }
}
