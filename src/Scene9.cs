/*
 * Runs the cake-decorating step. Start reveals only the cake picked in SelectionScene, shows a
 * banner and starts looping pulse tweens on the buttons. The candle, floral and cartoon buttons
 * each cycle through their own list of decorations, showing one at a time and updating a counter
 * label. BtnNext appears once all three categories have been clicked at least once. BtnNext_Click
 * then hides the decorating controls, pops in EatNow and slides in the Home and Replay buttons,
 * while Update separately tracks the first touch as a world-space point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Scene9 : MonoBehaviour
{
    bool isTouchBegan;
    Vector2 position;
    public GameObject img_text;
    public GameObject Cake1,Cake2,Cake3;
    public List<GameObject> Candle_List, Cartoon_List, Floral_List;
    /// <summary>
    /// Each counter is the index of the next decoration to show in its list, and also the 1-based
    /// number shown in its label after a click.
    /// </summary>
    int Candle_Counter, Cartoon_Counter, Floral_Counter;
    public Text Text_Candle_Counter, Text_Cartoon_Counter,Text_Floral_Counter;
    /// <summary>
    /// Each flag is set on its category's first click and never cleared, so BtnNext stays reachable
    /// once all three are true.
    /// </summary>
    bool isCandleApplyed, isFloralApplyed, isCatroonApplyed;
    public GameObject BtnNext, btn_Candle, btn_Floral,btn_Cartoon;
    public GameObject hand;
    public GameObject EatNow;
    public GameObject btn_Home, btn_Replay;
    private void Start()
    {
        // Forces a 3:2 width-to-height aspect on the main camera whatever the screen shape.
        Camera.main.aspect = 1.5f;
        BricksAdMob.instance.BannerAdPosition = BricksAdMob.BannerAdPos.TopRight;
        BricksAdMob.instance.showBannerAd();
        img_text.transform.DOScale(0.6954001f, 0.3f).SetEase(Ease.OutBack).SetDelay(1);
        hand.transform.DOLocalMoveX(-264, 0.2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        // Reads the static choice made in SelectionScene; any value other than 1, 2 or 3, such as
        // the default 0, leaves all three cakes as the scene set them.
        if (SelectionScene.selectedCake == 1)
        {
            Cake1.SetActive(true);
            Cake2.SetActive(false);
            Cake3.SetActive(false);
        }
        else if (SelectionScene.selectedCake == 2)
        {
            Cake1.SetActive(false);
            Cake2.SetActive(true);
            Cake3.SetActive(false);
        }
        else if (SelectionScene.selectedCake == 3)
        {
            Cake1.SetActive(false);
            Cake2.SetActive(false);
            Cake3.SetActive(true);
        }
        // A loop count of -1 with Yoyo runs forever, pulsing each button between its current scale
        // and 0.9.
        btn_Candle.transform.DOScale(0.9f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        btn_Cartoon.transform.DOScale(0.9f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        btn_Floral.transform.DOScale(0.9f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        BtnNext.transform.DOScale(0.9f, 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    public void Touch_Began()
    {
        //call to Touch_Began function during the first frame of the SCREEN TOUCHED
    }

    public void Touch_Moved()
    {
        //call to Touch_Moved function every frame of the SCREEN TOUCHED 
    }

    public void Touch_Ended()
    {
        //call to Touch_Ended function during the last frame of the SCREEN TOUCHED 
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 0)
        {
            return;
        }

        // A touch has one phase per frame, so at most one of these three branches runs.
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Began();
        }

        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            // Only the Moved phase lifts the point 0.6 world units; Began and Ended store the raw
            // touch point.
            position = new Vector2(position.x, position.y + 0.6f);
            Touch_Moved();
        }

        if (Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Ended();
        }
    }

    /// <summary>
    /// Shows the next candle in order. For a three-item list, clicks show items 0, 1, 2 with labels
    /// 1, 2, 3; the fourth click finds Candle_Counter 3 &gt; 2, resets it to 0 and shows item 0
    /// again with label 1.
    /// </summary>
    public void BtnCandle_Click()
    {
        SoundManager.instance.Play_BtnClick();
        isCandleApplyed = true;
        // Whichever category button is clicked last activates BtnNext, once all three flags are
        // true.
        if (isCandleApplyed && isFloralApplyed && isCatroonApplyed)
        {
            BtnNext.SetActive(true);
        }
       
        for (int i = 0; i < Candle_List.Count; i++)
        {
            Candle_List[i].SetActive(false);
        }
        SoundManager.instance.Play_StarParticle();
        // The list must hold at least one object, since index 0 is read right after this reset.
        if (Candle_Counter > Candle_List.Count - 1)
        {
            Candle_Counter = 0;
        }

        Candle_List[Candle_Counter].SetActive(true);
        Candle_Counter++;
        Text_Candle_Counter.text = Candle_Counter.ToString();

        // Killing the label's running tweens lets rapid clicks restart the pop instead of stacking
        // scale tweens; the pop grows to 1.4 in 0.1 s, then returns to 1.
        Text_Candle_Counter.gameObject.transform.DOKill();
        Text_Candle_Counter.gameObject.transform.DOScale(1.4f, 0.1f).SetEase(Ease.Linear).OnComplete(()=> {
            Text_Candle_Counter.gameObject.transform.DOScale(1f, 0.1f);
        
        });
        
    }

    /// <summary>
    /// Same cycle as BtnCandle_Click, over Floral_List with its own counter and label;
    /// BtnCartoon_Click does the same for Cartoon_List.
    /// </summary>
    public void BtnFloral_Click()
    {
        SoundManager.instance.Play_BtnClick();
        isFloralApplyed = true;
        if (isCandleApplyed && isFloralApplyed && isCatroonApplyed)
        {
            BtnNext.SetActive(true);
        }
    
        for (int i = 0; i < Floral_List.Count; i++)
        {
            Floral_List[i].SetActive(false);
        }
        SoundManager.instance.Play_StarParticle();
        if (Floral_Counter > Floral_List.Count - 1)
        {
            Floral_Counter = 0;
        }

        Floral_List[Floral_Counter].SetActive(true);
        Floral_Counter++;
        Text_Floral_Counter.text = Floral_Counter.ToString();

        Text_Floral_Counter.gameObject.transform.DOKill();
        Text_Floral_Counter.gameObject.transform.DOScale(1.4f, 0.1f).SetEase(Ease.Linear).OnComplete(() => {
            Text_Floral_Counter.gameObject.transform.DOScale(1f, 0.1f);

        });
    }

    public void BtnCartoon_Click()
    {
        SoundManager.instance.Play_BtnClick();
        isCatroonApplyed = true;
        if (isCandleApplyed && isFloralApplyed && isCatroonApplyed)
        {
            BtnNext.SetActive(true);
        }
        
        for (int i = 0; i < Cartoon_List.Count; i++)
        {
            Cartoon_List[i].SetActive(false);
        }
        SoundManager.instance.Play_StarParticle();
        if (Cartoon_Counter > Cartoon_List.Count - 1)
        {
            Cartoon_Counter = 0;
        }

        Cartoon_List[Cartoon_Counter].SetActive(true);
        Cartoon_Counter++;
        Text_Cartoon_Counter.text = Cartoon_Counter.ToString();

        Text_Cartoon_Counter.gameObject.transform.DOKill();
        Text_Cartoon_Counter.gameObject.transform.DOScale(1.4f, 0.1f).SetEase(Ease.Linear).OnComplete(() => {
            Text_Cartoon_Counter.gameObject.transform.DOScale(1f, 0.1f);

        });
    }

    /// <summary>
    /// Deactivates the category buttons, BtnNext and the title, so no further decorating is
    /// possible in this scene.
    /// </summary>
    public void BtnNext_Click()
    {
        SoundManager.instance.Play_BtnClick();
        btn_Candle.SetActive(false);
        btn_Cartoon.SetActive(false);
        btn_Floral.SetActive(false);
        BtnNext.SetActive(false);
        img_text.gameObject.SetActive(false);
        SoundManager.instance.Play_StarParticle();
        // EatNow pops in after 0.3 s. Only when that finishes are the hand enabled, a looping
        // 2-degree rock started and the Home and Replay buttons slid in.
        EatNow.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay(0.3f).OnComplete(() => {
            hand.SetActive(true);
            EatNow.transform.DOLocalRotate(new Vector3(0, 0, 2), 0.4f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            ShowAllButtons();
        });
    }

    public void ShowAllButtons()
    {
        btn_Home.transform.DOLocalMoveX(371.9f, 0.5f);
        btn_Replay.transform.DOLocalMoveX(375, 0.5f);
    }

    /// <summary>
    /// Dispatches on the string each button passes. Every call first plays the click sound and
    /// requests an ad; an unmatched string does nothing more.
    /// </summary>
    public void Btn_Click(string btn)
    {
        SoundManager.instance.Play_BtnClick();
        BricksAdMob.instance.ShowUnityAd();
        // Replay returns to cake selection, where the static selectedCake keeps its value until a
        // new cake is clicked.
        if (btn == "btnReplay")
        {
            SceneManager.LoadScene("SelectionScene");
        }
        else if (btn == "btnMoreGame")
        {

            Application.OpenURL("https://play.google.com/store/apps/developer?id=PrireVia");
        }
        else if (btn == "btnRateus")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.prirevia.hungry.kids.recipes.kids.cooking.cake.maker");
        }
        else if (btn == "btnHome")
        {
            SceneManager.LoadScene("Main_Menue");
        }
    }

}
