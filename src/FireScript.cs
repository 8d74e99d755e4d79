/*
 * Fires one bullet and a short-lived muzzle flash per press of F, but only after F has been held
 * for delayTimer seconds. The Animator is taken from the parent object, so this object needs a
 * parent.
 */
using UnityEngine;

public class FireScript : MonoBehaviour {
	public GameObject bullet;
	private float timer;
	private bool triggerReleased;

	public Transform MuzzleFlashPrefab;

    public Animator anim;

	 public float delayTimer = 1f;
	// Use this for initialization
	void Start () {
        anim = this.transform.parent.gameObject.GetComponent<Animator>();
        triggerReleased = true;
		timer = delayTimer;
	}
	
	// Update is called once per frame
	void Update () {
		if(ControlFreak2.CF2Input.GetKey(KeyCode.F) && triggerReleased){
			fire();
		}
		if(ControlFreak2.CF2Input.GetKeyUp(KeyCode.F)){
			triggerReleased = true;
		}
	}
	void fire(){
        anim.Play(0);
		// The timer is not reset on release, so held time adds up across presses: with delayTimer
		// 1, holding 0.6s and then 0.4s fires.
		timer = timer - Time.deltaTime;
		if(timer <= 0f){
			Vector3 pos = this.transform.position;
			Instantiate(bullet, pos, transform.rotation);
			
			Transform clone = Instantiate(MuzzleFlashPrefab, pos, transform.localRotation);
			Destroy(clone.gameObject, 0.22f);
			
			timer = delayTimer;
			// Blocks further shots until a key-up sets it back.
			triggerReleased = false;
		}
	}
}
