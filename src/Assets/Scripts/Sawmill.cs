using UnityEngine;

public class Sawmill : MonoBehaviour {

	public Coin.Type type;
	public float millSpeed;
	public int spawns;

	private float millTimer;
	private float millTime;

	// Update is execute every frame
	void Update () {
		if (type != Coin.Type.Diamond) {

						type = GameEngine.e.coinType;
						millSpeed = GameEngine.e.millSpeed;
						spawns = GameEngine.e.millSpawns;

				}

		millTime = (1 / millSpeed) * 3f; // algorithm for the sawmill speed

		millTimer += Time.deltaTime; // timer shit... algorithms
		if (millTimer >= millTime) {
			GameEngine.e.SawmillChop(type, spawns, gameObject); // chops
			millTimer = 0; // resests the sawmill timer
		}
	}
}
