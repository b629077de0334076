/*
 * Manages in-game audio through one shared instance: loads named clips from Resources at wake-up,
 * restores stored mixer volumes at start, and routes playback to five sources split by purpose
 * (effects, player, ambience, music, interface). Each frame, Update starts a random ambient or
 * step clip when its source is idle and its timer has passed, and ramps music volume toward a cap.
 * Music switching goes through PlayLoopMusic, which zeroes the volume and leaves Update's fadeIn
 * to ramp it, or musicFadeOutAndIn, whose coroutines set dontFadeIn to keep the per-frame ramp
 * from working against the fade-out. Mixer volumes persist to PlayerPrefs whenever set.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour {
    public AudioSource efxSource;
    public AudioSource playerSource;
    public AudioSource ambienceSource;
    public AudioSource musicSource;
    public AudioSource interfaceSource;

    internal AudioClip worldMusic;  
    internal AudioClip encounterMusic;
    internal AudioClip combatMusic;
    internal AudioClip waterMaidenMusic;
    internal AudioClip introMusic;
    internal AudioClip outroMusic;
    internal AudioClip wolfHowl;
    internal AudioClip campFireLoop;
    internal AudioClip lakeRipples;
    internal AudioClip fishingRod;

    internal AudioClip buttonTick;
    internal AudioClip winBattle;
    internal AudioClip gameOver;

    internal AudioClip godIsPleased1;
    internal AudioClip godIsPleased2;
    internal AudioClip godIsPleased3;
    internal AudioClip godIsAnnoyed1;
    internal AudioClip godIsAnnoyed2;
    internal AudioClip godAppears;
    internal AudioClip nakkiTransformation;
    internal AudioClip hiisiLaughter;
    internal AudioClip hiisiEating;
    internal AudioClip efLaugh;

    internal AudioClip combatWolfAttack;
    internal AudioClip combatNakkiAttack;
    internal AudioClip combatSisuAttack;
    internal AudioClip combatHiisiAttack;
    internal AudioClip combatEarthFolkAttack;
    internal AudioClip miss;
    internal AudioClip uiPopUp;
    internal AudioClip diceRoll;
    internal AudioClip diceShake;
    internal AudioClip questComplete;
    internal AudioClip elkAttack;
    internal AudioClip darkWolfAttack;
    internal AudioClip combatBearAttack;
    internal AudioClip bleed;
    internal AudioClip combatWarriorAttack;
    internal AudioClip combatFlameheartAttack;
    internal AudioClip combatLouhiAttack;
    internal AudioClip combatIkuTursoAttack;
    internal AudioClip louhiWhispers;
    internal AudioClip netherFolkAttack;
    internal AudioClip bowSound;
    internal AudioClip thunderFar;
    internal AudioClip shamanSpell;
    internal AudioClip elkCharge;

    internal AudioClip ahtiAppears;
    internal AudioClip nyyrikkiAppears;
    internal AudioClip tapioAppears;
    internal AudioClip ikutursoAppears;
    internal AudioClip louhiSpell;
    
    /// <summary>
    /// Filled in Awake from every clip under the ambient folder; Update picks one at random each
    /// time the ambience source is free.
    /// </summary>
    public AudioClip[] ambientPool;
    /// <summary>
    /// Walk clips loaded in Awake and picked at random for the player source while playStepSounds
    /// is on.
    /// </summary>
    public AudioClip[] stepBool;
 
    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its own GameObject.
    /// </summary>
    public static AudioManager instance = null;
    
    /// <summary>
    /// Volume cap for the music ramps; Update overwrites it every frame from
    /// musicMaxVolumeModifier, so setting it directly lasts only one frame.
    /// </summary>
    public float musicMaxVolume = 1f;
    [Range(0, 100)]
    public float musicMaxVolumeModifier = 100f;
    public float lowPitchRange = 0.95f;
    public float highPitchRange = 1.05f;
    /// <summary>
    /// Seconds between ambient starts, counted from when the previous ambient started; with 5 and a
    /// 12-second clip, the next one starts as soon as the clip ends.
    /// </summary>
    public float soundRate =  5f;
    public float stepSoundRate = 0.1f;

    public bool playAmbients;
    public bool playStepSounds;

    /// <summary>
    /// Earliest Time.time at which Update may start another ambient clip.
    /// </summary>
    public float nextSound;

    float nextStepSound;

    public AudioMixer mixer;

    // Parameters
    public string masterParameterName = "MasterVolume";
    public string musicParameterName = "MusicVolume";
    public string sfxParameterName = "SfxVolume";
    /// <summary>
    /// Slider values at or below this many decibels are pushed to -80, the mixer's lowest
    /// attenuation, so the bottom of the range is silence rather than a quiet -40.
    /// </summary>
    float minDesibelVolume = -40f;


    /// <summary>
    /// Current level of the per-frame music ramp; reset to 0 by PlayLoopMusic and at the end of a
    /// fade-out.
    /// </summary>
    float fadeInVolume;

    /// <summary>
    /// True while fadeOutCoroutine runs, so Update's fadeIn does not raise the volume it is
    /// lowering.
    /// </summary>
    bool dontFadeIn;

    /// <summary>
    /// Reads and writes the master mixer parameter in decibels; the setter also saves the value, so
    /// -45 is stored and applied as -80.
    /// </summary>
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
            // Because the setter plays the tick, Start's restore of the SFX level also plays one
            // tick.
            PlaySingleUi(this.buttonTick);
            if (value <= minDesibelVolume)
            {
                value = -80f;
            }
            mixer.SetFloat(sfxParameterName, value);
            PlayerPrefs.SetFloat("setting_sfxValue", value);
        }
    }

    void Awake()
    {
        // Only the first instance becomes the shared one; the rest of Awake still runs for a
        // duplicate before it is destroyed.
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        // LoadAll returns an empty array if the folder has nothing, and getRandomAmbient then
        // throws once ambients are on.
        ambientPool = Resources.LoadAll<AudioClip> ("Audio/Animals/Ambient/");
        stepBool = Resources.LoadAll<AudioClip>("Audio/HumanCreated/Walk/");
        worldMusic = Resources.Load<AudioClip>("Audio/Music/world");
        introMusic = Resources.Load<AudioClip>("Audio/Music/world");
        outroMusic = Resources.Load<AudioClip>("Audio/Music/outro_music");
        encounterMusic = Resources.Load<AudioClip>("Audio/Music/Open exploring");
        combatMusic = Resources.Load<AudioClip>("Audio/Music/Enemy Territory LOOP");
        waterMaidenMusic = Resources.Load<AudioClip>("Audio/Music/Pretty Cave");
        wolfHowl = Resources.Load<AudioClip>("Audio/Animals/Wolf_Howl01");
        campFireLoop = Resources.Load<AudioClip>("Audio/HumanCreated/Campfire_Loop_Large");
        lakeRipples = Resources.Load<AudioClip>("Audio/Nature/LakeRipplesLouder");
        thunderFar = Resources.Load<AudioClip>("Audio/Nature/thunder_far");
        fishingRod = Resources.Load<AudioClip>("Audio/HumanCreated/FishingRod_Cast05");
        nakkiTransformation = Resources.Load<AudioClip>("Audio/Supernatural/Nakki_transformation");
        
        hiisiLaughter = Resources.Load<AudioClip>("Audio/Animals/hiisi_laugh");
        hiisiEating = Resources.Load<AudioClip>("Audio/Animals/hiisi_eating");
        efLaugh = Resources.Load<AudioClip>("Audio/Animals/earthfolk_robber_laugh");
        elkCharge = Resources.Load<AudioClip>("Audio/Animals/elk_charge");

        bowSound = Resources.Load<AudioClip>("Audio/HumanCreated/bow_sound");

        gameOver = Resources.Load<AudioClip>("Audio/Supernatural/GOD_ANNOYED");
        buttonTick = Resources.Load<AudioClip>("Audio/UI/button-tick");
        winBattle = Resources.Load<AudioClip>("Audio/UI/win_battle");

        godIsPleased1 = Resources.Load<AudioClip>("Audio/Supernatural/God_Is_Pleased");
        godIsPleased2 = Resources.Load<AudioClip>("Audio/Supernatural/God_Is_Pleased2");
        godIsPleased3 = Resources.Load<AudioClip>("Audio/Supernatural/God_Is_Pleased3");

        ahtiAppears = Resources.Load<AudioClip>("Audio/Supernatural/ahti_appears");
        nyyrikkiAppears = Resources.Load<AudioClip>("Audio/Supernatural/nyyrikki_appears");
        tapioAppears = Resources.Load<AudioClip>("Audio/Supernatural/tapio_appears");
        shamanSpell = Resources.Load<AudioClip>("Audio/Supernatural/shaman_spell_loop");

        godIsAnnoyed1 = Resources.Load<AudioClip>("Audio/Supernatural/GOD_ANNOYED");
        godIsAnnoyed2 = Resources.Load<AudioClip>("Audio/Supernatural/GOD_ANNOYED2");
        godAppears = Resources.Load<AudioClip>("Audio/Supernatural/GOD_APPEARS");
        louhiWhispers = Resources.Load<AudioClip>("Audio/Supernatural/Whispering LOOP");
        louhiSpell = Resources.Load<AudioClip>("Audio/Supernatural/louhi_spell");
        ikutursoAppears = Resources.Load<AudioClip>("Audio/Supernatural/ikuturso_appears");

        combatWolfAttack = Resources.Load<AudioClip>("Audio/Combat/Wolf_Bite03");
        combatNakkiAttack = Resources.Load<AudioClip>("Audio/Combat/ORCH_Grunt_01_mono");
        combatSisuAttack = Resources.Load<AudioClip>("Audio/Combat/SWORD_Swing_Stab_Body_Gore_stereo");
        combatHiisiAttack = Resources.Load<AudioClip>("Audio/Combat/hiisi_attack");
        combatEarthFolkAttack = Resources.Load<AudioClip>("Audio/Combat/Fire_Troll_Only_Impact_Claw");

        darkWolfAttack = Resources.Load<AudioClip>("Audio/Combat/Warg Attack 2");
        elkAttack = Resources.Load<AudioClip>("Audio/Combat/elkofhiisi_attack");
        combatBearAttack = Resources.Load<AudioClip>("Audio/Combat/karhu_attack");
        combatWarriorAttack = Resources.Load<AudioClip>("Audio/Combat/fister_attack");
        combatFlameheartAttack = Resources.Load<AudioClip>("Audio/Combat/Fire_Troll_Attack_3");
        combatLouhiAttack = Resources.Load<AudioClip>("Audio/Combat/dark_magic_conjure_blast_4");
        combatIkuTursoAttack = Resources.Load<AudioClip>("Audio/Combat/water_blast_projectile_spell_04");
        netherFolkAttack = Resources.Load<AudioClip>("Audio/Combat/netherfolk_attack");

        bleed = Resources.Load<AudioClip>("Audio/Combat/bleed");

        miss = Resources.Load<AudioClip>("Audio/Combat/miss");

        uiPopUp = Resources.Load<AudioClip>("Audio/UI/Book_Page_1");
        diceRoll = Resources.Load<AudioClip>("Audio/Combat/Dice_Roll");
        diceShake = Resources.Load<AudioClip>("Audio/Combat/Dice_Shake");

        questComplete = Resources.Load<AudioClip>("Audio/UI/quest_complete");


        // Delays the first ambient clip by soundRate seconds from wake-up.
        nextSound = Time.time + soundRate;
    }

    void Start()
    {
        // A missing key reads as 0, so on a first run all three levels are set to 0 dB.
        float masterMixerVal = PlayerPrefs.GetFloat("setting_masterValue");
        float musicMixerVal = PlayerPrefs.GetFloat("setting_musicValue");
        float sfxMixerVal = PlayerPrefs.GetFloat("setting_sfxValue");
        masterParameter = masterMixerVal;
        musicParameter = musicMixerVal;
        sfxParameter = sfxMixerVal;

        // A missing or zero flag keeps ambients off; any other value turns them on.
        if (PlayerPrefs.GetInt("introPlayed") == 0)
        {
            this.playAmbients = false;
        }
        else
        {
            this.playAmbients = true;
        }

    }

    void Update()
    {
        // Starts a new ambient only when the previous one has finished, ambients are enabled and
        // the timer has passed; the timer is reset before playing.
        if (!ambienceSource.isPlaying && (playAmbients && Time.time > nextSound))
        {
            //update the next sound time
            nextSound = Time.time + soundRate;
            
            AudioClip clip = getRandomAmbient(ambientPool);
            
            ambienceSource.clip = clip;
            ambienceSource.Play();
        }

        // Same idle-and-timer rule for steps; with stepSoundRate 0.1 a step starts about as soon
        // as the last clip ends.
        if (!playerSource.isPlaying && (playStepSounds && Time.time > nextStepSound))
        {
            //update the next sound time
            nextStepSound = Time.time + stepSoundRate;

            AudioClip clip = getRandomAmbient(stepBool);

            playerSource.clip = clip;
            playerSource.Play();
        }
        
        // Runs every frame and raises the music volume only while it is below the cap and no
        // fade-out is running.
        fadeIn(musicSource);
        musicMaxVolume = this.musicMaxVolumeModifier / 100f;
    }

    public AudioClip getRandomAmbient(AudioClip[] pool)
    {
        // Random.Range with ints excludes the upper bound, so any index from 0 to Length-1 can
        // come up; an empty pool makes Range return 0 and the index throws.
        AudioClip clip = pool[Random.Range(0, pool.Length)];
        return clip;
      
    }

    public void PlaySingle(AudioClip clip)
    {
        // Null clips are ignored here, unlike PlaySingleUi, which plays whatever it is given.
        if (clip != null)
        {
            // Clears looping so a clip looped earlier on this source does not repeat.
            if (interfaceSource.loop) interfaceSource.loop = false;
            interfaceSource.clip = clip;
            interfaceSource.Play();
        }
    }
    public void PlaySingleUi(AudioClip clip)
    {
        if (interfaceSource.loop) interfaceSource.loop = false;
        interfaceSource.clip = clip;
        interfaceSource.Play();
    }
    public void PlaySinglePlayer(AudioClip clip)
    {
        if (playerSource.loop) playerSource.loop = false;
        playerSource.clip = clip;
        // The random pitch stays on playerSource, so step sounds played later by Update keep it
        // until the next call here.
        playerSource.pitch = Random.Range(this.lowPitchRange, this.highPitchRange);
        playerSource.Play();
    }

    public void PlayLoop(AudioClip clip)
    {
        // Looping effects share efxSource with RandomizeSfx, so either call replaces the other's
        // clip.
        efxSource.clip = clip;
        efxSource.loop = true;
        efxSource.Play();
    }

    public void PlayLoopMusic(AudioClip clip)
    {
        // Starting from zero lets Update's fadeIn raise the volume by 0.3 per second, reaching a
        // cap of 1 in about 3.3 seconds.
        fadeInVolume = 0f;
        musicSource.volume = 0f;
        musicSource.clip = clip;
        musicSource.loop = true;
        musicSource.Play();
    }

    public void musicFadeOutAndIn(AudioClip clip)
    {
        // Runs as a coroutine so the clip is swapped only after the old one has faded to silence.
        StartCoroutine(fadeOutAndIn());

        System.Collections.IEnumerator fadeOutAndIn()
        {
            yield return StartCoroutine(fadeOutCoroutine(musicSource));
            musicSource.clip = clip;
            musicSource.loop = true;
            musicSource.Play();
            // Update's fadeIn writes the volume each frame during this too; the coroutine resumes
            // after Update, so its value stands at the end of each frame.
            yield return StartCoroutine(fadeInCoroutine(musicSource));
        }
    }

    public void RandomizeSfx (params AudioClip[] clips)
	{
		// With no clips passed, the index is 0 and the array access throws.
		int randomIndex = Random.Range(0, clips.Length);
		float randomPitch = Random.Range(this.lowPitchRange, this.highPitchRange);
		
		efxSource.pitch = randomPitch;
		efxSource.clip = clips[randomIndex];
		efxSource.Play();
	}

    public void fadeIn(AudioSource audioSource)
    {
        // fadeInVolume, not the source's current volume, is the value written, so the ramp
        // continues from where PlayLoopMusic or a fade-out last reset it.
        if (audioSource.volume < musicMaxVolume)
        {
            if (!dontFadeIn)
            {
                fadeInVolume += 0.3f * Time.deltaTime;
                audioSource.volume = fadeInVolume;
                
            }
        }
    }

    public System.Collections.IEnumerator fadeOutCoroutine(AudioSource audioSource)
    {
        // The step is fixed per frame, not per second: from volume 1 at 60 frames per second the
        // fade takes about 1000 frames, roughly 17 seconds.
        float audioVolume = audioSource.volume;
        while (audioSource.volume > 0)
        {
            yield return null;
            audioVolume -= 0.001f;
            audioSource.volume = audioVolume;
            dontFadeIn = true;
        }
        // Resets the shared ramp so Update's fadeIn starts from silence, and lifts the block on
        // it.
        fadeInVolume = 0f;
        dontFadeIn = false;

    }

    public System.Collections.IEnumerator fadeInCoroutine(AudioSource audioSource)
    {
        // Starts from 0 whatever the current volume, and rises by one unit per second until the
        // cap is reached; a cap of 0 skips the loop.
        float audioVolume = 0f;
        while (audioSource.volume < musicMaxVolume)
        {
            yield return null;
            audioVolume += 1f * Time.deltaTime;
            audioSource.volume = audioVolume;
        }
    }
}
