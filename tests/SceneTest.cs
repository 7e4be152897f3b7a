using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share PlayerPrefs, the managers' objCreated flags and the scene.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Each test starts on an empty scene, as a level does, holding only "__SettingsGame".
public abstract class SceneTest {
	protected SettingsGame settings;
	
	protected SceneTest() {
		Engine.Reset();
		SettingsGame.objCreated = MusicGame.objCreated = SoundsGame.objCreated = false;
		settings = new GameObject( "__SettingsGame" ).AddComponent<SettingsGame>();
	}
	
	// Frames of 0.02 s.
	protected static void Frames( Single seconds ) {
		for( Int32 n = 0; n < MathF.Round( seconds * 50 ); n++ ) {
			Engine.RunFrame( 0.02f );
		}
	}
	
	protected static AudioClip Clip( String name ) {
		return new AudioClip { name = name , length = 1 };
	}
	
	// Runs the first frame, which starts the manager, and returns its source.
	protected static AudioSource Started( Component manager ) {
		Engine.RunFrame( 0.02f );
		return ( AudioSource )manager.GetComponent( typeof( AudioSource ) );
	}
	
	protected static MusicGame Music( String name ) {
		GameObject go = new GameObject( name );
		go.AddComponent<AudioSource>();
		MusicGame music = go.AddComponent<MusicGame>();
		music.bgMainMusic = Clip( "main" );
		music.bgGameStartAnim = Clip( "start" );
		music.bgGamePlay = Clip( "play" );
		music.bgGameOver = Clip( "over" );
		return music;
	}
	
	protected static SoundsGame Sounds( String name ) {
		GameObject go = new GameObject( name );
		go.AddComponent<AudioSource>();
		SoundsGame sounds = go.AddComponent<SoundsGame>();
		foreach( var field in typeof( SoundsGame ).GetFields().Where( f => f.FieldType == typeof( AudioClip ) ) ) {
			field.SetValue( sounds , Clip( field.Name ) );
		}
		foreach( var field in typeof( SoundsGame ).GetFields().Where( f => f.FieldType == typeof( AudioClip[] ) ) ) {
			field.SetValue( sounds , new[] { Clip( field.Name + 0 ) , Clip( field.Name + 1 ) } );
		}
		return sounds;
	}
}
