using UnityEngine;
public class GravitySwitch : MonoBehaviour
{
    public void Start()
    {

    }


	/// <summary>
	/// Gravity pointing down counts as normal.
	/// </summary>
	public static bool isNormalGravity(){
		return Physics2D.gravity.y < 0;
	}

	public static int GravitySGN(){
		return isNormalGravity() ? 1 : -1;
	}

		/// <summary>
		/// Each touch by the character flips 2D and 3D gravity between -9.81 and 9.81.
		/// </summary>
		void OnTriggerEnter2D(Collider2D other) {
			if (other.tag == "Miniman") {
				if (isNormalGravity()){
				Physics2D.gravity = new Vector2 (0,9.81f); // reverse gravity on2D
				Physics.gravity = new Vector3 (0,9.81f,0); // reverse gravity on 3D	
				}
				else {
				Physics2D.gravity = new Vector2 (0,-9.81f); // reverse gravity on2D
				Physics.gravity = new Vector3 (0,-9.81f,0); // reverse gravity on 3D		
			}
    }

	}





	
   
   

}
