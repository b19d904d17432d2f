/*
 * Provides one persistent sound player shared across scenes through the static instance. Awake
 * keeps the first copy and destroys any later one. Start hooks EventManager's sound and music
 * events: the sound toggles set the effects AudioSource volume to 1 or 0, and the music toggles
 * pause or resume a separate AudioSource on MusicSource. Each Play_ method plays its clip with
 * PlayOneShot on the effects source, so muting sound silences all of them.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;
    public AudioClip Bg, BtnClick, StarParticle, ItemPick, Swish, ThankYou, DropSwish, SaltDroping, Blender, EggCrack, OvenOpen, OvenClose;
    public AudioClip MilkPoring, Ready, OvenTimer, Eating;
    public GameObject Stars;
    AudioSource source;
    public GameObject MusicSource;
    public bool IsSoundOn, IsMusicOn;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        // Keeps the surviving object, with its clips and listeners, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    private void Start()
    {
        source = GetComponent<AudioSource>();
        // Both flags start true whenever Start runs; nothing here reads a saved setting.
        IsMusicOn = true;
        IsSoundOn = true;
        EventManager.instance.OnSoundOn.AddListener(() =>
        {
            // The listeners update the flags through instance, the surviving singleton.
            instance.IsSoundOn = true;
            source.volume = 1;
        });
        EventManager.instance.OnSoundOff.AddListener(() =>
        {
            instance.IsSoundOn = false;
            source.volume = 0;
        });
        EventManager.instance.OnMusicOn.AddListener(() =>
        {
            instance.IsMusicOn = true;
            MusicSource.GetComponent<AudioSource>().UnPause();
        });
        EventManager.instance.OnMusicOff.AddListener(() =>
        {
            instance.IsMusicOn = false;
            MusicSource.GetComponent<AudioSource>().Pause();
        });
    }
    public void Play_BtnClick()
    {
        source.PlayOneShot(BtnClick);
    }
    public void Play_StarParticle()
    {
        // Spawns a copy of the Stars prefab alongside the sound and removes it after 4 seconds.
        GameObject g=Instantiate(Stars);
        Destroy(g, 4f);
        source.PlayOneShot(StarParticle);
    }
    public void Play_Swish()
    {
        source.PlayOneShot(Swish);
    }
    public void Play_ThankYou()
    {
        source.PlayOneShot(ThankYou);
    }
    public void Play_DropSwish()
    {
        source.PlayOneShot(DropSwish);
    }
    public void Play_ItemPick()
    {
        source.PlayOneShot(ItemPick);
    }
    public void Play_SaltDroping()
    {
        source.PlayOneShot(SaltDroping);
    }
    public void Play_Blender()
    {
        source.PlayOneShot(Blender);
    }
    public void Play_EggCrack()
    {
        source.PlayOneShot(EggCrack);
    }
    public void Play_OvenOpen()
    {
        source.PlayOneShot(OvenOpen);
    }
    public void Play_OvenClose()
    {
        source.PlayOneShot(OvenClose);
    }
    public void Play_MilkPoring()
    {
        source.PlayOneShot(MilkPoring);
    }
    public void Play_Ready()
    {
        source.PlayOneShot(Ready);
    }
    public void Play_OvenTimer()
    {
        source.PlayOneShot(OvenTimer);
    }
    public void Play_Eating()
    {
        source.PlayOneShot(Eating);
    }
}
