/*
 * Handles audio for the menu: at start it loads the menu music and button tick from Resources,
 * applies the stored mixer levels or first-run defaults, and starts the menu music looping. The
 * three volume properties write to the mixer and save to PlayerPrefs the way the in-game manager's
 * do, and the SFX setter plays a click through playButtonClick.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MenuAudioManager : MonoBehaviour {
    public AudioSource musicSource;
    public AudioSource interfaceSource;

    public AudioClip menuMusic;
    public AudioClip buttonTick;

    public AudioMixer mixer;
    public GameObject masterSlider;
    public GameObject musicSlider;
    public GameObject sfxSlider;

    // Parameters
    public string masterParameterName = "MasterVolume";
    public string musicParameterName = "MusicVolume";
    public string sfxParameterName = "SfxVolume";

    /// <summary>
    /// Levels at or below this are replaced by -80 dB, the mixer's floor, in all three setters.
    /// </summary>
    float minDesibelVolume = -40f;

    public float masterParameter
    {
        get
        {
            float value;
            mixer.GetFloat(masterParameterName, out value);
            return value;
        }
        set
        {
            if (value <= minDesibelVolume)
            {
                value = -80f;
            }
            mixer.SetFloat(masterParameterName, value);
            PlayerPrefs.SetFloat("setting_masterValue", value);
        }
    }

    public float musicParameter
    {
        get
        {
            float value;
            mixer.GetFloat(musicParameterName, out value);
            return value;
        }
        set
        {
            if (value <= minDesibelVolume)
            {
                value = -80f;
            }
            mixer.SetFloat(musicParameterName, value);
            PlayerPrefs.SetFloat("setting_musicValue", value);
        }
    }
    public float sfxParameter
    {
        get
        {
            float value;
            mixer.GetFloat(sfxParameterName, out value);
            return value;
        }
        set
        {
            // Plays the tick on every SFX change, including the one made in Start.
            playButtonClick();
            if (value <= minDesibelVolume)
            {
                value = -80f;
            }
            mixer.SetFloat(sfxParameterName, value);
            PlayerPrefs.SetFloat("setting_sfxValue", value);
        }
    }

    void Start()
    {
        // Loaded before the volumes are set, since the SFX setter plays buttonTick and would
        // otherwise play with no clip.
        this.menuMusic = Resources.Load<AudioClip>("Audio/Music/menu");
        this.buttonTick = Resources.Load<AudioClip>("Audio/UI/button-tick");
        
        float masterMixerVal; float musicMixerVal; float sfxMixerVal;
        // Only the master key is checked; if it exists, the other two are read as stored, and a
        // missing one reads as 0 dB.
        if (!PlayerPrefs.HasKey("setting_masterValue"))
        {
            masterMixerVal = -7.5f;
            musicMixerVal = -10f;
            sfxMixerVal = -10f;
        }
        else
        {
            masterMixerVal = PlayerPrefs.GetFloat("setting_masterValue");
            musicMixerVal = PlayerPrefs.GetFloat("setting_musicValue");
            sfxMixerVal = PlayerPrefs.GetFloat("setting_sfxValue");
        }
        masterParameter = masterMixerVal;
        musicParameter = musicMixerVal;
        sfxParameter = sfxMixerVal;
        
        this.musicSource.clip = menuMusic;
        this.musicSource.loop = true;
        this.musicSource.Play();
    }

    void Update()
    {
       
    }

    public void playButtonClick()
    {
        this.interfaceSource.clip = this.buttonTick;
        this.interfaceSource.Play();
    }
    
}
