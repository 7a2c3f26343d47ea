/*
 * Keeps one sound player that lasts across scene loads and plays clips through its own AudioSource
 * or through separate sources for jump, invincibility and other sounds. Every play and stop call
 * does nothing unless the saved Sound setting reads 0.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
		
	AudioSource m_audio;

	//声音播放器
	public AudioSource playerAudio;//玩家音效的播放器
	public AudioSource boxAudio;//盒子音效的播放器
	public AudioSource coinsAudio;//金币音效的播放器
	public AudioSource otherAudio;//其他音效的播放器
	public AudioSource propAudio;//道具音效的播放器
	public AudioSource jumpAudio;//跳跃音效的播放器
	public AudioSource invincibleAudio;//无敌音效的播放器

	public AudioClip UI_Btn;
	public AudioClip UI_BuyBtn;
	public AudioClip Player_Shoot;
	public AudioClip Player_CheckPoint;
	public AudioClip Player_StateLevelUp;
	public AudioClip Player_BeAttacked;
	public AudioClip Player_Jump;
	public AudioClip Player_PassLevelFlag;
	public AudioClip Enemy_BeAttacked;
	public AudioClip Spring;
	public AudioClip BoxFracture;
	public AudioClip Prop_BigStar;
	public AudioClip Prop_Life;
	public AudioClip Prop_Coin;
	public AudioClip Prop_key;
	public AudioClip GetItem;//玩家获取物品音效
	public AudioClip BigBrick;//方块击打

	public AudioClip invincibleSoundClip;//无敌音效

	void Awake () {
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if(instance!=this)
		{
			// Destroy takes effect at the end of the frame, so the GetComponent call below still
			// runs for a duplicate.
			Destroy(gameObject);
		}	
		m_audio=GetComponent<AudioSource>();
	}

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {		
	}

	public void PlaySound(AudioClip clip)
	{
		// GetInt returns 0 when the key was never saved, so sound plays by default, and any other
		// stored value mutes it.
		if (PlayerPrefs.GetInt("Sound") == 0 && instance != null)
			m_audio.PlayOneShot(clip);
	}

	public void PlayOtherSound(AudioSource otherAudio, AudioClip otherClip)
	{
		if (PlayerPrefs.GetInt("Sound") == 0 && instance != null)
			otherAudio.PlayOneShot(otherClip);
	}

	//跳跃音效的播放停止
	public void JumpAudioPlay()
	{
		if (PlayerPrefs.GetInt("Sound") == 0 && instance != null)
		{
			jumpAudio.Play();
		}
	}
	
	public void JumpAudioStop()
	{
		if (PlayerPrefs.GetInt("Sound") == 0 && instance != null)
		{
			jumpAudio.Stop();
		}
	}

	//无敌音效的播放停止
	public void invincibleSoundPlay()
	{
		if (PlayerPrefs.GetInt("Sound") == 0 && instance != null)
		{
			// The clip is set on every call, which replaces whatever clip this source held before.
			invincibleAudio.clip = invincibleSoundClip;  
			invincibleAudio.Play();
		}
	}

	public void invincibleSoundStop()
	{
		if (PlayerPrefs.GetInt("Sound") == 0 && instance != null)
		{
			invincibleAudio.Stop();
		}
	}
}
