/*
 * Runs a drag-and-pour step: after the bowl slides in, the player drags it onto one of three cake
 * shapes, which activates the pour particles and scales that shape's cake, then slides the next
 * shape into place. Update reads the first touch each frame, converts it to world space in the
 * shared position field and calls Touch_Began, Touch_Moved or Touch_Ended. Those handlers share
 * selectedItem, the object being dragged, and gate every interaction on DefaultInfo.IsTouchAble
 * flags. The chain runs Shape_3, then Shape_2, then Shape_1, each enabling the next when its
 * tweens end; finishing Shape_1 reveals BtnNext, whose handler loads the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class Scene5 : MonoBehaviour
{

    bool isTouchBegan = false;

    /// <summary>
    /// World-space point of the latest touch, written by Update before each handler runs; Moved
    /// frames store it raised by 0.6 units.
    /// </summary>
    private Vector2 position;

    public GameObject Hand;

    public GameObject Bowl, Shape_1, Shape_2, Shape_3;

    /// <summary>
    /// Replaced in Start by the particle object of the selected cake; the pour sequences toggle
    /// whichever object it holds at that moment.
    /// </summary>
    public GameObject MilkParticle;

    /// <summary>
    /// Object being dragged, or null; only the bowl is ever assigned, and it is cleared as soon as
    /// a drop starts or the touch ends.
    /// </summary>
    GameObject selectedItem;

    public GameObject BtnNext;

    /// <summary>
    /// Stays false until the bowl's entry tween finishes, so touches during the intro are ignored.
    /// </summary>
    bool isGameStarted;


    //cake sprites
    public Sprite
        Cake1Sprite_1,
        Cake1Sprite_2,
        Cake1Sprite_3,
        Cake2Sprite_1,
        Cake2Sprite_2,
        Cake2Sprite_3,
        Cake3Sprite_1,
        Cake3Sprite_2,
        Cake3Sprite_3,

        //bowl sprites
        Cake1_BowlSprite,
        Cake2_BowlSprite,
        Cake3_BowlSprite;

    public GameObject
        Cake1_Particle,
        Cake2_Particle,
        Cake3_Particle;

    void Start()
    {
        Camera.main.aspect = 1.5f;

        BricksAdMob.instance.BannerAdPosition = BricksAdMob.BannerAdPos.TopLeft;
        BricksAdMob.instance.showBannerAd();

        // SelectionScene.selectedCake picks one of three sprite sets for each shape's child named
        // Cake and the bowl's child ChocolateInBowl; any other value leaves the scene's own
        // sprites and MilkParticle in place.
        if (SelectionScene.selectedCake == 1)
        {
            Shape_1.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1Sprite_1;
            Shape_2.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1Sprite_2;
            Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1Sprite_3;
            Bowl.transform.Find("ChocolateInBowl").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1_BowlSprite;
            MilkParticle = Cake1_Particle;

        }
        else if (SelectionScene.selectedCake == 2)
        {
            Shape_1.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2Sprite_1;
            Shape_2.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2Sprite_2;
            Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2Sprite_3;
            Bowl.transform.Find("ChocolateInBowl").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2_BowlSprite;
            MilkParticle = Cake2_Particle;

        }
        else if (SelectionScene.selectedCake == 3)
        {
            Shape_1.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3Sprite_1;
            Shape_2.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3Sprite_2;
            Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3Sprite_3;
            Bowl.transform.Find("ChocolateInBowl").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3_BowlSprite;
            MilkParticle = Cake3_Particle;
        }


        // Looping yoyo pulse: the hand swings between its scale and 1.1 every 0.2 s, endlessly,
        // until a DOKill stops it.
        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

        // The pulse starts here, so it is already running whenever BtnNext becomes visible.
        BtnNext.transform.DOScale(0.9f, 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

        // The bowl slides in over 2 s; only on completion is input enabled and its final local
        // position and sorting layer recorded in DefaultInfo, which the later return tweens use as
        // its home.
        Bowl.transform.DOLocalMove(new Vector3(-1.11f, -0.36f, 0), 2f).OnComplete(() =>
        {

            isGameStarted = true;
            Hand.SetActive(true);
            Bowl.GetComponent<DefaultInfo>().IsTouchAble = true;
            Bowl.GetComponent<DefaultInfo>().DefaultPos = Bowl.transform.localPosition;
            Bowl.GetComponent<DefaultInfo>().DefaultLayer = Bowl.GetComponent<SpriteRenderer>().sortingLayerName;
        });
    }

    /// <summary>
    /// Starts a drag only if the touch lands inside the bowl's sprite bounds while the bowl is
    /// touchable; the bowl snaps under the touch and the hand hint jumps once to a fixed point.
    /// </summary>
    public void Touch_Began()
    {
        if (isGameStarted)
        {
            //if bowl was selected
            if (Bowl.GetComponent<SpriteRenderer>().bounds.Contains(position) && Bowl.GetComponent<DefaultInfo>().IsTouchAble)
            {
                selectedItem = Bowl;
                selectedItem.transform.position = position;
                Hand.transform.DOLocalJump(new Vector3(2.05f, -1.11f, 0), 0.7f, 1, 1f);
            }
        }
    }

    /// <summary>
    /// Drags the selected object and tests the shapes in the order Shape_3, Shape_2, Shape_1; a
    /// shape accepts the drop only while its IsTouchAble is true, so those flags decide the fill
    /// order.
    /// </summary>
    public void Touch_Moved()
    {
        //if the item is selected
        if (selectedItem != null)
        {
            //move that item
            selectedItem.transform.position = position;

            //check if that item is on the shape
            if (Shape_3.GetComponent<BoxCollider2D>().bounds.Contains(selectedItem.transform.position) && Shape_3.GetComponent<DefaultInfo>().IsTouchAble)
            {
                Hand.SetActive(false);
                Shape_3.GetComponent<DefaultInfo>().IsTouchAble = false;

                //separate that reference
                GameObject movedObj = selectedItem;

                // Clearing selectedItem before the tweens start means later Moved frames skip all
                // checks and Touch_Ended will not send the bowl home mid-pour.
                selectedItem = null;

                // Locks the bowl until the sequence ends so a new touch cannot grab it while it is
                // tweening.
                movedObj.GetComponent<DefaultInfo>().IsTouchAble = false;

                //move that item to the target positin on screen
                movedObj.transform.DOLocalMove(new Vector3(3.38f, 0.44f, 0), 0.5f).OnComplete(() =>
                {
                    movedObj.transform.DOLocalRotate(new Vector3(0, 0, 46.109f), 0.5f).OnComplete(() =>
                    {
                        MilkParticle.SetActive(true);
                        SoundManager.instance.Play_MilkPoring();

                        // Timing from the drop: 0.5 s move plus 0.5 s tilt, then a 0.6 s delay
                        // plus the 2 s cake scale, so the particles run about 2.6 s and the pour
                        // ends 3.6 s after the drop.
                        Shape_3.transform.Find("Cake").gameObject.transform.DOScale(1, 2f).SetDelay(0.6f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            MilkParticle.SetActive(false);

                            SoundManager.instance.Play_StarParticle();

                            movedObj.transform.DOLocalRotate(new Vector3(0, 0, 0f), 0.2f).OnComplete(() =>
                            {
                                // DOKill removes both the looping pulse and any jump left from
                                // Touch_Began; without it the new scale loop would run alongside
                                // the old one.
                                Hand.transform.DOKill();

                                Hand.SetActive(true);
                                Hand.transform.localScale = new Vector3(1, 1, 1);
                                Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                                Hand.transform.localPosition = new Vector3(-1.11f, 0.98f, 0);

                                Shape_3.transform.DOLocalMove(new Vector3(-3.17f, -2.15f, 0), 1f).SetEase(Ease.Linear);
                                // Returns the bowl to the home position recorded at the end of
                                // Start.
                                movedObj.transform.DOLocalMove(movedObj.GetComponent<DefaultInfo>().DefaultPos, 0.5f).SetEase(Ease.Linear);

                                // Both flags flip only once Shape_2 has arrived, 1 s after the
                                // bowl starts back, so the next drop cannot begin on a moving
                                // target.
                                Shape_2.transform.DOLocalMove(new Vector3(2.07f, -1.92f, 0), 1f).OnComplete(() =>
                                {
                                    Shape_2.GetComponent<DefaultInfo>().IsTouchAble = true;
                                    movedObj.GetComponent<DefaultInfo>().IsTouchAble = true;
                                });
                            });
                        });
                    });
                });
            }
            else if (Shape_2.GetComponent<BoxCollider2D>().bounds.Contains(selectedItem.transform.position) && Shape_2.GetComponent<DefaultInfo>().IsTouchAble)
            {
                // Same sequence as the Shape_3 branch, but it fills Shape_2, moves it aside and
                // brings Shape_1 in as the next target.
                Hand.SetActive(false);
                Shape_2.GetComponent<DefaultInfo>().IsTouchAble = false;

                //separate that reference
                GameObject movedObj = selectedItem;

                selectedItem = null;

                movedObj.GetComponent<DefaultInfo>().IsTouchAble = false;

                //move that item to the target positin on screen
                movedObj.transform.DOLocalMove(new Vector3(3.38f, 0.44f, 0), 0.5f).OnComplete(() =>
                {
                    movedObj.transform.DOLocalRotate(new Vector3(0, 0, 46.109f), 0.5f).OnComplete(() =>
                    {
                        MilkParticle.SetActive(true);
                        SoundManager.instance.Play_MilkPoring();

                        Shape_2.transform.Find("Cake").gameObject.transform.DOScale(1, 2f).SetDelay(0.6f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            MilkParticle.SetActive(false);

                            SoundManager.instance.Play_StarParticle();

                            movedObj.transform.DOLocalRotate(new Vector3(0, 0, 0f), 0.2f).OnComplete(() =>
                            {
                                Hand.transform.DOKill();

                                Hand.SetActive(true);
                                Hand.transform.localScale = new Vector3(1, 1, 1);
                                Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                                Hand.transform.localPosition = new Vector3(-1.11f, 0.98f, 0);

                                Shape_2.transform.DOLocalMove(new Vector3(-0.85f, -2.34f, 0), 1f).SetEase(Ease.Linear);
                                movedObj.transform.DOLocalMove(movedObj.GetComponent<DefaultInfo>().DefaultPos, 0.5f).SetEase(Ease.Linear);

                                Shape_1.transform.DOLocalMove(new Vector3(2.05f, -1.92f, 0), 1f).OnComplete(() =>
                                {
                                    Shape_1.GetComponent<DefaultInfo>().IsTouchAble = true;
                                    movedObj.GetComponent<DefaultInfo>().IsTouchAble = true;
                                });

                            });
                        });
                    });
                });
            }
            else if (Shape_1.GetComponent<BoxCollider2D>().bounds.Contains(selectedItem.transform.position) && Shape_1.GetComponent<DefaultInfo>().IsTouchAble)
            {
                // Last shape: same pour, but the hand hint is not restored and the bowl is never
                // made touchable again; BtnNext appears once Shape_1 has moved aside.
                Hand.SetActive(false);
                Shape_1.GetComponent<DefaultInfo>().IsTouchAble = false;

                //separate that reference
                GameObject movedObj = selectedItem;

                selectedItem = null;

                movedObj.GetComponent<DefaultInfo>().IsTouchAble = false;

                //move that item to the target positin on screen
                movedObj.transform.DOLocalMove(new Vector3(3.38f, 0.44f, 0), 0.5f).OnComplete(() =>
                {
                    movedObj.transform.DOLocalRotate(new Vector3(0, 0, 46.109f), 0.5f).OnComplete(() =>
                    {
                        MilkParticle.SetActive(true);
                        SoundManager.instance.Play_MilkPoring();

                        Shape_1.transform.Find("Cake").gameObject.transform.DOScale(1, 2f).SetDelay(0.6f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            MilkParticle.SetActive(false);

                            SoundManager.instance.Play_StarParticle();

                            movedObj.transform.DOLocalRotate(new Vector3(0, 0, 0f), 0.2f).OnComplete(() =>
                            {
                                movedObj.transform.DOLocalMove(movedObj.GetComponent<DefaultInfo>().DefaultPos, 0.5f).SetEase(Ease.Linear);


                                Shape_1.transform.DOLocalMove(new Vector3(1.19f, -2.43f, 0), 0.3f).SetEase(Ease.Linear).OnComplete(() =>
                                {
                                    BtnNext.SetActive(true);
                                });

                            });
                        });
                    });
                });
            }
        }
    }

    /// <summary>
    /// Sends a still-held bowl back home over 0.4 s; it stays untouchable until it arrives, then
    /// regains its recorded sorting layer and the hand hint restarts at its fixed spot.
    /// </summary>
    public void Touch_Ended()
    {
        //if the item is selected and touch ended while the item is not on the target position
        if (selectedItem != null)
        {
            //separate that reference
            GameObject movedObj = selectedItem;

            //now move that item to the default position
            movedObj.GetComponent<DefaultInfo>().IsTouchAble = false;
            movedObj.transform.DOLocalMove(movedObj.GetComponent<DefaultInfo>().DefaultPos, 0.4f).SetEase(Ease.Linear).OnComplete(() =>
            {
                movedObj.GetComponent<DefaultInfo>().IsTouchAble = true;
                movedObj.GetComponent<SpriteRenderer>().sortingLayerName = movedObj.GetComponent<DefaultInfo>().DefaultLayer;

                Hand.transform.DOKill();

                Hand.SetActive(true);
                Hand.transform.localScale = new Vector3(1, 1, 1);
                Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                Hand.transform.localPosition = new Vector3(-1.11f, 0.98f, 0);
            });

            // Cleared at once so later Moved frames do nothing; the bowl cannot be grabbed again
            // until it is back, as IsTouchAble stays false while it returns.
            selectedItem = null;
        }
    }

    /// <summary>
    /// Only the first touch is read; each phase overwrites position from screen coordinates before
    /// calling its handler, so the handlers never read touch input themselves.
    /// </summary>
    void Update()
    {
        if (Input.touchCount == 0)
            return;

        //get current position
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Began();
        }

        //get moving position
        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            // Example: a finger at world (1.0, -2.0) places the bowl at (1.0, -1.4), keeping it
            // above the fingertip; Began and Ended use the raw point.
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));

            //bring top
            position = new Vector2(position.x, position.y + 0.6f);
            Touch_Moved();
        }

        //get ending position
        if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Ended();
        }
    }

    /// <summary>
    /// Plays the click sound, asks the ad singleton to show a full ad, then loads Scene6 by name,
    /// which must be in the build's scene list for the load to succeed.
    /// </summary>
    public void BtnNext_Click()
    {
        SoundManager.instance.Play_BtnClick();
        BricksAdMob.instance.ShowUnityAd();
        SceneManager.LoadScene("Scene6");
    }
}
