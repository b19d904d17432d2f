using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main_Menue's five buttons, wired as the scene's button events would be. The main menu has no
/// script of its own in src/.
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
