/*
 * Drives a 2D enemy through a small state machine read each frame in Update. A type1 enemy starts
 * idle, while a type2 enemy looks up the Player-tagged object and runs along the world x axis,
 * dropping to Idle once within 10 units of it. Touching a collider whose name contains Border
 * mirrors the enemy at most once a second, and hitting the player while running switches to Attack
 * and turns off its physics contact. ResetEnemy returns it to its starting state.
 */
using UnityEngine;

public class EnemyContoller : MonoBehaviour {
	public enum enemyStates {Idle, Attack, Run, Dead, None};
	public enemyStates currentState;
	
	public enum enemyType {type1, type2};
	public enemyType currentType;
	public float MoveSpeed = 1f;

	public Vector3 Scale;
	
	public Animator EnemyAnim;



	public GameObject PlayerTransform;
	/// <summary>
	/// Time since level load of the last Border flip, used to ignore further Border hits for one
	/// second.
	/// </summary>
	float changedTime;

	float distance;
	
	// Use this for initialization
	void Start () {
		currentState = enemyStates.Idle;
		
		switch (currentType){
		case enemyType.type1:
			currentState = enemyStates.Idle;
			EnemyAnim.SetTrigger ("Idle");
			
			break;
			
		case enemyType.type2:
			PlayerTransform = GameObject.FindGameObjectWithTag ("Player");
			currentState = enemyStates.Run;
			EnemyAnim.SetTrigger ("Run");
			
			break;
		}
	}

	public void ResetEnemy(){
		// Re-runs the type-based setup, so type2 finds the player by tag again, and undoes the hit.
		Start();
		GetComponent<BoxCollider2D>().enabled = true;
		GetComponent<Rigidbody2D>().isKinematic = false;
	}
	
	// Update is called once per frame
	void Update () {
		switch(currentState){
		case enemyStates.Idle:
			//Idle at Point
			transform.localScale=new Vector3(0.5f,0.5f,0.5f);
			break;
		case enemyStates.Attack:
			//Idle After Attack
			distance = Vector3.Distance(transform.position,PlayerTransform.transform.position);
			if(distance<10f){
				currentState = enemyStates.Idle;
			}
			break;
		case enemyStates.Run:
			transform.Translate (Vector3.left * Time.deltaTime * MoveSpeed*Mathf.Sign(transform.localScale.x), Space.World);
			// Cached on each running frame so OnTriggerEnter2D can mirror the current x scale.
			Scale = transform.localScale;
			distance = Vector3.Distance(transform.position,PlayerTransform.transform.position);
			if(distance<10f){
				currentState = enemyStates.Idle;
			}
			break;
		case enemyStates.Dead:
			Debug.Log("Enemy Died");
			EnemyAnim.SetTrigger("Dead");
			// Moving to None makes the Dead trigger fire on one frame only.
			currentState = enemyStates.None;

			break;
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D incomin){
		// Example: after a flip at 3.2 s, a Border trigger at 4.0 s is ignored and one at 4.3 s
		// flips back.
		if(incomin.name.Contains("Border") && (Time.timeSinceLevelLoad - changedTime)>1){
			transform.localScale=new Vector3(-Scale.x,Scale.y,Scale.z);
			changedTime = Time.timeSinceLevelLoad;
		}
	}
	
	
	void OnCollisionEnter2D(Collision2D Hit){
		if(Hit.collider.tag.Contains("Player") && currentState == enemyStates.Run){
			currentState = enemyStates.Attack;
			// Disabling the collider and making the body kinematic stop it being pushed or
			// colliding again while attacking.
			GetComponent<BoxCollider2D>().enabled = false;
			GetComponent<Rigidbody2D>().isKinematic=true;
			EnemyAnim.SetTrigger("Attack");
		}
	}
}
