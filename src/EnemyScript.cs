/*
 * Drives a NavMesh enemy that loops through waypoints, chases a target that comes within 20 units
 * and hits it within 4. Start reads the game level from the "__SettingsGame" object and passes it
 * to LevelGO, which uses SceneObjectVisibility to destroy this enemy unless its
 * enemyNumber/enemyCounter pair is kept for that level. Each frame Update runs InAttackRange,
 * starts an Attack coroutine, then advances the waypoint, so a chase destination set earlier in
 * the frame can be replaced near a waypoint. The isAttacking and inAttack flags are shared between
 * these steps to hold off chasing and repeated hits.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class EnemyScript : MonoBehaviour {
	/// <summary>
	/// Together with enemyCounter, identifies this enemy in LevelGO's table; only values 1 to 3
	/// appear there, so any other pair is never destroyed by it.
	/// </summary>
	public Int32 enemyNumber = 0;
	public Int32 enemyCounter = 0;
	private Animator anim;
	private NavMeshAgent agent;
	/// <summary>
	/// Index of the current waypoint in destinations; Update keeps it between 0 and
	/// destinations.Length - 1 by wrapping to 0.
	/// </summary>
	private Int32 destIndex = 0;
	/// <summary>
	/// Assigned in Update after InAttackRange runs, so it is still null during the first frame;
	/// InAttackRange checks for that before sending the agent back to it.
	/// </summary>
	private Transform currentDest;
	/// <summary>
	/// True while Attack finds the target within 4 units; while it is set, InAttackRange changes
	/// neither the destination nor the InRange flag.
	/// </summary>
	private Boolean isAttacking = false;
	/// <summary>
	/// Blocks further hits for 0.5 seconds after each one, since Update starts a new Attack
	/// coroutine every frame.
	/// </summary>
	private Boolean inAttack = false;
	public Transform target;
	public GameObject[] destinations;
	public Single delayHitTime = 0.35f;
	/// <summary>
	/// Value sent with the PlayerDamage message to target on each hit.
	/// </summary>
	public Int32 damage = 0;
	private Int32 levelNum;
	private SettingsGame settingsGO;
	
	public virtual void Start() {
		anim = ( Animator )GetComponent(typeof(Animator));
		agent = ( NavMeshAgent )GetComponent(typeof(NavMeshAgent));
		// Requires a scene object named "__SettingsGame" carrying a SettingsGame component.
		settingsGO = ( SettingsGame )GameObject.Find( "__SettingsGame" ).GetComponent(typeof(SettingsGame));
		levelNum = settingsGO.GetGameLevel();
		// May destroy this object; Unity carries out the destruction later in the frame, so the
		// rest of Start still runs. The return value is not used.
		LevelGO( levelNum );
		if( agent.enabled ) {
			anim.SetFloat( "WalkSpeed", 0 );
			// destinations must hold at least one element; the enemy sets off toward the first
			// waypoint.
			agent.destination = destinations[destIndex].transform.position;
		}
	}
	
	/// <summary>
	/// Returns true only when type and counter match this enemy and visible is true. A match with
	/// visible false destroys the object and returns false, and any other pair returns false, so
	/// LevelGO's else-if chains run on past every false result.
	/// </summary>
	public virtual Boolean SceneObjectVisibility( Int32 type , Int32 counter , Boolean visible ) {
		Boolean getRes;
		if( type == enemyNumber && counter == enemyCounter && visible ) {
			getRes = true;
		} else if( type == enemyNumber && counter == enemyCounter && !visible ) {
			Destroy( gameObject );
			getRes = false;
		} else {
			getRes = false;
		}
		return getRes;
	}
	
	public virtual void Update() {
		if( agent.enabled ) {
			InAttackRange();
			StartCoroutine( Attack() );
			Single currDist = Vector3.Distance( destinations[destIndex].transform.position , transform.position );
			currentDest = destinations[destIndex].transform;
			// Within 5 units counts as reaching the waypoint: the index moves on and wraps, e.g.
			// with 3 waypoints index 2 goes back to 0. This overwrites any chase destination
			// InAttackRange set this frame.
			if( currDist < 5 ) {
				if( destIndex < destinations.Length - 1 ) {
					destIndex++;
					agent.destination = destinations[destIndex].transform.position;
				} else {
					destIndex = 0;
					agent.destination = destinations[destIndex].transform.position;
				}
			}
			// Speeds at or below 0.1 are passed to the animator as 0, so small residual velocities
			// read as standing still.
			if( agent.velocity.magnitude > 0.1f ) {
				anim.SetFloat( "WalkSpeed" , agent.velocity.magnitude );
			} else {
				anim.SetFloat( "WalkSpeed" , 0 );
			}
		}
	}
	
	/// <summary>
	/// Within 20 units and not attacking, the agent is sent toward the target and turned to face
	/// it; beyond 20 it returns to the current waypoint. At exactly 20 units, or while isAttacking
	/// is true, nothing changes.
	/// </summary>
	public virtual void InAttackRange() {
		if( agent.enabled ) {
			if( Vector3.Distance( target.position , transform.position ) < 20 && !isAttacking ) {
				anim.SetBool( "InRange" , true );
				anim.SetBool( "Attack" , false );
				agent.destination = target.position;
				transform.LookAt( target );
			} else {
				if( Vector3.Distance( target.position , transform.position ) > 20 && !isAttacking ) {
					anim.SetBool( "InRange" , false );
					anim.SetBool( "Attack" , false );
					anim.SetFloat( "WalkSpeed" , 0 );
					if( currentDest != null ) {
						agent.destination = currentDest.position;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs synchronously up to its yield when started from Update. Within 4 units and with no hit
	/// pending, it sets both flags, sends PlayerDamage with damage to target and waits 0.5 seconds
	/// before clearing inAttack, so a target that stays close is hit at most once per 0.5 seconds.
	/// At 4 units or more it clears isAttacking so InAttackRange takes over again.
	/// </summary>
	public virtual IEnumerator Attack() {
		if( agent.enabled ) {
			if( Vector3.Distance( target.position , transform.position ) < 4 ) {
				if( !inAttack ) {
					inAttack = true;
					anim.SetBool( "Attack" , true );
					isAttacking = true;
					agent.destination = target.position;
					transform.LookAt( target );
					target.SendMessage( "PlayerDamage" , damage );
					yield return new WaitForSeconds( 0.5f );
					inAttack = false;
				}
			} else {
				isAttacking = false;
			}
		}
	}
	
	/// <summary>
	/// For each level, tests pairs in a fixed order with a flag saying whether that pair stays.
	/// Only this enemy's own pair can match: the chain stops there if its flag is true, and
	/// otherwise the enemy is destroyed and the chain runs on. Returns 2 unless a kept pair
	/// matched, then the 1 or 0 written for it; false entries never return true, so their 0 is
	/// never taken. Example: level 2 with enemyNumber 2 and enemyCounter 2 reaches (2, 2, false),
	/// is destroyed, and returns 2.
	/// </summary>
	public virtual Int32 LevelGO( Int32 level ) {
		Int32 getRes = 2;
		// Level 1 keeps only pairs (1,1) and (2,1).
		if( level == 1 ) {
			if( SceneObjectVisibility( 1 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 2 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 1 , 3 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 2 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 3 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 1 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 2 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 3 , false ) ) {
				getRes = 0;
			}
		} else if( level == 2 ) {
			// Level 2 also keeps (1,2).
			if( SceneObjectVisibility( 1 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 1 , 3 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 2 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 3 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 1 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 2 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 3 , false ) ) {
				getRes = 0;
			}
		} else if( level == 3 ) {
			// Level 3 adds (2,2).
			if( SceneObjectVisibility( 1 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 1 , 3 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 3 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 1 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 2 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 3 , false ) ) {
				getRes = 0;
			}
		} else if( level == 4 ) {
			// Level 4 adds (1,3), and its kept pairs all return 1.
			if( SceneObjectVisibility( 1 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 2 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 3 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 2 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 3 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 1 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 2 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 3 , false ) ) {
				getRes = 0;
			}
		} else if( level == 5 ) {
			// Level 5 keeps every type 1 and type 2 pair and destroys all type 3 enemies.
			if( SceneObjectVisibility( 1 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 1 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 1 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 2 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 3 , false ) ) {
				getRes = 0;
			}
		} else if( level == 6 ) {
			// Level 6 adds (3,1).
			if( SceneObjectVisibility( 1 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 1 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 1 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 2 , false ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 3 , false ) ) {
				getRes = 0;
			}
		} else if( level == 7 ) {
			// Levels 7 and 8 add (3,2), leaving only (3,3) destroyed.
			if( SceneObjectVisibility( 1 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 1 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 1 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 3 , false ) ) {
				getRes = 0;
			}
		} else if( level == 8 ) {
			if( SceneObjectVisibility( 1 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 1 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 1 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 3 , false ) ) {
				getRes = 0;
			}
		} else if( level == 9 ) {
			// Levels 9 and 10 keep all nine pairs.
			if( SceneObjectVisibility( 1 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 1 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 1 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 3 , true ) ) {
				getRes = 0;
			}
		} else if( level == 10 ) {
			if( SceneObjectVisibility( 1 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 1 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 1 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 3 , true ) ) {
				getRes = 0;
			}
		} else {
			// Any other level number, such as 0 or 11, also keeps all nine pairs.
			if( SceneObjectVisibility( 1 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 1 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 1 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 1 , true ) ) {
				getRes = 1;
			} else if( SceneObjectVisibility( 2 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 2 , 3 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 1 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 2 , true ) ) {
				getRes = 0;
			} else if( SceneObjectVisibility( 3 , 3 , true ) ) {
				getRes = 0;
			}
		}
		return getRes;
	}
}
