// The start: does the engine's part for one level laid out in code, runs frames on the UnityEngine
// stand-in and prints what the scripts did. Usage: dotnet run --project example -- LEVEL
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Every object in this program lies on the y = 0 plane, so only x and z set distances;
	/// At("waypoint0", 25, 10) is 10 units from the player at the origin only where its line
	/// crosses x = 0.
	/// </summary>
	static GameObject At( String name , Single x , Single z ) {
		GameObject go = new GameObject( name );
		go.transform.position = new Vector3( x , 0 , z );
		return go;
	}
	
	// Blank placeholder clips, named after the fields they are set in.
	static void SetClips( MonoBehaviour manager ) {
		// Each AudioClip field gets a 60-second clip and each AudioClip[] field a one-element
		// array holding a 2-second clip, so a clip started by a manager shows by name in the
		// printout.
		foreach( var field in manager.GetType().GetFields() ) {
			if( field.FieldType == typeof( AudioClip ) ) {
				field.SetValue( manager , new AudioClip { name = field.Name , length = 60 } );
			} else if( field.FieldType == typeof( AudioClip[] ) ) {
				field.SetValue( manager , new[] { new AudioClip { name = field.Name , length = 2 } } );
			}
		}
	}
	
	public static void Main( String[] args ) {
		SettingsGame settings = new GameObject( "__SettingsGame" ).AddComponent<SettingsGame>();
		GameObject music = new GameObject( "__MusicGame" );
		// The AudioSource is added before MusicGame because AddComponent runs a behaviour's Awake
		// at once, so the source is already on the object when that Awake runs.
		AudioSource musicAS = music.AddComponent<AudioSource>();
		SetClips( music.AddComponent<MusicGame>() );
		GameObject sounds = new GameObject( "__SoundsGame" );
		sounds.AddComponent<AudioSource>();
		SetClips( sounds.AddComponent<SoundsGame>() );
		PlayerScript player = At( "player" , 0 , 0 ).AddComponent<PlayerScript>();
		// The patrol line passes 10 units from the player, so an enemy walking it comes into range.
		GameObject[] waypoints = { At( "waypoint0" , 25 , 10 ) , At( "waypoint1" , -25 , 10 ) };
		List<EnemyScript> enemies = new List<EnemyScript>();
		for( Int32 number = 1; number <= 3; number++ ) {
			for( Int32 counter = 1; counter <= 3; counter++ ) {
				// Enemies line up along z = 10 from x = 30 in steps of 6, in creation order:
				// enemy11 at 30, enemy12 at 36, up to enemy33 at 78.
				GameObject go = At( "enemy" + number + counter , 30 + 6 * enemies.Count , 10 );
				go.AddComponent<Animator>();
				go.AddComponent<NavMeshAgent>();
				EnemyScript enemy = go.AddComponent<EnemyScript>();
				enemy.enemyNumber = number;
				enemy.enemyCounter = counter;
				enemy.destinations = waypoints;
				enemy.target = player.transform;
				enemy.damage = 2;
				enemies.Add( enemy );
			}
		}
		// The level must be stored before the first RunFrame, since that frame calls every
		// behaviour's Start; a non-numeric argument makes Int32.Parse throw.
		if( args.Length > 0 ) {
			settings.SetGameLevel( Int32.Parse( args[0] ) );
		}
		
		Engine.RunFrame( 0.02f );
		Console.WriteLine( "Level " + settings.GetGameLevel() );
		// Find skips destroyed objects, so an enemy that removed itself in its Start lands under
		// false; a key with no enemies gives an empty sequence, not an error.
		ILookup<Boolean, EnemyScript> stayed = enemies.ToLookup( e => GameObject.Find( e.gameObject.name ) != null );
		Console.WriteLine( "Enemies kept: " + String.Join( ", " , stayed[true].Select( e => e.gameObject.name ) ) + "; destroyed: " + String.Join( ", " , stayed[false].Select( e => e.gameObject.name ) ) );
		enemies = stayed[true].ToList();
		Console.WriteLine( "Music: " + musicAS.clip?.name + ( musicAS.isPlaying ? " playing" : " silent" ) );
		// 800 frames of 0.02 s are 16 s; with the first frame counted, the printout at frame 100
		// shows t = 2.0.
		for( Int32 frame = 1; frame <= 800; frame++ ) {
			if( frame % 100 == 0 ) {
				Console.WriteLine( "t = " + Time.time.ToString( "0.0" ) + " s, player health " + player.health );
				foreach( EnemyScript e in enemies ) {
					Animator anim = ( Animator )e.GetComponent( typeof( Animator ) );
					// GetFloat and GetBool give 0 and false for a parameter the script never set.
					Console.WriteLine( "  " + e.gameObject.name + ": WalkSpeed " + anim.GetFloat( "WalkSpeed" ).ToString( "0.0" ) + ", InRange " + anim.GetBool( "InRange" ) + ", Attack " + anim.GetBool( "Attack" ) );
				}
			}
			Engine.RunFrame( 0.02f );
		}
	}
}
