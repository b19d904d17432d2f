using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Persistent event hub. The main menu's sound and music buttons invoke these events, and
/// SoundManager listens to them.
/// </summary>
public class EventManager : MonoBehaviour
{
    public static EventManager instance = null;
    public UnityEvent OnSoundOn = new UnityEvent(), OnSoundOff = new UnityEvent();
    public UnityEvent OnMusicOn = new UnityEvent(), OnMusicOff = new UnityEvent();
    private void Awake()
    {
        // The first instance is kept across scenes. Copies created when a scene reloads destroy
        // themselves.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
