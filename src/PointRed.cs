/*
 * Makes the sprite blink while enabled: it is shown opaque for half a second, then hidden, and
 * Invoke restarts the cycle a quarter second later. Disabling the object cancels both the
 * coroutine and the pending restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointRed : MonoBehaviour {
    IEnumerator coroutine;

    void OnEnable() {
        coroutine =NhapNhay();
        StartCoroutine(coroutine);
    }



    IEnumerator NhapNhay()
    {
        gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(0.5f);
        gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
        Invoke("Alo", 0.25f);
    }
    void Alo() {
        coroutine = NhapNhay();
        StartCoroutine(coroutine);
    }
    void OnDisable() {
        CancelInvoke("Alo");
        StopCoroutine(coroutine);
    }

}
