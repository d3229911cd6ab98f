/*
 * Advances the tutorial one step when the player enters this trigger.
 */
using UnityEngine;

public class Note1 : MonoBehaviour {

	public Tutorial tutor;

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			tutor.Tap();
		}
	}
}
