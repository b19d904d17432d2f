/*
 * Runs a touch-driven oven step: the player opens the oven door, drags the cake shape into the
 * oven, closes the door to bake, reopens it, drags the shape onto the dummy shape and closes the
 * door again to load Scene7. Update reads the first touch, stores its world point in position and
 * calls Touch_Began, Touch_Moved or Touch_Ended, which share selectedItem and the DefaultInfo
 * flags on OvenDoor and Shape_3. Those flags set the order of play: IsTouchAble blocks an object
 * while its tween runs, IsDoorOpen picks open or close, IsDone marks the shape as put in the oven,
 * and IsPlaceOnDummy decides between baking and leaving. The Hand object is moved each time to
 * point at whatever the next step needs.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene6 : MonoBehaviour
{

    private bool isTouchBegan;
    /// <summary>
    /// World-space point of the current touch, written by Update just before each handler runs; the
    /// handlers read it instead of taking parameters. During a move it sits 0.6 units above the
    /// finger.
    /// </summary>
    Vector2 position;

    public GameObject Hand;

    public GameObject Shape_3;
    public GameObject DummyShape;
    public GameObject OvenDoor;
    public GameObject Oven;

    /// <summary>
    /// Shape being dragged, or null. Only Touch_Began sets it, and it is cleared as soon as the
    /// shape is dropped on a target or released, so later move and end events ignore the shape.
    /// </summary>
    GameObject selectedItem;
    public GameObject BtnNext;
    /// <summary>
    /// Touch_Began ignores every tap until Start has finished setting up sprites and defaults.
    /// </summary>
    bool isGameStarted;

    public Sprite Cake1Sprite_3;
    public Sprite Cake2Sprite_3;
    public Sprite Cake3Sprite_3;

    private void Start()
    {
        // Forces a width-to-height ratio of 1.5 on the main camera, whatever the screen's own
        // ratio.
        Camera.main.aspect = 1.5f;
        BricksAdMob.instance.BannerAdPosition = BricksAdMob.BannerAdPos.TopLeft;
        BricksAdMob.instance.showBannerAd();

        // Gives the dummy and the draggable shape the same cake sprite; a selectedCake outside 1
        // to 3 leaves both sprites as set in the scene.
        if (SelectionScene.selectedCake == 1)
        {
            DummyShape.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1Sprite_3;
            Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1Sprite_3;
        }
        else if (SelectionScene.selectedCake == 2)
        {
            DummyShape.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2Sprite_3;
            Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2Sprite_3;
        }
        else if (SelectionScene.selectedCake == 3)
        {
            DummyShape.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3Sprite_3;
            Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3Sprite_3;
        }

        // Both pulses loop forever as yoyos, e.g. the hand scales to 1.1 over 0.2 s and back
        // again.
        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        BtnNext.transform.DOScale(0.9f, 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        // Records where the shape returns when a drag is released; this is updated each time the
        // shape settles in a new place.
        Shape_3.GetComponent<DefaultInfo>().DefaultPos = Shape_3.transform.localPosition;
        Shape_3.GetComponent<DefaultInfo>().DefaultLayer = Shape_3.GetComponent<SpriteRenderer>().sortingLayerName;

        // Children copy the parent's sorting layer so the shape and its Cake child draw on the
        // same layer; the same loop follows every layer change below.
        for (int i = 0; i < Shape_3.transform.childCount; i++)
        {
            GameObject child = Shape_3.transform.GetChild(i).gameObject;
            child.GetComponent<SpriteRenderer>().sortingLayerName = Shape_3.GetComponent<SpriteRenderer>().sortingLayerName;
        } 
        isGameStarted = true;
    }

    /// <summary>
    /// Tests the tap in order: the oven door (open it when closed, close it when open), then the
    /// shape (pick up before or after the oven). Only the first matching branch runs, and each
    /// needs the object's IsTouchAble flag, so taps during a tween are ignored.
    /// </summary>
    public void Touch_Began()
    {

        if (isGameStarted)
        {
            if (OvenDoor.GetComponent<BoxCollider2D>().bounds.Contains(position) && OvenDoor.GetComponent<DefaultInfo>().IsTouchAble && OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen == false)
            {
                SoundManager.instance.Play_OvenOpen();
                Hand.SetActive(false);
                // The door stays untouchable once open; Touch_Moved re-enables it only after the
                // shape has been dropped into the oven or onto the dummy.
                OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen = true;
                OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = false;
                OvenDoor.transform.DOLocalMoveX(-3.87f, 2f).SetEase(Ease.Linear).OnComplete(() =>
               {
                   // Before the oven, the shape slides out to a spot the player can reach and that
                   // spot becomes its return point; afterwards it stays where it was dropped at
                   // (1.14, 0.53), so only the hand moves to point at it.
                   if (Shape_3.GetComponent<DefaultInfo>().IsDone == false)
                   {
                       Shape_3.transform.DOLocalMove(new Vector3(-2.71f, -1.94f, 0), 2).OnComplete(() =>
                       {
                           // The hand reset used throughout: DOKill stops the old pulse and any
                           // jump, scale goes back to 1 so the new yoyo runs 1 to 1.1 rather than
                           // from a mid-pulse size, then the hand is placed at the next target.
                           Hand.transform.DOKill();
                           Hand.SetActive(true);
                           Hand.transform.localScale = new Vector3(1, 1, 1);
                           Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                           Hand.transform.localPosition = new Vector3(-2.68f, -0.76f, 0);

                           Shape_3.GetComponent<DefaultInfo>().IsTouchAble = true;
                           Shape_3.GetComponent<DefaultInfo>().DefaultPos = Shape_3.transform.localPosition;
                           Shape_3.GetComponent<DefaultInfo>().DefaultLayer = Shape_3.GetComponent<SpriteRenderer>().sortingLayerName;
                       });
                   }
                   else if (Shape_3.GetComponent<DefaultInfo>().IsDone == true)
                   {
                       Hand.transform.DOKill();
                       Hand.SetActive(true);
                       Hand.transform.localScale = new Vector3(1, 1, 1);
                       Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                       Hand.transform.localPosition = new Vector3(1.25f, 1.53f, 0);

                       Shape_3.GetComponent<DefaultInfo>().IsTouchAble = true;
                   }



               });

            }
            else if (OvenDoor.GetComponent<BoxCollider2D>().bounds.Contains(position) && OvenDoor.GetComponent<DefaultInfo>().IsTouchAble && OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen == true)
            {
                SoundManager.instance.Play_OvenClose();
                Hand.SetActive(false);
                // Closing also blocks the door; WaitingForBake re-enables it after the bake time,
                // while after the dummy drop the scene changes instead.
                OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = false;
                OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen = false;
                OvenDoor.transform.DOLocalMoveX(0.03f, 2f).SetEase(Ease.Linear).OnComplete(() =>
               {

                   // IsPlaceOnDummy separates the first close (start baking) from the last close
                   // (leave for Scene7).
                   if (Shape_3.GetComponent<DefaultInfo>().IsPlaceOnDummy == false)
                   {
                       StartCoroutine(WaitingForBake(Shape_3));

                   }
                   else if (Shape_3.GetComponent<DefaultInfo>().IsPlaceOnDummy == true)
                   {
                       SceneManager.LoadScene("Scene7");
                   }
               });

            }
            else if (Shape_3.GetComponent<SpriteRenderer>().bounds.Contains(position) && Shape_3.GetComponent<DefaultInfo>().IsTouchAble && Shape_3.GetComponent<DefaultInfo>().IsDone == false)
            {
                // Picking up snaps the shape's pivot to the touch and moves it and its children to
                // the Draging layer while dragged.
                selectedItem = Shape_3;
                selectedItem.transform.position = position;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                for (int i = 0; i < selectedItem.transform.childCount; i++)
                {
                    GameObject child2 = selectedItem.transform.GetChild(i).gameObject;
                    child2.GetComponent<SpriteRenderer>().sortingLayerName = selectedItem.GetComponent<SpriteRenderer>().sortingLayerName;
                }
                // The hand hops once (height 0.7, over 1 s) to where the shape should be dropped:
                // (1.47, 1.88) before the oven, (3.27, -1.18) after.
                Hand.transform.DOLocalJump(new Vector3(1.47f, 1.88f, 0f), 0.7f, 1, 1);

            }
            else if (Shape_3.GetComponent<SpriteRenderer>().bounds.Contains(position) && Shape_3.GetComponent<DefaultInfo>().IsTouchAble && Shape_3.GetComponent<DefaultInfo>().IsDone == true)
            {
                selectedItem = Shape_3;
                selectedItem.transform.position = position;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                for (int i = 0; i < selectedItem.transform.childCount; i++)
                {
                    GameObject child2 = selectedItem.transform.GetChild(i).gameObject;
                    child2.GetComponent<SpriteRenderer>().sortingLayerName = selectedItem.GetComponent<SpriteRenderer>().sortingLayerName;
                }
                Hand.transform.DOLocalJump(new Vector3(3.27f, -1.18f, 0f), 0.7f, 1, 1);
            }




        }

    }

    /// <summary>
    /// Keeps the dragged shape on the raised touch point and drops it as soon as that point enters
    /// the right target: the Oven collider while IsDone is false, the DummyShape collider once it
    /// is true. Dropping clears selectedItem at once, so the following Ended event does not send
    /// the shape back to its old spot.
    /// </summary>
    public void Touch_Moved()
    {
        if (selectedItem != null)
        {
            selectedItem.transform.position = position;

            if (selectedItem == Shape_3)
            {
                if (Oven.GetComponent<BoxCollider2D>().bounds.Contains(selectedItem.transform.position) && selectedItem.GetComponent<DefaultInfo>().IsDone == false)
                {
                    Hand.SetActive(false);
                    selectedItem.GetComponent<DefaultInfo>().IsTouchAble = false;
                    // The local copy keeps the reference for the completion callback after
                    // selectedItem is cleared.
                    GameObject item = selectedItem;
                    selectedItem = null;
                    item.GetComponent<DefaultInfo>().IsTouchAble = false;
                    item.transform.DOLocalMove(new Vector3(1.14f, 0.53f, 0f), 0.3f).OnComplete(() =>
                    {
                        item.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
                        for (int i = 0; i < item.transform.childCount; i++)
                        {
                            GameObject child2 = item.transform.GetChild(i).gameObject;
                            child2.GetComponent<SpriteRenderer>().sortingLayerName = item.GetComponent<SpriteRenderer>().sortingLayerName;
                        }
                        // The oven spot becomes the return point, so a released drag afterwards
                        // brings the shape back here.
                        item.GetComponent<DefaultInfo>().DefaultPos = new Vector3(1.14f, 0.53f, 0f);

                        Hand.transform.DOKill();
                        Hand.SetActive(true);
                        Hand.transform.localScale = new Vector3(1, 1, 1);
                        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                        Hand.transform.localPosition = new Vector3(-2.2f, 1.95f, 0);
                        OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = true;
                        // IsDone is set only when the slide finishes and marks the shape as placed
                        // in the oven; it switches later taps and the door's open handler to their
                        // second branches.
                        item.GetComponent<DefaultInfo>().IsDone = true;


                    });
                    selectedItem = null;
                }
                else if (DummyShape.GetComponent<BoxCollider2D>().bounds.Contains(selectedItem.transform.position) && selectedItem.GetComponent<DefaultInfo>().IsDone == true)
                {
                    Hand.SetActive(false);
                    selectedItem.GetComponent<DefaultInfo>().IsTouchAble = false;
                    GameObject item = selectedItem;
                    selectedItem = null;
                    item.GetComponent<DefaultInfo>().IsTouchAble = false;
                    item.transform.DOLocalMove(DummyShape.transform.localPosition, 0.3f).OnComplete(() =>
                    {
                        item.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
                        for (int i = 0; i < item.transform.childCount; i++)
                        {
                            GameObject child2 = item.transform.GetChild(i).gameObject;
                            child2.GetComponent<SpriteRenderer>().sortingLayerName = item.GetComponent<SpriteRenderer>().sortingLayerName;
                        }
                        item.GetComponent<DefaultInfo>().DefaultPos = DummyShape.transform.localPosition;
                        // This makes the next door close load Scene7 instead of baking again.
                        item.GetComponent<DefaultInfo>().IsPlaceOnDummy = true;

                        Hand.transform.DOKill();
                        Hand.SetActive(true);
                        Hand.transform.localScale = new Vector3(1, 1, 1);
                        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                        Hand.transform.localPosition = new Vector3(-2.2f, 1.95f, 0);
                        OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = true;
                    });
                }

            }

        }
    }

    /// <summary>
    /// Runs when the finger lifts while still holding the shape, i.e. it was not dropped on a
    /// target: the shape slides back to DefaultPos in 0.4 s, cannot be picked up during the slide,
    /// then returns to the Default layer with the hand pointing at it.
    /// </summary>
    public void Touch_Ended()
    {
        if (selectedItem != null)
        {

            GameObject item = selectedItem;
            item.GetComponent<DefaultInfo>().IsTouchAble = false;
            item.transform.DOLocalMove(item.GetComponent<DefaultInfo>().DefaultPos, 0.4f).SetEase(Ease.Linear).OnComplete(() =>
            {
                item.GetComponent<DefaultInfo>().IsTouchAble = true;
                item.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
                for (int i = 0; i < item.transform.childCount; i++)
                {
                    GameObject child2 = item.transform.GetChild(i).gameObject;
                    child2.GetComponent<SpriteRenderer>().sortingLayerName = item.GetComponent<SpriteRenderer>().sortingLayerName;
                }
                // The hand target depends on where the shape rests: its pick-up spot before the
                // oven, or above the oven spot after.
                if (item.GetComponent<DefaultInfo>().IsDone == false)
                {
                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1, 1, 1);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(-2.64f, -0.66f, 0);
                }
                else if (item.GetComponent<DefaultInfo>().IsDone == true)
                {
                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1, 1, 1);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(1.25f, 1.53f, 0);
                }

            });
            // Cleared right away rather than in the callback, so a new touch during the slide
            // finds nothing selected.
            selectedItem = null;
        }
    }

    /// <summary>
    /// Bake timer started when the door closes on the unplaced-on-dummy shape: spins the OvenButton
    /// child 30 degrees every 0.3 s, adding up each loop, for 6 s (about 20 steps, 600 degrees),
    /// then makes the door touchable and shows the hand again at (1.47, 1.88).
    /// </summary>
    IEnumerator WaitingForBake(GameObject shape)
    {
        SoundManager.instance.Play_OvenTimer();
        GameObject OvenButton = Oven.transform.Find("OvenButton").gameObject;
        OvenButton.transform.DOLocalRotate(new Vector3(0, 0, 30), 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
        
        yield return new WaitForSeconds(6f);

        SoundManager.instance.Play_Ready();
        OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = true;
        // The button's rotation loop never ends on its own, so it is killed here and left at
        // whatever angle it reached.
        OvenButton.transform.DOKill();
        Hand.transform.DOKill();
        Hand.SetActive(true);
        Hand.transform.localScale = new Vector3(1, 1, 1);
        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        Hand.transform.localPosition = new Vector3(1.47f, 1.88f, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first touch is read; with no touch nothing happens this frame.
        if (Input.touchCount == 0)
        {
            return;
        }
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            // Assigning to a Vector2 drops the z that ScreenToWorldPoint returns, so later
            // Bounds.Contains tests use z of 0.
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Began();
        }
        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            // Moves are raised by 0.6 world units so the dragged shape sits above the finger;
            // begin and end points are not raised.
            position = new Vector2(position.x, position.y + 0.6f);
            Touch_Moved();
        }
        if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Ended();
        }
    }

    public void BtnNext_Click()
    {
        // Loads Scene7 directly without checking any DefaultInfo flags, so any remaining steps are
        // skipped.
        SoundManager.instance.Play_BtnClick();
        // The next button goes on to the next oven step.
        SceneManager.LoadScene("Scene7");
    }


}
