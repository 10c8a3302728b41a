/*
 * Plays game music and sound effects through several Unity AudioSources on one persistent object.
 * Main, fire and wind music each have their own source, while effects go to a pool of sources plus
 * a separate walking source. Every play call looks up its clip by index in
 * Utils.m_instance.m_musicClip, so music and sound ids share one table. Each call checks the
 * matching Utils flag before starting playback.
 */
using UnityEngine;
/// <summary>
/// 使用音频注意：配置顺序修改
/// </summary>



public class audionlogic : MonoBehaviour {
    /// <summary>
    /// Set in Awake by the most recent instance; an earlier copy is destroyed with its GameObject,
    /// so later calls reach the only copy left.
    /// </summary>
    public static audionlogic m_instance = null;
    #region Music control
	 public AudioSource m_audio_music;
    #endregion
    #region Fire music
     public AudioSource m_audio_music_fire;
    #endregion

      #region Wind music
     public AudioSource m_audio_music_wind;
    #endregion
    #region Sound control
  public AudioSource[] m_audio_sound;
    #endregion
     public AudioSource m_audio_sound_walk;
     
    #region Current clips
    /// <summary>
    /// _clip is shared by the main, fire and wind sources. It holds whichever clip was assigned
    /// last, and a Stop on any of them that finds its source playing sets it to null.
    /// </summary>
    AudioClip _clip ;
    AudioClip _clipsound;

    #endregion

    void Awake()
    {
        if (m_instance != null)
        {
            Destroy(m_instance.gameObject);
        }
        m_instance = this;

        // Keeps this object alive across scene loads.
        DontDestroyOnLoad (this);
    }
	// Use this for initialization
	void Start () 
    {
	}

    #region Music control

    public void changeMusicVolume(float value)
    {

        m_audio_music.volume = value;
    }

    #endregion

    #region Sound control

    /// <summary>
    /// Sound volume also drives the fire and wind sources, so changeMusicVolume touches only the
    /// main music source.
    /// </summary>
    public void changeSoundVolume(float value) 
    {
        for (int i = 0 ; i < m_audio_sound.Length ; i ++ ) 
        {
            m_audio_sound[i].volume = value;
        }

        m_audio_music_fire.volume = value;

        m_audio_music_wind.volume = value;
    }

    #endregion

    #region Music control

    public void PlayMusic(int id) {
        StopMusic();
        _clip = Utils.m_instance.m_musicClip[id];
        m_audio_music.clip = _clip;
        // With music disabled, the clip is still assigned but not started. An id outside
        // m_musicClip throws before any assignment.
        if (Utils.m_instance.m_musicEnabled) m_audio_music.Play();
    }

    public void StopMusic() {
        if (m_audio_music.isPlaying) {
            m_audio_music.Stop();
            _clip = null;
        }
    }
    #endregion

    #region 战斗结束的特效音乐
    #region  有时fire 的音效与wind 的音效会出现声音放大的问题。 对此进行控制
    /// <summary>
    /// Stops only fire and wind; main music and sounds are untouched.
    /// </summary>
    public void StopEffMusic()
    {
        StopMusic_fire();
        StopMusic_wind();
    }
    #endregion
    #region Fire music
    public void StopMusic_fire()
    {
        if (m_audio_music_fire.isPlaying)
        {
            m_audio_music_fire.Stop();
            _clip = null;
        }
    }

    public void PlayMusic_fire(int id)
    {
        StopMusic_fire();
        _clip = Utils.m_instance.m_musicClip[id];
        m_audio_music_fire.clip = _clip;
        if (Utils.m_instance.m_musicEnabled) m_audio_music_fire.Play();
    }
    #endregion

    #region Wind music
  
    public void StopMusic_wind() 
    {
        if (m_audio_music_wind.isPlaying) 
        {
            m_audio_music_wind.Stop();
            _clip = null;
        }
    }

    public void PlayMusic_wind(int id) 
    {
        StopMusic_wind();
        _clip = Utils.m_instance.m_musicClip[id];
        m_audio_music_wind.clip = _clip;
        if (Utils.m_instance.m_musicEnabled) m_audio_music_wind.Play();
    }
    #endregion

    #endregion

    #region Sound control

    public void PlaySoundKeyPress()
    {
        PlaySound(19);
    }


    public void PlaySound(int id)
    {

        //if game over stop play
        if (Utils.m_instance.m_gameOver) return;

        // Sounds read the same m_musicClip table as music, so the 19 in PlaySoundKeyPress is an
        // index into that table.
        _clipsound = Utils.m_instance.m_musicClip[id];
		
        if (Utils.m_instance.m_soundEnabled) 
        {
            // Uses the first idle source in the pool. With three sources where 0 and 1 are
            // playing, source 2 gets the clip; if all are busy, the sound is dropped.
            for (int i = 0; i < m_audio_sound.Length; i++) 
            {
                if (!m_audio_sound[i].isPlaying) 
                {
				     
                    m_audio_sound[i].clip = _clipsound;
                    m_audio_sound[i].Play();

                    break;
                } 
            }
        }
    }

    public void StopSound() 
    {
        for (int i = 0; i < m_audio_sound.Length; i++) 
        {
            // The Unity null check skips destroyed or unassigned sources.
            if (m_audio_sound[i] && m_audio_sound[i].isPlaying) 
            {
                m_audio_sound[i].Stop();
                
            }
        }
    }

    public void playSound_endTipScene()
    {
    }
    #endregion

    #region 行军的音乐

    public void PlaySound_walk(int id)
    {
        _clipsound = Utils.m_instance.m_musicClip[id];

        if (Utils.m_instance.m_soundEnabled)
        {
            // Only one walking sound plays at a time. While it is playing, further calls change
            // _clipsound but not the source, even for a different id.
            if (!m_audio_sound_walk.isPlaying)
            {

                m_audio_sound_walk.clip = _clipsound;
                m_audio_sound_walk.Play();
            
            }
        }
    }

    public void StopSound_walk()
    {
        if (m_audio_sound_walk.isPlaying)
        {
            m_audio_sound_walk.Stop();
            _clipsound = null;
        }
    }

    #endregion

    #region Music control
    /// <summary>
    /// 暂停音乐播放
    /// </summary>
    public void Pause()
    {
        // Pauses only the main music source; fire, wind and sounds keep playing.
        if (m_audio_music.isPlaying)
        {
            m_audio_music.Pause();
        }
    }
    #endregion

	// Update is called once per frame
	void Update () {
	}
}
