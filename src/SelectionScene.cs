/*
 * Shows the cake choice window and records the player's pick in the static selectedCake, which
 * outlives scene loads and is read by Scene9. Start hides the banner, then chains pop-in tweens:
 * the window first, then each cake button in turn. readyToSelect becomes true only when the third
 * pop finishes, so clicks during the intro are ignored. BtnNext_Click and BtnHome_Click both
 * shrink the window before loading the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using GoogleMobileAds.Api;
public class SelectionScene : MonoBehaviour
{
    public GameObject Window;
    public GameObject BtnCake_1;
    public GameObject BtnCake_2;
    public GameObject BtnCake_3;
    public GameObject BtnHome;
    public GameObject BtnNext;
    /// <summary>
    /// Start never resets this, so a returning player keeps the previous choice until a new click.
    /// </summary>
    public static int selectedCake = 0;
    bool readyToSelect = false;
    // Start is called before the first frame update
    void Start()
    {
        BricksAdMob.instance.HideBannerAd();
        Camera.main.aspect = 1.5f;
        SoundManager.instance.Play_Swish();
        readyToSelect = false;
        BtnNext.transform.DOScale(0.9f, 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        // Each OnComplete starts the next pop, so the intro takes about 0.5 + 3 × 0.3 = 1.4 s
        // before selection is allowed.
        Window.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack).OnComplete(() => {
            SoundManager.instance.Play_StarParticle();
            BtnCake_1.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).OnComplete(()=> {
                SoundManager.instance.Play_StarParticle();
                BtnCake_2.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).OnComplete(() => {
                    SoundManager.instance.Play_StarParticle();
                    BtnCake_3.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).OnComplete(() => {
                        readyToSelect = true;
                    });
                });
            });

            



        });
    }



    public void BtnCake_Click(string cake)
    {
        if (readyToSelect)
        {

            // BtnNext is activated on any click after the intro, even for a string matching none
            // of the cakes, which leaves selectedCake unchanged.
            BtnNext.SetActive(true);
            if (cake.Equals("cake1"))
            {
                selectedCake = 1;
                // Killing a looping pulse mid-cycle can leave a button at an in-between scale such
                // as 1.05, so all three are reset to 1 before the chosen one pulses toward 1.1.
                BtnCake_1.transform.DOKill();
                BtnCake_2.transform.DOKill();
                BtnCake_3.transform.DOKill();
                BtnCake_1.transform.localScale = new Vector3(1, 1, 1);
                BtnCake_2.transform.localScale = new Vector3(1, 1, 1);
                BtnCake_3.transform.localScale = new Vector3(1, 1, 1);
                BtnCake_1.transform.DOScale(1.1f, 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
            else if (cake.Equals("cake2"))
            {
                selectedCake = 2;
                BtnCake_1.transform.DOKill();
                BtnCake_2.transform.DOKill();
                BtnCake_3.transform.DOKill();
                BtnCake_1.transform.localScale = new Vector3(1, 1, 1);
                BtnCake_2.transform.localScale = new Vector3(1, 1, 1);
                BtnCake_3.transform.localScale = new Vector3(1, 1, 1);
                BtnCake_2.transform.DOScale(1.1f, 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
            else if (cake.Equals("cake3"))
            {
                selectedCake = 3;
                BtnCake_1.transform.DOKill();
                BtnCake_2.transform.DOKill();
                BtnCake_3.transform.DOKill();
                BtnCake_1.transform.localScale = new Vector3(1, 1, 1);
                BtnCake_2.transform.localScale = new Vector3(1, 1, 1);
                BtnCake_3.transform.localScale = new Vector3(1, 1, 1);
                BtnCake_3.transform.DOScale(1.1f, 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
        }
      
    }
    public void BtnNext_Click()
    {
        SoundManager.instance.Play_BtnClick();
        SoundManager.instance.Play_Swish();
        // The scene loads only when the 0.5 s shrink finishes, so the window closes visibly first.
        Window.transform.DOScale(0, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            SceneManager.LoadScene("Scene3");



        });
    }

    public void BtnHome_Click()
    {
        SoundManager.instance.Play_BtnClick();
        SoundManager.instance.Play_Swish();
        Window.transform.DOScale(0, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            SceneManager.LoadScene("Main_Menue");


        });
    }
}
