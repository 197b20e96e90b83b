/*
 * Holds price tables set in the inspector, indexed by purchase level, and registers itself as the
 * static c in Start, so other scripts must not read it before then. GetCost formats prices with
 * thousands separators.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cost : MonoBehaviour {

	public static Cost c;
	public List<int> coinType = new List<int>();
	public List<int> coinValue = new List<int>();
	public List<int> coinSpawns = new List<int>();
	public List<int> snailBuy = new List<int>();
	public List<int> snailSpeed = new List<int>();
	public List<int> snailChew = new List<int>();
	public List<int> sawmill = new List<int>();
	public List<int> sawmillSpeed = new List<int>();
	public List<int> sawmillType = new List<int>();
	public List<int> sawmillOutcome = new List<int>();

	// Use this for initialization
	void Start () {
		c = this;
	}

	public string GetCost(int n){
		return n.ToString ("#,#");
	}

}
