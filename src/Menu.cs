/*
 * Base for menus: Show and Hide set onScene and toggle the GameObject, while Awake caches the
 * Animator for subclasses.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class Menu : MonoBehaviour {

	[HideInInspector]
	public Animator ani;
	public bool onScene;

	public void Awake(){
		ani = gameObject.GetComponent<Animator>();
	}

	public virtual void Show(){
		onScene = true;
		gameObject.SetActive (true);
	}

	public virtual void Hide(){
		onScene = false;
		gameObject.SetActive (false);
	}
}
