/*
 * Stores audio and game-progress settings as integers in Unity PlayerPrefs, with one getter and
 * setter per key, and keeps a single instance across scene loads through the static flag in Awake.
 * The class holds no cached copies, so each getter reads the stored value and sees any setter's
 * change on its next call.
 */
using UnityEngine;

[System.Serializable]
public class SettingsGame : MonoBehaviour
{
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
    
    //---------
    // Sound & Music Setting
    //---------
    public void SetMusicOn(int num)
    {
        PlayerPrefs.SetInt("MusicOn", num);
    }
    public int GetMusicOn()
    {
        // MusicGame and SoundsGame treat any nonzero value as on, so 0 is the only value that
        // turns audio off.
        return PlayerPrefs.GetInt("MusicOn", 1); // default music on = 1
    }
	public void SetSoundOn(int num)
    {
        PlayerPrefs.SetInt("SoundOn", num);
    }
    public int GetSoundOn()
    {
        return PlayerPrefs.GetInt("SoundOn", 1); // default sound on = 1	
    }

    //---------
    // Game Setting
    //---------
    public void SetGameLevel(int level)
    {
        PlayerPrefs.SetInt("GameLevel", level);
    }
    public int GetGameLevel()
    {
        return PlayerPrefs.GetInt("GameLevel", 0); // default level is 0
    }
	
	public void SetGameStatus(int status)
    {
        PlayerPrefs.SetInt("GameStatus", status);
    }
    public int GetGameStatus()
    {
		return PlayerPrefs.GetInt("GameStatus", 0); // default game status = 0
    }
	
	//---------
	// Unlocked level
	//---------
	public void SetGameLevelUnlocked(int level)
    {
        PlayerPrefs.SetInt("GameLevelUnlocked", level);
    }
    public int GetGameLevelUnlocked()
    {
		// A fresh install starts with level 1 unlocked, while GetGameLevel defaults to 0.
		return PlayerPrefs.GetInt("GameLevelUnlocked", 1); // default unlocked level is 1
    }
}
