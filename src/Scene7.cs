/*
 * Runs one cake-baking step driven by a single touch. Update turns the first touch into a world
 * point in the shared position field and calls Touch_Began, Touch_Moved or Touch_Ended. Those
 * methods share selectedItem, the object being dragged. The player opens the oven door, drags
 * Shape_3 into the oven, closes the door to bake, opens it again, drags the shape onto DummyShape,
 * and closes the door to load Scene8. Each step is gated by flags on DefaultInfo components
 * (IsTouchAble, IsDoorOpen, IsDone, IsPlaceOnDummy), and the pulsing Hand is moved to show the
 * next target.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene7 : MonoBehaviour {
    bool isTouchBegan;
    /// <summary>
    /// World-space point of the current touch, written by Update just before each Touch_* call;
    /// during a move it is raised by 0.6 units.
    /// </summary>
    Vector2 position;
    public GameObject Hand, Shape_3, DummyShape, OvenDoor;
    public GameObject Oven;
    /// <summary>
    /// Non-null only from a Touch_Began that picks up Shape_3 until the shape is dropped on a
    /// target or released; Touch_Moved and Touch_Ended do nothing while it is null.
    /// </summary>
    GameObject selectedItem;
    public GameObject BtnNext;
    /// <summary>
    /// Set at the end of Start; Touch_Began ignores all taps until then.
    /// </summary>
    bool isGameStarted;
    /// <summary>
    /// Chosen by SelectionScene.selectedCake in Start: the _3 sprites go to DummyShape's Cake
    /// child, the _2 sprites to Shape_3's Cake child.
    /// </summary>
    public Sprite
        Cake1Sprite_3,
        Cake2Sprite_3,
        Cake3Sprite_3;
    public Sprite
        Cake1Sprite_2,
        Cake2Sprite_2,
        Cake3Sprite_2;


    private void Start()
    {
        // Forces a 3:2 view, so ScreenToWorldPoint maps touches onto the fixed world layout the
        // same way on every screen.
        Camera.main.aspect = 1.5f;
        BricksAdMob.instance.BannerAdPosition = BricksAdMob.BannerAdPos.TopLeft;
        BricksAdMob.instance.showBannerAd();
        // A selectedCake value other than 1, 2 or 3 leaves both Cake sprites as they are in the
        // scene.
        if (SelectionScene.selectedCake == 1)
        {
            DummyShape.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1Sprite_3;
            Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1Sprite_2;
        }
        else if (SelectionScene.selectedCake == 2)
        {
            DummyShape.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2Sprite_3;
            Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2Sprite_2;

        }
        else if (SelectionScene.selectedCake == 3)
        {
            DummyShape.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3Sprite_3;
            Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3Sprite_2;
        }


        SoundManager.instance.Play_StarParticle();
        // Scale goes 1 to 1.1 in 0.2 s and back, forever; every later Hand reset kills this tween,
        // sets scale 1 and restarts it so the pulse does not drift.
        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        BtnNext.transform.DOScale(0.9f, 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);


        // Stores the start position and layer so Touch_Ended has a place to return the shape to;
        // the children take the parent's sorting layer so the whole shape draws as one.
        Shape_3.GetComponent<DefaultInfo>().DefaultPos = Shape_3.transform.localPosition;
        Shape_3.GetComponent<DefaultInfo>().DefaultLayer = Shape_3.GetComponent<SpriteRenderer>().sortingLayerName;
        for (int i = 0; i < Shape_3.transform.childCount; i++)
        {
            GameObject child = Shape_3.transform.GetChild(i).gameObject;
            child.GetComponent<SpriteRenderer>().sortingLayerName = Shape_3.GetComponent<SpriteRenderer>().sortingLayerName;
        }
        isGameStarted = true;
    }


    /// <summary>
    /// The conditions are checked in order and only the first match runs, so a tap where the door
    /// and the shape overlap always goes to the door.
    /// </summary>
    public void Touch_Began()
    {
        if (isGameStarted)
        {
            if (OvenDoor.GetComponent<BoxCollider2D>().bounds.Contains(position) && OvenDoor.GetComponent<DefaultInfo>().IsTouchAble && !OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen)
            {
                SoundManager.instance.Play_OvenOpen();
                Hand.SetActive(false);
                // Both flags are set before the 2 s slide so further door taps are ignored; the
                // open callback does not re-enable the door, which stays locked until the shape is
                // dropped in the oven or onto DummyShape.
                OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen = true;
                OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = false;
                OvenDoor.transform.DOLocalMoveX(-3.87f, 2f).SetEase(Ease.Linear).OnComplete(() =>  //Oven open
                {
                    // On the first opening the shape slides out to (-2.71, -1.94) in 2 s, then
                    // becomes draggable and that spot becomes its return position. On the second
                    // opening (IsDone) the shape stays in the oven and the Hand points at it.
                    if (!Shape_3.GetComponent<DefaultInfo>().IsDone)
                    {
                        Shape_3.transform.DOLocalMove(new Vector3(-2.71f, -1.94f, 0f), 2f).OnComplete(() =>
                        {
                            Hand.transform.DOKill();
                            Hand.SetActive(true);
                            Hand.transform.localScale = new Vector3(1, 1, 1);
                            Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                            Hand.transform.localPosition = new Vector3(-2.68f, -0.76f, 0f);
                            Shape_3.GetComponent<DefaultInfo>().IsTouchAble = true;
                            Shape_3.GetComponent<DefaultInfo>().DefaultPos = Shape_3.transform.localPosition;
                            Shape_3.GetComponent<DefaultInfo>().DefaultLayer = Shape_3.GetComponent<SpriteRenderer>().sortingLayerName;
                        });
                    }
                    else if (Shape_3.GetComponent<DefaultInfo>().IsDone)
                    {
                        Hand.transform.DOKill();
                        Hand.SetActive(true);
                        Hand.transform.localScale = new Vector3(1, 1, 1);
                        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                        Hand.transform.localPosition = new Vector3(1.25f, 1.53f, 0f);
                        Shape_3.GetComponent<DefaultInfo>().IsTouchAble = true;
                    }
                });
            }     
            else if (OvenDoor.GetComponent<BoxCollider2D>().bounds.Contains(position) && OvenDoor.GetComponent<DefaultInfo>().IsTouchAble && OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen)
            {
                SoundManager.instance.Play_OvenClose();
                Hand.SetActive(false);
                OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = false;
                OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen = false;
                OvenDoor.transform.DOLocalMoveX(0.03f, 2f).SetEase(Ease.Linear).OnComplete(() =>     //Oven close
                {
                    if (!Shape_3.GetComponent<DefaultInfo>().IsPlaceOnDummy)
                        StartCoroutine(WaitingForBake(Shape_3));
                    else if (Shape_3.GetComponent<DefaultInfo>().IsPlaceOnDummy)
                        SceneManager.LoadScene("Scene8");
                });
            }
            else if (Shape_3.GetComponent<SpriteRenderer>().bounds.Contains(position) && Shape_3.GetComponent<DefaultInfo>().IsTouchAble && !Shape_3.GetComponent<DefaultInfo>().IsDone)
            {
                selectedItem = Shape_3;
                selectedItem.transform.position = position;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                for (int i = 0; i < selectedItem.transform.childCount; i++)
                {
                    GameObject child = (selectedItem.transform.GetChild(i)).gameObject;
                    child.GetComponent<SpriteRenderer>().sortingLayerName = selectedItem.GetComponent<SpriteRenderer>().sortingLayerName;
                }
                Hand.transform.DOLocalJump(new Vector3(1.47f, 1.88f, 0f), 0.7f, 1, 1f);
            }
            else if (Shape_3.GetComponent<SpriteRenderer>().bounds.Contains(position) && Shape_3.GetComponent<DefaultInfo>().IsTouchAble && Shape_3.GetComponent<DefaultInfo>().IsDone)
            {
                selectedItem = Shape_3;
                selectedItem.transform.position = position;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                for (int i = 0; i < selectedItem.transform.childCount; i++)
                {
                    GameObject child = (selectedItem.transform.GetChild(i)).gameObject;
                    child.GetComponent<SpriteRenderer>().sortingLayerName = selectedItem.GetComponent<SpriteRenderer>().sortingLayerName;
                }
                Hand.transform.DOLocalJump(new Vector3(3.27f, -1.18f, 0f), 0.7f, 1, 1f);           
            }
        }
    }
    /// <summary>
    /// Moves the held shape with the finger and checks the drop zones. The oven accepts it only
    /// while IsDone is false, and DummyShape only once it is true. A hit clears selectedItem at
    /// once, so the later Touch_Ended does not send the shape back.
    /// </summary>
    public void Touch_Moved()
    {
        if (selectedItem != null)
        {
            selectedItem.transform.position = position;
            if (selectedItem == Shape_3)
            {
                // The test uses the shape's position, which was just set to the raised touch
                // point, not the raw finger point.
                if (Oven.GetComponent<BoxCollider2D>().bounds.Contains(selectedItem.transform.position) && !selectedItem.GetComponent<DefaultInfo>().IsDone)
                {
                    Hand.SetActive(false);
                    selectedItem.GetComponent<DefaultInfo>().IsTouchAble = false;
                    GameObject item = selectedItem;
                    selectedItem = null;
                    item.GetComponent<DefaultInfo>().IsTouchAble = false;
                    // The shape slides to the fixed oven spot in 0.3 s and that spot becomes its
                    // DefaultPos. Setting IsDone here marks the shape as placed in the oven, and
                    // re-enabling the door lets the player close it.
                    item.transform.DOLocalMove(new Vector3(1.14f, 0.53f, 0f), 0.3f).OnComplete(() =>
                    {
                        item.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
                        for (int i = 0; i < item.transform.childCount; i++)
                        {
                            GameObject child = (item.transform.GetChild(i)).gameObject;
                            child.GetComponent<SpriteRenderer>().sortingLayerName = item.GetComponent<SpriteRenderer>().sortingLayerName;
                        }
                        item.GetComponent<DefaultInfo>().DefaultPos = new Vector3(1.14f, 0.53f, 0f);
                        Hand.transform.DOKill();
                        Hand.SetActive(true);
                        Hand.transform.localScale = new Vector3(1, 1, 1);
                        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                        Hand.transform.localPosition = new Vector3(-2.2f, 1.95f, 0f);
                        OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = true;
                        item.GetComponent<DefaultInfo>().IsDone = true;
                    });
                    selectedItem = null;
                }
                else if (DummyShape.GetComponent<BoxCollider2D>().bounds.Contains(selectedItem.transform.position) && selectedItem.GetComponent<DefaultInfo>().IsDone)
                {
                    Hand.SetActive(false);
                    selectedItem.GetComponent<DefaultInfo>().IsTouchAble = false;
                    GameObject item = selectedItem;
                    selectedItem = null;
                    item.GetComponent<DefaultInfo>().IsTouchAble = false;
                    // Here the shape slides under DummyShape in 0.5 s, and then only its Cake
                    // child leaves it.
                    item.transform.DOLocalMove(new Vector3(-0.25f, -1.85f, 0f), 0.5f).OnComplete(() =>
                    {
                        item.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
                        for (int i = 0; i < item.transform.childCount; i++)
                        {
                            GameObject child = (item.transform.GetChild(i)).gameObject;
                            child.GetComponent<SpriteRenderer>().sortingLayerName = item.GetComponent<SpriteRenderer>().sortingLayerName;
                        }
                        // Sorting order 4 draws the Cake above its siblings; it rises to local y
                        // 0.94 in 0.2 s, then jumps to local (4.89, 0.41) in one 1 s arc.
                        item.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sortingOrder = 4;
                        item.transform.Find("Cake").transform.DOLocalMoveY(0.94f, 0.2f).OnComplete(() =>
                        {
                            item.transform.Find("Cake").transform.DOLocalJump(new Vector3(4.89f, 0.41f, 0f), 0.7f, 1, 1f);
                        });
                        item.GetComponent<DefaultInfo>().DefaultPos = new Vector3(-0.25f, -1.85f, 0f);
                        // With this flag set, the next door close loads Scene8 instead of starting
                        // another bake.
                        item.GetComponent<DefaultInfo>().IsPlaceOnDummy = true;
                        Hand.transform.DOKill();
                        Hand.SetActive(true);
                        Hand.transform.localScale = new Vector3(1, 1, 1);
                        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                        Hand.transform.localPosition = new Vector3(-2.2f, 1.95f, 0f);
                        OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = true;
                    });
                }
            }
        }

    }
    /// <summary>
    /// On release away from a drop zone, the shape is locked and slides back to DefaultPos in 0.4
    /// s. It then becomes draggable again, drops to the "Default" layer with its children, and the
    /// Hand points at the right target for its IsDone state.
    /// </summary>
    public void Touch_Ended()
    {
        if (selectedItem != null)
        {
            // The tween callback uses this local copy because selectedItem is cleared before the
            // slide finishes.
            GameObject item = selectedItem;
            item.GetComponent<DefaultInfo>().IsTouchAble = false;
            item.transform.DOLocalMove(item.GetComponent<DefaultInfo>().DefaultPos, 0.4f).SetEase(Ease.Linear).OnComplete(() =>
            {
                item.GetComponent<DefaultInfo>().IsTouchAble = true;
                item.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
                for (int i = 0; i < item.transform.childCount; i++)
                {
                    GameObject child = (item.transform.GetChild(i)).gameObject;
                    child.GetComponent<SpriteRenderer>().sortingLayerName = item.GetComponent<SpriteRenderer>().sortingLayerName;
                }
                if (!item.GetComponent<DefaultInfo>().IsDone)
                {

                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1, 1, 1);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(-2.64f, -0.66f, 0f);
                }
                else if (item.GetComponent<DefaultInfo>().IsDone)
                {
                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1, 1, 1);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(1.25f, 1.53f, 0f);
                }



            });
            selectedItem = null;
        }
    }      
    /// <summary>
    /// Rotating 30 degrees every 0.3 s with incremental loops spins the knob at 100 degrees per
    /// second until DOKill stops it after 6 s. The door then becomes touchable and the Hand points
    /// at it, so the next door tap opens the oven with IsDone already true.
    /// </summary>
    IEnumerator WaitingForBake(GameObject shape)
    {
        SoundManager.instance.Play_OvenTimer();
        GameObject OvenButton = Oven.transform.Find("OvenButton").gameObject;
        OvenButton.transform.DOLocalRotate(new Vector3(0, 0, 30), 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
        yield return new WaitForSeconds(6f);
        SoundManager.instance.Play_Ready();

        OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = true;
        OvenButton.transform.DOKill();
        Hand.transform.DOKill();
        Hand.SetActive(true);
        Hand.transform.localScale = new Vector3(1, 1, 1);
        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        Hand.transform.localPosition = new Vector3(1.47f, 1.88f, 0f);
    }

   
    /// <summary>
    /// Only the first touch is read, and each phase is checked on its own; with no touches the
    /// frame does nothing.
    /// </summary>
    private void Update()
    {
        if (Input.touchCount == 0)
            return;
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Began();

        }
        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            // Raising the point by 0.6 keeps the dragged shape above the finger; Began and Ended
            // use the raw point, so a shape picked up at the finger jumps 0.6 up on the first
            // move.
            position = new Vector2(position.x, position.y + 0.6f);
            Touch_Moved();
        }
        // Canceled is treated like Ended, so an interrupted drag still sends the shape back.
        if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Ended();
        }
    }



    /// <summary>
    /// Goes on to Scene8, showing an interstitial ad first.
    /// </summary>
    public void BtnNext_Click()
    {
        // Nothing here checks the oven flags, so a click loads Scene8 from any step.
        SoundManager.instance.Play_BtnClick();
        BricksAdMob.instance.showInterstitialAd();
        SceneManager.LoadScene("Scene8");
    }
}
