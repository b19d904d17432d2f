using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu. Play opens the cake picker; the sound and music buttons invoke EventManager's events,
/// which SoundManager listens to.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public void Play()
    {
        SceneManager.LoadScene("SelectionScene");
    }
    public void SoundOn()
    {
        EventManager.instance.OnSoundOn.Invoke();
    }
    public void SoundOff()
    {
        EventManager.instance.OnSoundOff.Invoke();
    }
    public void MusicOn()
    {
        EventManager.instance.OnMusicOn.Invoke();
    }
    public void MusicOff()
    {
        EventManager.instance.OnMusicOff.Invoke();
    }
}
