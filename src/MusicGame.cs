/*
 * Keeps one background-music player alive across scene loads and switches its single AudioSource
 * between four clips on request. Awake keeps the first instance and destroys later copies. Start
 * caches the AudioSource and the SettingsGame object found by name, so PlayMusic and ToggleMusic
 * need Start to have run first; both read the music setting on each call.
 */
using UnityEngine;

[System.Serializable]
public class MusicGame : MonoBehaviour 
{
	AudioSource musicAS;
	SettingsGame settingsGO;
	
	public AudioClip bgMainMusic;
	public AudioClip bgGameStartAnim;
	public AudioClip bgGamePlay;
	public AudioClip bgGameOver;
	/// <summary>
	/// Shared by every instance: after the first Awake sets it, any later copy destroys itself.
	/// </summary>
	public static bool objCreated = false;
	
    public void Awake()
    {
	    if (!objCreated)
	    {
		    DontDestroyOnLoad(gameObject);
		    objCreated = true;		
	    }
	    else
	    {
		    Destroy(gameObject);
	    }
    }
	
	public void Start()
	{		
		musicAS = (AudioSource)gameObject.GetComponent(typeof(AudioSource));	
		settingsGO = (SettingsGame)GameObject.Find("__SettingsGame").GetComponent(typeof(SettingsGame));
		
		// Any nonzero value counts as on, so GetMusicOn's default of 1 starts the menu music on
		// first launch.
		if(settingsGO.GetMusicOn() != 0)
		{
			musicAS.volume = 0.8f; 
			musicAS.clip = bgMainMusic;
			musicAS.Play();
		}
	}
	
	public void ToggleMusic(bool flag)
	{
		if(flag)
		{
			musicAS.Stop();
			musicAS.volume = 0.8f; 
			musicAS.clip = bgMainMusic;
			musicAS.Play();
		}
		else
		{
			// PlayMusic(0) stops playback in both of its branches, so turning music off works
			// whatever the stored setting is.
			PlayMusic(0);
		}
	}
	
	//---------
	// 0 - stop music
	// 1 - main background music;     MainMenu
	// 2 - game start animation;      at the level start
	// 3 - game play background music; at the level play
	// 4 - game over;                 at losing and winning
	//---------
	public void PlayMusic(int num)
	{
		// With music off, every number stops playback; with it on, a number outside 0 to 4 leaves
		// playback unchanged.
		if(settingsGO.GetMusicOn() != 0)
		{
			switch(num)
			{
			case 0:
				musicAS.Pause();		
				musicAS.Stop();
				break;
				
			case 1:
				// Leaves the menu music running when it is already the assigned clip, so it is not
				// restarted from the beginning.
				if(musicAS.clip == bgMainMusic) break;
				
				musicAS.Stop();
				musicAS.volume = 0.8f; 
				musicAS.clip = bgMainMusic;
				musicAS.Play();
				break;
							 
			case 2:
				musicAS.Stop();
				musicAS.volume = 0.8f; 
				musicAS.clip = bgGameStartAnim;
				musicAS.Play();
				break;
				
			case 3:
				musicAS.Stop();	
				musicAS.volume = 0.8f; 
				musicAS.clip = bgGamePlay;
				musicAS.Play();
				break;
				
			case 4:
				musicAS.Stop();	
				musicAS.volume = 0.8f; 
				musicAS.clip = bgGameOver;
				musicAS.Play();
				break;	
			}
		}
		else
		{
			musicAS.Pause();
			musicAS.Stop();
		}
	}
}
