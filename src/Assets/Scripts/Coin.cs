/*
 * Represents a collectible coin or gem that spawns with a random upward push and a random shade,
 * and credits the player when it touches the player or a collector. A Diamond adds one diamond and
 * every other type adds gold; a coin or gem sound plays if sound is on.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	public enum Type{Coin, Topaz, Amethyst, Emerald, Ruby, Amber, Sapphire, PinkGem, Jade, Diamond}

	public AudioClip coinClip;
	public AudioClip gemClip;

	public Type type;
	public Color from;
	public Color to;

	public int value{
		get{ 
			// Value grows with the square of coinValue: for example, at coinValue 3 a Topaz gives
			// 3*3*20 = 180 gold.
			return GameEngine.e.coinValue*GameEngine.e.coinValue*baseValue;
		}
	}

	public int baseValue{
		get{
			if(type == Type.Topaz)return 20;
			if(type == Type.Amethyst)return 65;
			if(type == Type.Emerald)return 250;
			if(type == Type.Ruby)return 1200;
			if(type == Type.Amber)return 6000;
			if(type == Type.Sapphire)return 25000;
			if(type == Type.PinkGem)return 140000;
			if(type == Type.Jade)return 555500;
			
			return 1;
		}
	}

	void OnTriggerEnter2D(Collider2D c){

		if (c.tag == "Player" || c.tag == "Collector") { 
			if(type == Type.Diamond){
				GameEngine.e.diamond++;
			}
			else{
				GameEngine.e.gold += value;
			}
			if(GameEngine.e.soundOn){
				if(type == Type.Coin){
					GameEngine.e.GetComponent<AudioSource>().PlayOneShot(coinClip);
				}else{
					GameEngine.e.GetComponent<AudioSource>().PlayOneShot(gemClip);
				}
			}
			Destroy(gameObject);
		}

	}

	public void Spawn(Type t){
		GetComponent<Rigidbody2D>().velocity = new Vector2 (Random.Range (-5f, 5f), Random.Range (1f, 12f));
		//set gem type!
		type = t;
		GetComponent<Animator>().SetTrigger(type.ToString ());
		// Only the red channels of from and to set the range, and the same shade fills all three
		// channels, giving a grey tint.
		float shade = Random.Range (from.r, to.r);
		GetComponent<SpriteRenderer>().color = new Color (shade, shade, shade, 1);
	}
}
