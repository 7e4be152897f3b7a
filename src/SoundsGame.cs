/*
 * Plays one-shot sound effects and voice lines through a single persistent AudioSource, and each
 * method is gated by the stored sound setting. Awake keeps the first instance across scene loads.
 * Start caches the AudioSource and the SettingsGame object found by name, so every play method
 * needs Start to have run first. The typing, result, throw, hit and voice methods skip their clip
 * while the source reports it is playing, so they do not overlap other sounds; the click, wolf
 * attack, reload, fire and attack sounds can overlap.
 */
using UnityEngine;

[System.Serializable]
public class SoundsGame : MonoBehaviour 
{
	AudioSource soundAS;
	SettingsGame settingsGO;

	public AudioClip btnClick;
	public AudioClip wolfAttacking;
	public AudioClip Reload;
	public AudioClip Fire;
	public AudioClip typing;
	public AudioClip win, lost;
	public AudioClip[] hitV;
	public AudioClip[] throwV;
	public AudioClip[] successHit;
	public AudioClip letsFight;
	public AudioClip[] bossComing;
	
	public AudioClip attack_sound;
	
	public static bool objCreated = false;	
	
	public void Awake()
	{	
		if(!objCreated)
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
		soundAS = (AudioSource)gameObject.GetComponent(typeof(AudioSource));	
		settingsGO = (SettingsGame)GameObject.Find("__SettingsGame").GetComponent(typeof(SettingsGame));
		soundAS.volume = 1.0f;
	}
	
	//---------
	// Play Sound when Button Click
	//---------
	public void PlayButtonClickSound()
	{
		if(settingsGO.GetSoundOn() != 0)
			soundAS.PlayOneShot(btnClick);
	}
	public void PlayWolfAttackingSound()
	{
		if(settingsGO.GetSoundOn() != 0)
			soundAS.PlayOneShot(wolfAttacking);		
	}
	public void PlayReloadSound()
	{
		if(settingsGO.GetSoundOn() != 0)
			soundAS.PlayOneShot(Reload);		
	}
	public void PlayFireSound()
	{
		if(settingsGO.GetSoundOn() != 0)
			soundAS.PlayOneShot(Fire);
	}
	public void PlayTypingSound()
	{
		if(settingsGO.GetSoundOn() != 0)
			if(!soundAS.isPlaying)
				soundAS.PlayOneShot(typing);
	}
	
	//---------
	// 0 - game lost sound
	// 1 - game won sound
	//---------
	public void ResultSound(int num)
	{
		if(settingsGO.GetSoundOn() != 0)
		{
			if(!soundAS.isPlaying)
			{
				// Only 0 and 1 play a clip; any other number plays nothing.
				switch(num)
				{
				case 0:
					soundAS.PlayOneShot(lost);
					break;
				
				case 1:
					soundAS.PlayOneShot(win);
					break;
				}
			}
		}
	}
	
	//---------
	// Random Throw sound
	//---------
	public void ThrowMsg()
	{
		if(settingsGO.GetSoundOn() != 0)
			if(!soundAS.isPlaying)
				soundAS.PlayOneShot(throwV[Random.Range(0, throwV.Length)]);
	}
	
	//---------
	// Random Hit sound
	//---------
	public void HitMsg()
	{
		if(settingsGO.GetSoundOn() != 0)
			if(!soundAS.isPlaying)
				soundAS.PlayOneShot(hitV[Random.Range(0, hitV.Length)]);
	}
	
	//---------
	// Random Success Hit sound
	//---------
	public void SuccessHitMsg()
	{
		if(settingsGO.GetSoundOn() != 0)
			if(!soundAS.isPlaying)
				soundAS.PlayOneShot(successHit[Random.Range(0, successHit.Length)]);
	}
	
	//---------
	// 1 - boss voice
	// 2 - let's fight voice
	//---------
	public void VoiceMsg(int num)
	{
		if(settingsGO.GetSoundOn() != 0)
		{
			if(!soundAS.isPlaying)
			{
				// Only 1 and 2 play a clip; case 1 picks a random bossComing clip in the same way
				// as ThrowMsg.
				switch(num)
				{
				case 1:
					soundAS.PlayOneShot(bossComing[Random.Range(0, bossComing.Length)]);
					break;
				
				case 2:
					soundAS.PlayOneShot(letsFight);
					break;
				}
			}
		}
	}
	
	public void play_attack_sound()	{		
		if(settingsGO.GetSoundOn() != 0)
			soundAS.PlayOneShot(attack_sound, 1.0f);	
	}
}
