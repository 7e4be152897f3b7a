/*
 * Drives EnemyScript on the stub scene. Each test builds a player and enemies with an Animator and
 * a NavMeshAgent, and sets the level if needed. It then runs frames of 0.02 s, or calls the
 * script's methods directly. Results are read back through GameObject.Find, the animator's
 * WalkSpeed, InRange and Attack values, the agent's destination and the player's health.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest {
	static PlayerScript Player( Vector3 at ) {
		GameObject go = new GameObject( "player" );
		go.transform.position = at;
		return go.AddComponent<PlayerScript>();
	}
	
	/// <summary>
	/// Animator and NavMeshAgent go on first so they are present when AddComponent runs
	/// EnemyScript's Awake; each waypoint becomes its own object named "waypoint".
	/// </summary>
	static EnemyScript Enemy( Int32 number , Int32 counter , PlayerScript target , params Vector3[] waypoints ) {
		GameObject go = new GameObject( "enemy" + number + counter );
		go.AddComponent<Animator>();
		go.AddComponent<NavMeshAgent>();
		EnemyScript enemy = go.AddComponent<EnemyScript>();
		enemy.enemyNumber = number;
		enemy.enemyCounter = counter;
		enemy.target = target.transform;
		enemy.damage = 5;
		// The nested initializer sets the position on the Transform that the GameObject
		// constructor already created.
		enemy.destinations = waypoints.Select( p => new GameObject( "waypoint" ) { transform = { position = p } } ).ToArray();
		return enemy;
	}
	
	static Animator Anim( EnemyScript enemy ) {
		return ( Animator )enemy.GetComponent( typeof( Animator ) );
	}
	
	static NavMeshAgent Agent( EnemyScript enemy ) {
		return ( NavMeshAgent )enemy.GetComponent( typeof( NavMeshAgent ) );
	}
	
	/// <summary>
	/// far is 500 units out, beyond any range tested; west is a waypoint 30 units from the origin,
	/// where enemies start.
	/// </summary>
	static readonly Vector3 far = new Vector3( 0 , 0 , 500 );
	static readonly Vector3 west = new Vector3( -30 , 0 , 0 );
	
	[Fact]
	public void EnemiesStayAsTheLevelSays() {
		// Level 3 is set before the first frame; after it, pair (2,3) is expected gone while (2,2)
		// and (0,0) stay, and the kept one heads to its only waypoint.
		settings.SetGameLevel( 3 );
		PlayerScript player = Player( far );
		Enemy( 2 , 3 , player , west );
		EnemyScript visible = Enemy( 2 , 2 , player , west );
		Enemy( 0 , 0 , player , west );
		Engine.RunFrame( 0.02f );
		Assert.Null( GameObject.Find( "enemy23" ) );
		Assert.NotNull( GameObject.Find( "enemy22" ) );
		Assert.NotNull( GameObject.Find( "enemy00" ) );
		Assert.Equal( west , Agent( visible ).destination );
	}
	
	[Fact]
	public void EveryPairStaysAtALevelOutsideTheTable() {
		settings.SetGameLevel( 11 );
		Enemy( 3 , 3 , Player( far ) , west );
		Engine.RunFrame( 0.02f );
		Assert.NotNull( GameObject.Find( "enemy33" ) );
	}
	
	[Fact]
	public void EnemyPatrolsTheWaypointsInOrderAndWraps() {
		EnemyScript enemy = Enemy( 1 , 1 , Player( far ) , new Vector3( 15 , 0 , 0 ) , new Vector3( 15 , 0 , 15 ) , new Vector3( 0 , 0 , 15 ) );
		List<Int32> reached = new List<Int32>();
		// Stops after four arrivals or 3000 frames (60 s); at 3.5 units/s each 15-unit leg takes
		// about 4.3 s.
		for( Int32 n = 0; n < 3000 && reached.Count < 4; n++ ) {
			Engine.RunFrame( 0.02f );
			Int32 near = Array.FindIndex( enemy.destinations , w => Vector3.Distance( w.transform.position , enemy.transform.position ) < 5 );
			// A waypoint is recorded only when it differs from the last one, so the many frames
			// spent within 5 units of one count once.
			if( near >= 0 && ( reached.Count == 0 || reached.Last() != near ) ) {
				reached.Add( near );
			}
		}
		Assert.Equal( new[] { 0 , 1 , 2 , 0 } , reached );
		Assert.Equal( NavMeshAgent.speed , Anim( enemy ).GetFloat( "WalkSpeed" ) , 3 );
	}
	
	[Fact]
	public void WalkSpeedIsZeroOnceTheAgentStands() {
		// A waypoint 1 unit away is reached in under 0.3 s, so after 1 s the agent's velocity, and
		// the expected WalkSpeed, is 0.
		EnemyScript enemy = Enemy( 1 , 1 , Player( far ) , new Vector3( 1 , 0 , 0 ) );
		Frames( 1 );
		Assert.Equal( 0 , Anim( enemy ).GetFloat( "WalkSpeed" ) );
	}
	
	[Fact]
	public void EnemyChasesATargetNearerThan20UnitsAndReturnsBeyond() {
		PlayerScript player = Player( far );
		EnemyScript enemy = Enemy( 1 , 1 , player , west );
		Engine.RunFrame( 0.02f );
		// Movement comes before Update in a frame: the enemy first walks 0.07 units west, so it
		// sees 19.07 units (< 20). Later, chasing east, it sees 20.93 (> 20).
		player.transform.position = enemy.transform.position + new Vector3( 19 , 0 , 0 );
		Engine.RunFrame( 0.02f );
		Assert.True( Anim( enemy ).GetBool( "InRange" ) );
		Assert.Equal( player.transform.position , Agent( enemy ).destination );
		// Enemy and player share z, so facing the player gives forward (1, 0, 0).
		Assert.Equal( 1 , enemy.transform.forward.x , 3 );
		player.transform.position = enemy.transform.position + new Vector3( 21 , 0 , 0 );
		Engine.RunFrame( 0.02f );
		Assert.False( Anim( enemy ).GetBool( "InRange" ) );
		Assert.Equal( west , Agent( enemy ).destination );
	}
	
	[Fact]
	public void EnemyAttacksOncePerHalfSecondNearerThan4Units() {
		PlayerScript player = Player( new Vector3( 0 , 0 , 3 ) );
		EnemyScript enemy = Enemy( 1 , 1 , player , west );
		// Over 55 frames, three hits of 5 are expected, leaving health 85. Once the player is far,
		// health stays and Attack turns false.
		Frames( 1.1f );
		Assert.Equal( 100 - 3 * enemy.damage , player.health );
		Assert.True( Anim( enemy ).GetBool( "Attack" ) );
		player.transform.position = far;
		Frames( 1 );
		Assert.Equal( 100 - 3 * enemy.damage , player.health );
		Assert.False( Anim( enemy ).GetBool( "Attack" ) );
	}
	
	[Fact]
	public void At20UnitsTheChaseKeepsItsStateAndAt4NoAttackStarts() {
		PlayerScript player = Player( new Vector3( 0 , 0 , 10 ) );
		EnemyScript enemy = Enemy( 1 , 1 , player , west );
		Engine.RunFrame( 0.02f );
		// Positions are set by hand and InAttackRange is called with no frame between. At exactly
		// 20 units, InRange and the earlier destination at z = 10 are expected to hold.
		enemy.transform.position = new Vector3();
		player.transform.position = new Vector3( 0 , 0 , 20 );
		enemy.InAttackRange();
		Assert.True( Anim( enemy ).GetBool( "InRange" ) );
		Assert.Equal( 10 , Agent( enemy ).destination.z );
		player.transform.position = new Vector3( 0 , 0 , 4 );
		// StartCoroutine runs Attack up to its first yield at once, so the asserts see what it did
		// at exactly 4 units: no Attack and no damage.
		enemy.StartCoroutine( enemy.Attack() );
		Assert.False( Anim( enemy ).GetBool( "Attack" ) );
		Assert.Equal( 100 , player.health );
	}
}
