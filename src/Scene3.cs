/*
 * Runs a drag-and-drop scene in which four items must be poured into a bowl in a fixed order:
 * Floor, Sugar, BakingPowder, then Milk. Update reads the first touch and converts it to a world
 * point stored in position. It then calls Touch_Began, Touch_Moved or Touch_Ended, which all share
 * that point and the selectedItem field. Each item's DefaultInfo IsTouchAble flag gates dragging:
 * Start unlocks Floor, and the end of each pour's DOTween callback chain unlocks the next item.
 * Releasing outside the bowl tweens the item back to the position and sorting layer recorded in
 * Start, and Milk's finished pour shows BtnNext, which loads Scene4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class Scene3 : MonoBehaviour
{
    private bool isTouchBegan = false;
    /// <summary>
    /// World-space touch point written by Update just before each handler runs. As a Vector2 it
    /// drops the z from ScreenToWorldPoint, so assigning it to a transform puts the item at z = 0.
    /// </summary>
    private Vector2 position;

    /// <summary>
    /// Pulsing hint pointer; it is hidden while an item pours and then moved to the next item to
    /// drag.
    /// </summary>
    public GameObject Hand;
    /// <summary>
    /// Draggable items; every handler reads their DefaultInfo and SpriteRenderer components, so
    /// each must have both.
    /// </summary>
    public GameObject Floor;
    public GameObject Sugar;
    public GameObject BakingPowder;
    public GameObject Milk;


    /// <summary>
    /// Their six-second scale tweens act as the pour timers whose completion ends each pour.
    /// </summary>
    public GameObject Floor_Sprite;
    public GameObject Sugar_Sprite;
    public GameObject BakingPowder_Sprite;
    public GameObject Milk_Sprite;



    /// <summary>
    /// Active only between the tilt finishing and the pour timer completing.
    /// </summary>
    public GameObject Floor_Particle;
    public GameObject Sugar_Particle;
    public GameObject BakingPowder_Particle;
    public GameObject Milk_Particle;

    /// <summary>
    /// Only its BoxCollider2D bounds is used, as the drop target tested against the dragged item's
    /// position.
    /// </summary>
    public GameObject Bowl;

    /// <summary>
    /// Item currently following the finger, or null. It is cleared as soon as a pour starts, so the
    /// release that follows does not send the item back.
    /// </summary>
    private GameObject selectedItem;

    public GameObject BtnNext;
    string selectionTurn;
    // Start is called before the first frame update
    void Start()
    {
        // Forces a 3:2 width-to-height aspect on the main camera whatever the screen shape.
        Camera.main.aspect = (float)1.5;
        BricksAdMob.instance.BannerAdPosition = BricksAdMob.BannerAdPos.TopLeft;
        BricksAdMob.instance.showBannerAd();

        // Endless yoyo pulse up to 1.1 scale every 0.2 seconds; the handlers kill and restart it
        // whenever the hand is shown again.
        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

        BtnNext.transform.DOScale(0.9f, 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

        // Only Floor is unlocked here; the others are unlocked one by one as each preceding pour
        // completes.
        Floor.GetComponent<DefaultInfo>().IsTouchAble = true;

        // Touch_Ended tweens an item back to these saved positions and restores these saved layers
        // after a release outside the bowl.
        Floor.GetComponent<DefaultInfo>().DefaultPos = Floor.transform.position;
        Sugar.GetComponent<DefaultInfo>().DefaultPos = Sugar.transform.position;
        BakingPowder.GetComponent<DefaultInfo>().DefaultPos = BakingPowder.transform.position;
        Milk.GetComponent<DefaultInfo>().DefaultPos = Milk.transform.position;



        Floor.GetComponent<DefaultInfo>().DefaultLayer = Floor.GetComponent<SpriteRenderer>().sortingLayerName;
        Sugar.GetComponent<DefaultInfo>().DefaultLayer = Sugar.GetComponent<SpriteRenderer>().sortingLayerName;
        BakingPowder.GetComponent<DefaultInfo>().DefaultLayer = BakingPowder.GetComponent<SpriteRenderer>().sortingLayerName;
        Milk.GetComponent<DefaultInfo>().DefaultLayer = Milk.GetComponent<SpriteRenderer>().sortingLayerName;
    }

    /// <summary>
    /// Picks up the item under the finger. The else-if chain tests only the first item, in Floor,
    /// Sugar, BakingPowder, Milk order, whose IsTouchAble is true. Once Floor is locked after its
    /// pour, Sugar becomes the item tested, and so on. A touch outside that item's sprite bounds
    /// leaves selectedItem null.
    /// </summary>
    public void Touch_Began()
    {
        
        if(Floor.GetComponent<DefaultInfo>().IsTouchAble)
        {
            if (Floor.GetComponent<SpriteRenderer>().bounds.Contains(position))
            {
                // The hand makes one hop, with jump power 0.7 over one second, to a fixed local
                // point as a drag hint.
                Hand.transform.DOLocalJump(new Vector3(.14f, .38f, 0f), 0.7f, 1, 1f);
                selectedItem = Floor;
                // The "Draging" sorting layer draws the item over the scene while it is held;
                // Touch_Ended puts back the saved layer.
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                selectedItem.transform.position = position;
            }
        }
        else if(Sugar.GetComponent<DefaultInfo>().IsTouchAble)
        {
            if (Sugar.GetComponent<SpriteRenderer>().bounds.Contains(position))
            {
                Hand.transform.DOLocalJump(new Vector3(.14f, .38f, 0f), 0.7f, 1, 1f);
                selectedItem = Sugar;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                selectedItem.transform.position = position;
            }
        }
        else if (BakingPowder.GetComponent<DefaultInfo>().IsTouchAble)
        {
            if (BakingPowder.GetComponent<SpriteRenderer>().bounds.Contains(position))
            {
                Hand.transform.DOLocalJump(new Vector3(.14f, .38f, 0f), 0.7f, 1, 1f);
                selectedItem = BakingPowder;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                selectedItem.transform.position = position;
            }
        }
        else if (Milk.GetComponent<DefaultInfo>().IsTouchAble)
        {
            if (Milk.GetComponent<SpriteRenderer>().bounds.Contains(position))
            {
                Hand.transform.DOLocalJump(new Vector3(.14f, .38f, 0f), 0.7f, 1, 1f);
                selectedItem = Milk;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                selectedItem.transform.position = position;
            }
        }
    }

    
    /// <summary>
    /// Drags the selected item. Once its position falls inside the bowl collider's bounds, the item
    /// is locked and its pour sequence starts at once, without waiting for the release.
    /// </summary>
    public void Touch_Moved()
    {
        if (selectedItem != null)
        {
            // In the Moved phase, position already includes the 0.6 upward offset added in Update,
            // so the item sits above the finger.
            selectedItem.transform.position = position;

            if (Bowl.GetComponent<BoxCollider2D>().bounds.Contains(selectedItem.transform.position))
            {
                Hand.SetActive(false);
                // Pour chain: slide to a pour spot in 0.5 s, then tilt to 58.24 degrees in 0.5 s.
                // After that, particles show and the item rocks between 58.24 and 63.8 degrees
                // every 0.2 s until the sprite's 6 s scale tween completes.
                if(selectedItem == Floor)
                {
                    // The local copy keeps the lambdas bound to this item after selectedItem is
                    // cleared below.
                    GameObject obj = selectedItem;
                    obj.GetComponent<DefaultInfo>().IsTouchAble = false;
                    obj.transform.DOLocalMove(new Vector3(.97f, .33f, 0), .5f).OnComplete(() =>
                    {
                        obj.transform.DOLocalRotate(new Vector3(0, 0, 58.24f), .5f).OnComplete(() =>
                        {
                            Floor_Particle.SetActive(true);
                            SoundManager.instance.Play_SaltDroping();
                            obj.transform.DOLocalRotate(new Vector3(0, 0, 63.8f), .2f).SetLoops(-1, LoopType.Yoyo);
                            
                            Floor_Sprite.transform.DOScale(.99f, 6f).SetEase(Ease.Linear).OnComplete(() =>
                            {

                                // Kills every tween on the item, including the endless rocking
                                // loop; without this, the rotation back to 0 would fight the loop.
                                obj.transform.DOKill();
                                Floor_Particle.SetActive(false);
                                SoundManager.instance.Play_StarParticle();
                                obj.transform.DOLocalRotate(new Vector3(0, 0, 0), .2f).OnComplete(() =>
                                {
                                    // Killing the old pulse and resetting the scale to 1 before
                                    // restarting keeps loops from stacking and keeps a killed
                                    // pulse from leaving the hand at an in-between size.
                                    Hand.transform.DOKill();
                                        Hand.SetActive(true);
                                        Hand.transform.localScale = new Vector3(1f, 1f, 1f);
                                        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                                    // Points the hint at Sugar's spot, the same spot Touch_Ended
                                    // uses when Sugar is released outside the bowl.
                                    Hand.transform.localPosition = new Vector3(-2.68f, -0.72f, 0f);
                                        // Sugar is unlocked only after Floor's pour and tilt-back
                                        // end. Floor stays locked, so Touch_Began's chain now
                                        // reaches Sugar.
                                        Sugar.GetComponent<DefaultInfo>().IsTouchAble = true;
                                        // Slides the used item away toward local x 5.98; the back
                                        // ease first pulls it slightly the other way.
                                        obj.transform.DOLocalMoveX(5.98f, 1f).SetEase(Ease.InBack);
                                });

                            });

                        });
                    });
                    // Cleared at once so later moves and the release ignore the item while its
                    // tween chain runs.
                    selectedItem = null;
                    
                }
                else if (selectedItem == Sugar)
                {
                    GameObject obj = selectedItem;
                    obj.GetComponent<DefaultInfo>().IsTouchAble = false;
                    obj.transform.DOLocalMove(new Vector3(.95f, .37f, 0), .5f).OnComplete(() =>
                    {
                        obj.transform.DOLocalRotate(new Vector3(0, 0, 58.24f), .5f).OnComplete(() =>
                        {
                            Sugar_Particle.SetActive(true);
                            SoundManager.instance.Play_SaltDroping();
                            obj.transform.DOLocalRotate(new Vector3(0, 0, 63.8f), .2f).SetLoops(-1, LoopType.Yoyo);

                            Sugar_Sprite.transform.DOScale(.99f, 6f).SetEase(Ease.Linear).OnComplete(() =>
                            {

                                obj.transform.DOKill();
                                Sugar_Particle.SetActive(false);
                                SoundManager.instance.Play_StarParticle();
                                obj.transform.DOLocalRotate(new Vector3(0, 0, 0), .2f).OnComplete(() =>
                                {
                                    Hand.transform.DOKill();
                                    Hand.SetActive(true);
                                    Hand.transform.localScale = new Vector3(1f, 1f, 1f);
                                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

                                    Hand.transform.localPosition = new Vector3(3.32f, -0.43f, 0f);

                                        BakingPowder.GetComponent<DefaultInfo>().IsTouchAble = true;
                                        obj.transform.DOLocalMoveX(5.98f, 1f).SetEase(Ease.InBack);
                                    
                                    
                                });

                            });

                        });
                    });
                    selectedItem = null;
                    
                }
                else if (selectedItem == BakingPowder)
                {
                    GameObject obj = selectedItem;
                    obj.GetComponent<DefaultInfo>().IsTouchAble = false;
                    obj.transform.DOLocalMove(new Vector3(.85f, .25f, 0), .5f).OnComplete(() =>
                    {
                        obj.transform.DOLocalRotate(new Vector3(0, 0, 58.24f), .5f).OnComplete(() =>
                        {
                            BakingPowder_Particle.SetActive(true);
                            SoundManager.instance.Play_SaltDroping();
                            obj.transform.DOLocalRotate(new Vector3(0, 0, 63.8f), .2f).SetLoops(-1, LoopType.Yoyo);

                            BakingPowder_Sprite.transform.DOScale(.99f, 6f).SetEase(Ease.Linear).OnComplete(() =>
                            {

                                obj.transform.DOKill();
                                BakingPowder_Particle.SetActive(false);
                                SoundManager.instance.Play_StarParticle();
                                obj.transform.DOLocalRotate(new Vector3(0, 0, 0), .2f).OnComplete(() =>
                                {
                                    Hand.transform.DOKill();
                                    Hand.SetActive(true);
                                    Hand.transform.localScale = new Vector3(1f, 1f, 1f);
                                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

                                    Hand.transform.localPosition = new Vector3(-3.15f, 1.14f, 0f);
                                        Milk.GetComponent<DefaultInfo>().IsTouchAble = true;
                                        obj.transform.DOLocalMoveX(5.98f, 1f).SetEase(Ease.InBack);
                                });

                            });
                        });
                    });
                    selectedItem = null;
                    
                }
                else if (selectedItem == Milk)
                {
                    GameObject obj = selectedItem;
                    obj.GetComponent<DefaultInfo>().IsTouchAble = false;
                    obj.transform.DOLocalMove(new Vector3(1.034f, .866f, 0), .5f).OnComplete(() =>
                    {
                        obj.transform.DOLocalRotate(new Vector3(0, 0, 78.9f), .5f).OnComplete(() =>
                        {
                            // Once tilted, Milk moves from the "Draging" layer to "TableItems" at
                            // order 4 for the rest of its pour.
                            obj.GetComponent<SpriteRenderer>().sortingLayerName = "TableItems";
                            obj.GetComponent<SpriteRenderer>().sortingOrder = 4;
                            Milk_Particle.SetActive(true);
                            SoundManager.instance.Play_MilkPoring();
                            obj.transform.DOLocalRotate(new Vector3(0, 0, 84.21f), .2f).SetLoops(-1, LoopType.Yoyo);

                            Milk_Sprite.transform.DOScale(.99f, 6f).SetEase(Ease.Linear).OnComplete(() =>
                            {

                                obj.transform.DOKill();
                                Milk_Particle.SetActive(false);
                                SoundManager.instance.Play_StarParticle();
                                obj.transform.DOLocalRotate(new Vector3(0, 0, 0), .2f).OnComplete(() =>
                                {
                                    // Milk was locked when its pour began; this keeps it locked
                                    // after the chain ends.
                                    Milk.GetComponent<DefaultInfo>().IsTouchAble = false;
                                        obj.transform.DOLocalMoveX(5.98f, 1f).SetEase(Ease.InBack);
                                    BtnNext.SetActive(true);
                                });

                            });
                        });
                    });
                    selectedItem = null;
                    
                }
            }

            
        }
    }

    /// <summary>
    /// Handles a release or cancel while an item is still held and not yet pouring. It locks the
    /// item and tweens it back over 0.5 s to the position saved in Start. It then unlocks the item,
    /// restores its layer and points the hand back at that same item.
    /// </summary>
    public void Touch_Ended()
    {
        if (selectedItem != null)
        {
            GameObject obj = selectedItem;
            // Locking during the return keeps Touch_Began from grabbing the item while it is still
            // moving back.
            obj.GetComponent<DefaultInfo>().IsTouchAble = false;
            obj.transform.DOLocalMove(obj.GetComponent<DefaultInfo>().DefaultPos, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                obj.GetComponent<DefaultInfo>().IsTouchAble = true;
                obj.GetComponent<SpriteRenderer>().sortingLayerName = obj.GetComponent<DefaultInfo>().DefaultLayer;
                if (obj == Floor)
                {
                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1f, 1f, 1f);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(2.85f, 1.06f, 0f);
                }
                else if (obj == Sugar)
                {
                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1f, 1f, 1f);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(-2.68f, -0.72f, 0f);
                }
                else if (obj == BakingPowder)
                {
                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1f, 1f, 1f);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(3.32f, -0.43f, 0f);
                }
                else if (obj == Milk)
                {
                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1f, 1f, 1f);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(-3.15f, 1.14f, 0f);
                   
                }
            });
            selectedItem = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first touch drives the scene; other fingers are ignored.
        if (Input.touchCount == 0)
        {
            return;
        }

        // The phase checks are exclusive, so at most one handler runs per frame; Stationary frames
        // call none.
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Began();
        }

        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {

            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            // Raises the drag point 0.6 world units. The Began point has no offset, so the item
            // jumps up on the first move.
            position = new Vector2(position.x, position.y + .6f);
            Touch_Moved();
        }

        if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
        {

            // Ended and Canceled both send an item that has not started pouring back to its start.
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Ended();
        }
    }

    /// <summary>
    /// Handles BtnNext, which appears only after Milk's pour: it plays the click sound, requests an
    /// interstitial ad and loads Scene4.
    /// </summary>
    public void BtnNext_Click()
    {
        SoundManager.instance.Play_BtnClick();
        BricksAdMob.instance.showInterstitialAd();
        SceneManager.LoadScene("Scene4");
    }
}
