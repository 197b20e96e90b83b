/*
 * Every frame, enables this object's Button, Image and the first Text on it or its children only
 * while the boss is unbeaten and at least 10 diamonds are held, otherwise disables all three.
 */
using UnityEngine;
using UnityEngine.UI;

public class bossButton : MonoBehaviour {

	void Update () {
		if (GameEngine.e.beatenBoss == false && GameEngine.e.diamond >= 10) {
				GetComponent<Button>().enabled = true;
				GetComponent<Image>().enabled = true;
				GetComponentInChildren<Text>().enabled = true;
		} else {
				GetComponent<Button>().enabled = false;
				GetComponent<Image>().enabled = false;
				GetComponentInChildren<Text>().enabled = false;
		}
	}
}
