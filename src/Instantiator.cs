/*
 * A ground box that spawns a ground prefab at normalPos and, with coinChance percent probability,
 * a coin at coinPos parented to that prefab. Self-inverted boxes flip their fire emitter's
 * gravity.
 */
using UnityEngine;

public class Instantiator : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances, in percent.
	/// </summary>
	public static int coinChance = 35;    //%

	public Transform normalPos, coinPos;
	public bool selfInverted;
	public ParticleSystem fireEmitter;


	void Start(){
		if(fireEmitter && selfInverted)
			fireEmitter.gravityModifier = -fireEmitter.gravityModifier;
	}

	public void CreateGroundObject(GameObject obj, GameObject coin)
	{
		

		GameObject go = Instantiate(obj, normalPos.position, Quaternion.identity) as GameObject;
		// Integer Random.Range(0, 100) gives 0 to 99, so with 35 exactly 35 of the 100 values
		// spawn a coin; a missing coinPos never spawns one.
		if(coinPos!=null && Random.Range(0,100) < coinChance )
		{
			GameObject _coin = Instantiate(coin, coinPos.position, Quaternion.identity) as GameObject;
			// Parenting makes the coin move, and be destroyed, together with its ground piece.
			_coin.transform.parent = go.transform;
		}
        
    }
}
