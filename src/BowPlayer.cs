/*
 * Holds bow, attack and special object references; Start and Update do nothing.
 */
using UnityEngine;

public class BowPlayer : MonoBehaviour {
    public Transform attackBow;
    public Transform skillBow;
    public Transform attack;
    public GameObject Special;
	void Start () {
	
	}
	
	void Update () {
	
	}
}
