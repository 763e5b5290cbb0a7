/*
 * Checks a placement puzzle. After a drag is released it waits a frame, reads which object each
 * slot's trigger holds, builds input_text from the indices of the occupied slots, and compares it
 * to answer_text to fire clear or faild. For example, slots 0 and 2 filled give "02".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gimmic_DragObject : MonoBehaviour {

	public GameObject[] set_space;
	public GameObject[] drag_obj;
	private string input_text;
	public string answer_text;
	public bool autocheck;

	[SerializeField]
	private UnityEngine.Events.UnityEvent clear;
	[SerializeField]
	private UnityEngine.Events.UnityEvent faild;
	
	/// <summary>
	/// Reopens every slot's collider for the next drop; obj is not used.
	/// </summary>
	public void Event_ObjectPress ( GameObject obj ) {
		for ( int i = 0; i < set_space.Length; i++ ) {
			set_space[i].GetComponent<Collider>().enabled = true; 
		}
	}
	
	public void Event_ObjectRelease () {
		StartCoroutine( Event_SetEgg() );
	}
	
	private IEnumerator Event_SetEgg () {
		yield return null;
		
		input_text = string.Empty;
		for ( int i = 0; i < set_space.Length; i++ ) {	
			string obj_name = set_space[i].GetComponent<UnityPhysicsTrigger>().object_name;
			if ( obj_name == string.Empty ) {
				set_space[i].GetComponent<Collider>().enabled = true;
			}
			else {
				set_space[i].GetComponent<Collider>().enabled = false;
				set_space[i].GetComponent<DragMagnet>().OnMagnet( obj_name );
				// A slot index is added only if its collider is still off after OnMagnet.
				if ( set_space[i].GetComponent<Collider>().enabled == false ) {
					input_text += i.ToString();
				}
			}
		}
		if ( autocheck ) {
			InputCheck();
		}
	}

	public void InputCheck () {
		if ( input_text == answer_text ) {
			clear.Invoke();
		}
		else {
			faild.Invoke();
		}
	}
}
