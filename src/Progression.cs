/*
 * Holds no state or behaviour, and its constructor does nothing.
 */
using UnityEngine;

public class Progression {

	public Progression () {
	
	}
	

}
