/*
 * Checks the three managers on the stub. It checks that SettingsGame values come back from the
 * in-memory PlayerPrefs and that only the first manager of each kind survives a frame. It also
 * checks what MusicGame and SoundsGame start on their AudioSource, read through its played list,
 * isPlaying and volume. Clips built by SceneTest last 1 s, and Started runs the first frame.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ManagerTests : SceneTest {
	Int32[] Stored() {
		// Order of the arrays below: music on, sound on, level, status, unlocked level.
		return new[] { settings.GetMusicOn() , settings.GetSoundOn() , settings.GetGameLevel() , settings.GetGameStatus() , settings.GetGameLevelUnlocked() };
	}
	
	[Fact]
	public void SettingsHaveDefaultsAndKeepWhatIsSet() {
		// The constructor of SceneTest empties PlayerPrefs, so these are the getters' defaults.
		Assert.Equal( new[] { 1 , 1 , 0 , 0 , 1 } , Stored() );
		settings.SetMusicOn( 0 );
		settings.SetSoundOn( 0 );
		settings.SetGameLevel( 3 );
		settings.SetGameStatus( 2 );
		settings.SetGameLevelUnlocked( 4 );
		Assert.Equal( new[] { 0 , 0 , 3 , 2 , 4 } , Stored() );
	}
	
	[Fact]
	public void OnlyTheFirstManagerOfEachKindIsKept() {
		// Each copy is made after the first of its kind and has its own name, so Find tells them
		// apart. After one frame, copies are expected gone and the firsts marked keptOnLoad.
		Component[] kept = { settings , Music( "music" ) , Sounds( "sounds" ) };
		Component[] copies = { new GameObject( "settingsCopy" ).AddComponent<SettingsGame>() , Music( "musicCopy" ) , Sounds( "soundsCopy" ) };
		Engine.RunFrame( 0.02f );
		foreach( Component manager in kept ) {
			Assert.True( manager.gameObject.keptOnLoad );
			Assert.Same( manager.gameObject , GameObject.Find( manager.gameObject.name ) );
		}
		foreach( Component copy in copies ) {
			Assert.Null( GameObject.Find( copy.gameObject.name ) );
		}
	}
	
	[Theory, InlineData( 1 ), InlineData( 0 )]
	public void MusicAtStartFollowsTheMusicSetting( Int32 musicOn ) {
		settings.SetMusicOn( musicOn );
		MusicGame music = Music( "music" );
		AudioSource source = Started( music );
		Assert.Equal( musicOn == 1 ? new[] { music.bgMainMusic } : new AudioClip[ 0 ] , source.played );
		Assert.Equal( musicOn == 1 , source.isPlaying );
		// With music off, nothing plays and the volume stays at the source's default of 1.
		Assert.Equal( musicOn == 1 ? 0.8f : 1 , source.volume );
	}
	
	[Fact]
	public void PlayMusicSwitchesClipsAndToggleMusicRestartsOrStops() {
		MusicGame music = Music( "music" );
		AudioSource source = Started( music );
		// The main clip already plays from Start, so PlayMusic(1) is expected to add nothing to
		// played.
		music.PlayMusic( 1 );
		Assert.Single( source.played );
		music.PlayMusic( 2 );
		music.PlayMusic( 3 );
		// Volume is reset so the next call shows that PlayMusic(4) sets 0.8 again.
		source.volume = 1;
		music.PlayMusic( 4 );
		Assert.Equal( 0.8f , source.volume );
		music.PlayMusic( 1 );
		Assert.Equal( new[] { music.bgMainMusic , music.bgGameStartAnim , music.bgGamePlay , music.bgGameOver , music.bgMainMusic } , source.played );
		music.PlayMusic( 0 );
		Assert.False( source.isPlaying );
		music.ToggleMusic( true );
		Assert.True( source.isPlaying );
		Assert.Same( music.bgMainMusic , source.played.Last() );
		music.ToggleMusic( false );
		Assert.False( source.isPlaying );
	}
	
	[Fact]
	public void WithMusicOffEveryPlayMusicStops() {
		MusicGame music = Music( "music" );
		AudioSource source = Started( music );
		settings.SetMusicOn( 0 );
		foreach( Int32 num in new[] { 1 , 2 , 3 , 4 } ) {
			// Play makes isPlaying true first, so the false that follows shows PlayMusic stopped
			// the source. played holds only the main clip, because nothing else was started.
			source.Play();
			music.PlayMusic( num );
			Assert.False( source.isPlaying );
		}
		Assert.All( source.played , clip => Assert.Same( music.bgMainMusic , clip ) );
	}
	
	// Lets the source fall quiet, calls play and returns the clip it started, if any.
	static AudioClip Next( AudioSource source , Action play ) {
		// Stop clears the source so gated sounds may play; ElementAtOrDefault gives null if play
		// started nothing, failing the caller's assert.
		source.Stop();
		Int32 count = source.played.Count;
		play();
		return source.played.ElementAtOrDefault( count );
	}
	
	[Fact]
	public void SoundEffectsPlayTheirClips() {
		SoundsGame sounds = Sounds( "sounds" );
		AudioSource source = Started( sounds );
		// Each one-shot starts although the one before still plays, so all five appear in call
		// order.
		foreach( Action play in OneShots( sounds ) ) {
			play();
		}
		Assert.Equal( new[] { sounds.btnClick , sounds.wolfAttacking , sounds.Reload , sounds.Fire , sounds.attack_sound } , source.played );
		Assert.Same( sounds.typing , Next( source , sounds.PlayTypingSound ) );
		Assert.Same( sounds.lost , Next( source , () => sounds.ResultSound( 0 ) ) );
		Assert.Same( sounds.win , Next( source , () => sounds.ResultSound( 1 ) ) );
		// Array sounds hold two clips each here, and either one is accepted.
		Assert.Contains( Next( source , sounds.ThrowMsg ) , sounds.throwV );
		Assert.Contains( Next( source , sounds.HitMsg ) , sounds.hitV );
		Assert.Contains( Next( source , sounds.SuccessHitMsg ) , sounds.successHit );
		Assert.Contains( Next( source , () => sounds.VoiceMsg( 1 ) ) , sounds.bossComing );
		Assert.Same( sounds.letsFight , Next( source , () => sounds.VoiceMsg( 2 ) ) );
	}
	
	// The sounds that play at once.
	static Action[] OneShots( SoundsGame sounds ) {
		return new Action[] { sounds.PlayButtonClickSound , sounds.PlayWolfAttackingSound , sounds.PlayReloadSound , sounds.PlayFireSound , sounds.play_attack_sound };
	}
	
	// The sounds that play only while nothing is playing.
	static Action[] Gated( SoundsGame sounds ) {
		return new Action[] { sounds.PlayTypingSound , () => sounds.ResultSound( 0 ) , () => sounds.ResultSound( 1 ) , sounds.ThrowMsg , sounds.HitMsg , sounds.SuccessHitMsg , () => sounds.VoiceMsg( 1 ) , () => sounds.VoiceMsg( 2 ) };
	}
	
	[Fact]
	public void GatedSoundsWaitUntilNothingIsPlaying() {
		SoundsGame sounds = Sounds( "sounds" );
		AudioSource source = Started( sounds );
		// Started ran one frame, so the 1 s Fire clip plays until t = 1.02 and every gated call is
		// skipped. After 55 more frames t = 1.12, and typing starts.
		sounds.PlayFireSound();
		foreach( Action play in Gated( sounds ) ) {
			play();
		}
		Assert.Equal( new[] { sounds.Fire } , source.played );
		Frames( 1.1f );
		sounds.PlayTypingSound();
		Assert.Same( sounds.typing , source.played.Last() );
	}
	
	[Fact]
	public void WithSoundOffNothingPlays() {
		// Sound is turned off before the manager is made and started; then neither one-shot nor
		// gated sounds may start anything.
		settings.SetSoundOn( 0 );
		SoundsGame sounds = Sounds( "sounds" );
		AudioSource source = Started( sounds );
		foreach( Action play in OneShots( sounds ).Concat( Gated( sounds ) ) ) {
			play();
		}
		Assert.Empty( source.played );
	}
}
