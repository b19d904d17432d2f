/*
 * Drives a drag-to-bowl sequence: Update turns the first touch into a world point in position and
 * calls Touch_Began, Touch_Moved or Touch_Ended, which share selectedItem as the item being held.
 * Items unlock in the order Egg1, Egg2, Cheez, Chocolate, Machine through DefaultInfo.IsTouchAble,
 * and Touch_Began only looks at the first unlocked item in that order. Dragging an item into the
 * Bowl collider starts a chained DOTween sequence whose last callback unlocks the next item and
 * moves the pulsing Hand hint to it. Releasing anywhere else tweens the item back to the position
 * recorded in Start. After the Machine step BtnNext is shown, and BtnNext_Click loads Scene5.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Scene4 : MonoBehaviour
{
    #region Variable

    #region Sprite Renderers

    #region Non-Editable
    private bool isTouchBegan;
    /// <summary>
    /// World-space point of the current touch, written by Update before each Touch_* call and read
    /// by them. During a move it is already raised by 0.6 units.
    /// </summary>
    private Vector2 position;
    #endregion Non-Editable

    #region Editable
    /// <summary>
    /// Pulsing hint sprite. Every step kills its tweens, resets its scale to 1, restarts the pulse
    /// and moves it to a fixed local point next to the next item to drag.
    /// </summary>
    public GameObject Hand;
    public GameObject Egg1;
    public GameObject Egg2;
    public GameObject Cheez;
    public GameObject Chocolate;
    /// <summary>
    /// Particle object shown while the chocolate pours. Start replaces it with Cake1_Particle,
    /// Cake2_Particle or Cake3_Particle to match the selected cake.
    /// </summary>
    public GameObject Chocolate_Particle;
    public GameObject Machine;
    public GameObject Bowl;
    /// <summary>
    /// Item currently under the finger, or null. Each successful drop and each release sets it back
    /// to null, so one gesture triggers at most one drop or one return.
    /// </summary>
    private GameObject selectedItem;
    public GameObject BtnNext;

    //Bowl Sprites
    public Sprite Cake1_smallBowlSprite;
    public Sprite Cake2_smallBowlSprite;
    public Sprite Cake3_smallBowlSprite;
    public Sprite Cake1_largeBowlSprite;
    public Sprite Cake2_largeBowlSprite;
    public Sprite Cake3_largeBowlSprite;

    //Different Particle
    public GameObject Cake1_Particle;
    public GameObject Cake2_Particle;
    public GameObject Cake3_Particle;
    #endregion Editable

    #endregion Sprite Renderers

    #endregion Variables

    #region Unity Defined

    private void Start()
    {
        // Forces a 3:2 camera aspect so the fixed local coordinates used by the tweens below frame
        // the same way on any screen.
        Camera.main.aspect = 1.5f;
        // Puts the banner ad in the top-left corner before it is shown.
        BricksAdMob.instance.BannerAdPosition = BricksAdMob.BannerAdPos.TopLeft;
        BricksAdMob.instance.showBannerAd();

        //Change Bowl Decorations according to CakeSelection
        if (SelectionScene.selectedCake == 1)
        {
            Bowl.transform.Find("ChocolateInBowl").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1_largeBowlSprite;
            Chocolate.transform.Find("chocolate").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1_smallBowlSprite;
            Chocolate_Particle = Cake1_Particle;
        }
        else if (SelectionScene.selectedCake == 2)
        {
            Bowl.transform.Find("ChocolateInBowl").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2_largeBowlSprite;
            Chocolate.transform.Find("chocolate").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2_smallBowlSprite;
            Chocolate_Particle = Cake2_Particle;
        }
        else if (SelectionScene.selectedCake == 3)
        {
            Bowl.transform.Find("ChocolateInBowl").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3_largeBowlSprite;
            Chocolate.transform.Find("chocolate").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3_smallBowlSprite;
            Chocolate_Particle = Cake3_Particle;
        }
        #region Game Tutorial Bubble Handling
        // Endless yoyo pulses. BtnNext goes to scale 0.9 and back every 0.3 s, and Hand goes to
        // 1.1 and back every 0.2 s.
        BtnNext.transform.DOScale(0.9f, 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        #endregion Game Tutorial Bubble Handling

        #region Initialize Default Values
        //Initialize Default Values
        Egg1.GetComponent<DefaultInfo>().IsTouchAble = true;
        // DefaultPos and DefaultLayer are what Touch_Ended uses to send a released item back and
        // restore its drawing layer.
        Egg1.GetComponent<DefaultInfo>().DefaultPos = Egg1.transform.localPosition;
        Egg1.GetComponent<DefaultInfo>().DefaultLayer = Egg1.GetComponent<SpriteRenderer>().sortingLayerName;

        Egg2.GetComponent<DefaultInfo>().DefaultPos = Egg2.transform.localPosition;
        Egg2.GetComponent<DefaultInfo>().DefaultLayer = Egg2.GetComponent<SpriteRenderer>().sortingLayerName;

        Cheez.GetComponent<DefaultInfo>().DefaultPos = Cheez.transform.localPosition;
        Cheez.GetComponent<DefaultInfo>().DefaultLayer = Cheez.GetComponent<SpriteRenderer>().sortingLayerName;
        // Children take the parent's sorting layer, so the item's parts start out drawn together.
        // Touch_Began repeats this after moving the parent to the drag layer.
        for (int i = 0; i < Cheez.transform.childCount; i++)
        {
            GameObject child = Cheez.transform.GetChild(i).gameObject;
            child.GetComponent<SpriteRenderer>().sortingLayerName = Cheez.GetComponent<SpriteRenderer>().sortingLayerName;
        }

        Chocolate.GetComponent<DefaultInfo>().DefaultPos = Chocolate.transform.localPosition;
        Chocolate.GetComponent<DefaultInfo>().DefaultLayer = Chocolate.GetComponent<SpriteRenderer>().sortingLayerName;
        for (int i = 0; i < Chocolate.transform.childCount; i++)
        {
            GameObject child = Chocolate.transform.GetChild(i).gameObject;
            child.GetComponent<SpriteRenderer>().sortingLayerName = Chocolate.GetComponent<SpriteRenderer>().sortingLayerName;
        }

        Machine.GetComponent<DefaultInfo>().DefaultPos = Machine.transform.localPosition;
        Machine.GetComponent<DefaultInfo>().DefaultLayer = Machine.GetComponent<SpriteRenderer>().sortingLayerName;
        #endregion Initialize Default Values
    }

    #endregion Unity Defined

    #region Touch Event Functions

    /// <summary>
    /// Hit-tests the touch point against the sprite bounds of the first unlocked item in the
    /// else-if order. If that item is missed, nothing is selected, even if the touch lands on a
    /// later item. A hit puts the item on the "Draging" layer, snaps it to the finger and sends
    /// Hand on a single 1-second jump to a fixed local point.
    /// </summary>
    public void Touch_Began()
    {
        if (Egg1.GetComponent<DefaultInfo>().IsTouchAble)
        {
            if (Egg1.GetComponent<SpriteRenderer>().bounds.Contains(position))
            {
                Hand.transform.DOLocalJump(new Vector3(0.14f, 0.38f, 0.0f), 0.7f, 1, 1.0f, false);
                selectedItem = Egg1;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                selectedItem.transform.position = position;
            }
        }
        else if (Egg2.GetComponent<DefaultInfo>().IsTouchAble)
        {
            if (Egg2.GetComponent<SpriteRenderer>().bounds.Contains(position))
            {
                Hand.transform.DOLocalJump(new Vector3(0.14f, 0.38f, 0.0f), 0.7f, 1, 1.0f, false);
                selectedItem = Egg2;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                selectedItem.transform.position = position;
            }
        }
        else if (Cheez.GetComponent<DefaultInfo>().IsTouchAble)
        {
            if (Cheez.GetComponent<SpriteRenderer>().bounds.Contains(position))
            {
                Hand.transform.DOLocalJump(new Vector3(0.14f, 0.38f, 0.0f), 0.7f, 1, 1.0f, false);
                selectedItem = Cheez;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                selectedItem.transform.position = position;
                // Cheez and Chocolate have child sprites that must follow the parent onto the drag
                // layer. Without this they would be drawn on a different layer from their parent
                // while dragged.
                for (int i = 0; i < selectedItem.transform.childCount; i++)
                {
                    GameObject child = selectedItem.transform.GetChild(i).gameObject;
                    child.GetComponent<SpriteRenderer>().sortingLayerName = selectedItem.GetComponent<SpriteRenderer>().sortingLayerName;
                }
            }
        }
        else if (Chocolate.GetComponent<DefaultInfo>().IsTouchAble)
        {
            if (Chocolate.GetComponent<SpriteRenderer>().bounds.Contains(position))
            {
                Hand.transform.DOLocalJump(new Vector3(0.14f, 0.38f, 0.0f), 0.7f, 1, 1.0f, false);
                selectedItem = Chocolate;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                selectedItem.transform.position = position;
                for (int i = 0; i < selectedItem.transform.childCount; i++)
                {
                    GameObject child = selectedItem.transform.GetChild(i).gameObject;
                    child.GetComponent<SpriteRenderer>().sortingLayerName = selectedItem.GetComponent<SpriteRenderer>().sortingLayerName;
                }
            }
        }
        else if (Machine.GetComponent<DefaultInfo>().IsTouchAble)
        {
            if (Machine.GetComponent<SpriteRenderer>().bounds.Contains(position))
            {
                Hand.transform.DOLocalJump(new Vector3(0.14f, 0.38f, 0.0f), 0.7f, 1, 1.0f, false);
                selectedItem = Machine;
                selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
                selectedItem.transform.position = position;
            }
        }
    }
    /// <summary>
    /// Moves the held item with the finger. When its position falls inside the Bowl's BoxCollider2D
    /// bounds, it hides Hand and starts that item's drop sequence. Each branch sets IsTouchAble to
    /// false so Touch_Began cannot grab the item again, then clears selectedItem so Touch_Ended
    /// does not tween it back.
    /// </summary>
    public void Touch_Moved()
    {
        if (selectedItem != null)
        {
            // Assigning the Vector2 puts the item at z = 0. The point already carries Update's 0.6
            // lift, so the item sits above the finger.
            selectedItem.transform.position = position;
            if (Bowl.GetComponent<BoxCollider2D>().bounds.Contains(selectedItem.transform.position))
            {
                Hand.SetActive(false);
                if (selectedItem == Egg1)
                {
                    // The lambdas capture item rather than selectedItem, because selectedItem is
                    // cleared right after the tween starts and before any callback runs.
                    var item = selectedItem;
                    item.GetComponent<DefaultInfo>().IsTouchAble = false;
                    // The egg sequence takes 2.5 s in total: 0.5 s to the crack point, 1 s of yolk
                    // falling to local y -1.28, then a 1 s yolk fade. Only when the fade ends is
                    // the egg hidden and Egg2 unlocked.
                    item.transform.DOLocalMove(new Vector3(-3.56f, 1.25f, 0f), 0.5f).OnComplete(() =>
                    {
                        SoundManager.instance.Play_EggCrack();
                        item.GetComponent<SpriteRenderer>().sprite = item.GetComponent<DefaultInfo>().EggBrokenSprite;
                        item.transform.Find("yolk").gameObject.SetActive(true);
                        item.transform.Find("yolk").gameObject.transform.DOLocalMoveY(-1.28f, 1f).SetEase(Ease.Linear).OnComplete(()=> {
                            DOTween.ToAlpha(() => item.transform.Find("yolk").gameObject.GetComponent<SpriteRenderer>().color, color => item.transform.Find("yolk").gameObject.GetComponent<SpriteRenderer>().color = color, 0f, 1f).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                item.SetActive(false);
                                Egg2.GetComponent<DefaultInfo>().IsTouchAble = true;
                                // DOKill stops the running pulse and jump. The scale is then reset
                                // to 1 so the new 1 to 1.1 yoyo starts from rest and not from
                                // mid-pulse.
                                Hand.transform.DOKill();
                                Hand.SetActive(true);
                                Hand.transform.localScale = new Vector3(1,1,1);
                                Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                                Hand.transform.localPosition = new Vector3(3.48f, 0.53f, 0f);
                                
                            });
                            // Starts alongside the yolk fade. The bowl's first egg sprite grows to
                            // 0.99 over 0.8 s.
                            Bowl.transform.Find("EggInBowl (1)").DOScale(0.99f, 0.8f).SetEase(Ease.Linear);
                        });
                    });
                    selectedItem = null;

                }

                // Same sequence as Egg1, but on completion it plays the star sound, unlocks Cheez
                // and points Hand at (2.65, -1.05). It grows the bowl's second egg sprite instead.
                if (selectedItem == Egg2)
                {
                    var item = selectedItem;
                    item.GetComponent<DefaultInfo>().IsTouchAble = false;
                    item.transform.DOLocalMove(new Vector3(-3.56f, 1.25f, 0f), 0.5f).OnComplete(() =>
                    {
                        SoundManager.instance.Play_EggCrack();
                        item.GetComponent<SpriteRenderer>().sprite = item.GetComponent<DefaultInfo>().EggBrokenSprite;
                        item.transform.Find("yolk").gameObject.SetActive(true);
                        item.transform.Find("yolk").gameObject.transform.DOLocalMoveY(-1.28f, 1f).SetEase(Ease.Linear).OnComplete(() => {
                            DOTween.ToAlpha(() => item.transform.Find("yolk").gameObject.GetComponent<SpriteRenderer>().color, color => item.transform.Find("yolk").gameObject.GetComponent<SpriteRenderer>().color = color, 0f, 1f).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                SoundManager.instance.Play_StarParticle();
                                item.SetActive(false);
                                Cheez.GetComponent<DefaultInfo>().IsTouchAble = true;
                                Hand.transform.DOKill();
                                Hand.SetActive(true);
                                Hand.transform.localScale = new Vector3(1, 1, 1);
                                Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                                Hand.transform.localPosition = new Vector3(2.65f, -1.05f, 0f);
                            });
                            Bowl.transform.Find("EggInBowl (2)").DOScale(0.99f, 0.8f).SetEase(Ease.Linear);
                        });
                    });
                    selectedItem = null;
                }

                // Moves to the tipping point and rotates to 134.17 degrees, 0.5 s each. It then
                // drops every child except "Front" to the "TableItems" layer at order 3 and sends
                // each named piece to its own point in the bowl, then fades it out.
                if (selectedItem == Cheez)
                {
                    var item = selectedItem;
                    item.GetComponent<DefaultInfo>().IsTouchAble = false;
                    item.transform.DOLocalMove(new Vector3(0.32f, 0.88f, 0f), 0.5f).OnComplete(() =>
                    {
                        item.transform.DOLocalRotate(new Vector3(0f, 0f, 134.17f), 0.5f, RotateMode.Fast).OnComplete(() =>
                        {
                            item.GetComponent<SpriteRenderer>().sortingLayerName = "TableItems";                            
                            for (int i = 0; i < item.transform.childCount; i++)
                            {
                                GameObject child = item.transform.GetChild(i).gameObject;
                                if (child.name != "Front")
                                {
                                    child.GetComponent<SpriteRenderer>().sortingLayerName = "TableItems";
                                    child.GetComponent<SpriteRenderer>().sortingOrder = 3;

                                    // Each piece is matched by exact name. A child with any other
                                    // name keeps the layer change but does not move or fade.
                                    if (child.name.Equals("Cheez (1)"))
                                    {
                                        child.transform.DOLocalMove(new Vector3(-1.24f, 1.54f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
                                        {
                                            DOTween.ToAlpha(() => child.GetComponent<SpriteRenderer>().color, color => child.GetComponent<SpriteRenderer>().color = color, 0f, 1f).SetEase(Ease.Linear);
                                        });

                                    }
                                    else if (child.name.Equals("Cheez (2)"))
                                    {
                                        child.transform.DOLocalMove(new Vector3(-0.94f, 1.67f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
                                        {
                                            DOTween.ToAlpha(() => child.GetComponent<SpriteRenderer>().color, color => child.GetComponent<SpriteRenderer>().color = color, 0f, 1f).SetEase(Ease.Linear);
                                        });
                                    }
                                    else if (child.name.Equals("Cheez (3)"))
                                    {
                                        child.transform.DOLocalMove(new Vector3(-1.21f, 1.28f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
                                        {
                                            DOTween.ToAlpha(() => child.GetComponent<SpriteRenderer>().color, color => child.GetComponent<SpriteRenderer>().color = color, 0f, 1f).SetEase(Ease.Linear);
                                        });
                                    }
                                    else if (child.name.Equals("Cheez (4)"))
                                    {
                                        child.transform.DOLocalMove(new Vector3(-1.23f, 1.16f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
                                        {
                                            DOTween.ToAlpha(() => child.GetComponent<SpriteRenderer>().color, color => child.GetComponent<SpriteRenderer>().color = color, 0f, 1f).SetEase(Ease.Linear);
                                        });
                                    }
                                    else if (child.name.Equals("Cheez (5)"))
                                    {
                                        child.transform.DOLocalMove(new Vector3(-0.81f, 1.49f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
                                        {
                                            DOTween.ToAlpha(() => child.GetComponent<SpriteRenderer>().color, color => child.GetComponent<SpriteRenderer>().color = color, 0f, 1f).SetEase(Ease.Linear);
                                        });
                                    }
                                    else if (child.name.Equals("Cheez (6)"))
                                    {
                                        child.transform.DOLocalMove(new Vector3(-0.97f, 1.22f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
                                        {
                                            DOTween.ToAlpha(() => child.GetComponent<SpriteRenderer>().color, color => child.GetComponent<SpriteRenderer>().color = color, 0f, 1f).SetEase(Ease.Linear);
                                        });
                                    }
                                    else if (child.name.Equals("Cheez (7)"))
                                    {
                                        // The seventh piece moves for 1.2 s instead of 1 s, so its
                                        // fade ends last, 3.2 s after the drop (0.5 + 0.5 + 1.2 +
                                        // 1). Its completion alone unlocks Chocolate, hides Cheez
                                        // and moves Hand. Without a child of this name the chain
                                        // stops here.
                                        child.transform.DOLocalMove(new Vector3(-1.17f, 1.08f, 0f), 1.2f).SetEase(Ease.Linear).OnComplete(() =>
                                        {
                                            DOTween.ToAlpha(() => child.GetComponent<SpriteRenderer>().color, color => child.GetComponent<SpriteRenderer>().color = color, 0f, 1f).SetEase(Ease.Linear).OnComplete(()=> {
                                                SoundManager.instance.Play_StarParticle();
                                                Chocolate.GetComponent<DefaultInfo>().IsTouchAble = true;
                                                Hand.SetActive(true);
                                                Hand.transform.DOKill();
                                                Hand.transform.localScale = new Vector3(1, 1, 1);
                                                Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                                                Hand.transform.localPosition = new Vector3(-2.06f, -1.1f, 0f);
                                                item.SetActive(false);
                                            });
                                        });
                                    }
                                }
                            }
                            // The bowl's cheese sprite fades up to full alpha over 1 s. It starts
                            // 0.4 s after the pieces begin to move, so it appears while they are
                            // still falling.
                            DOTween.ToAlpha(() => Bowl.transform.Find("CheezInBowl").gameObject.GetComponent<SpriteRenderer>().color, color => Bowl.transform.Find("CheezInBowl").gameObject.GetComponent<SpriteRenderer>().color = color, 1f, 1f).SetEase(Ease.Linear).SetDelay(0.4f);
                        });
                    });
                    selectedItem = null;
                }

                // Moves and tilts the cup to 76.1 degrees, then moves it and its children to the
                // "Thinking" layer and turns on the pour particle chosen in Start.
                if(selectedItem == Chocolate)
                {
                    var item = selectedItem;
                    item.GetComponent<DefaultInfo>().IsTouchAble = false;
                    item.transform.DOLocalMove(new Vector3(0.76f, 1.01f, 0f), 0.5f).OnComplete(() =>
                    {
                        item.transform.DOLocalRotate(new Vector3(0f, 0f, 76.1f), 0.5f, RotateMode.Fast).OnComplete(() =>
                        {
                            item.GetComponent<SpriteRenderer>().sortingLayerName = "Thinking";
                            for (int i = 0; i < item.transform.childCount; i++)
                            {
                                GameObject child = item.transform.GetChild(i).gameObject;
                                child.GetComponent<SpriteRenderer>().sortingLayerName = "Thinking";
                            }
                            SoundManager.instance.Play_MilkPoring();
                            Chocolate_Particle.SetActive(true);
                            // Two 5 s tweens run side by side. The cup's "chocolate" child shrinks
                            // to scale 0.3 while the bowl's chocolate sprite fades to alpha 0.7.
                            // The shrink's completion hides the cup and particle and unlocks
                            // Machine.
                            item.transform.Find("chocolate").DOScale(0.3f, 5f).SetEase(Ease.Linear).OnComplete(()=> {
                                SoundManager.instance.Play_StarParticle();
                                Machine.GetComponent<DefaultInfo>().IsTouchAble = true;
                                Chocolate_Particle.SetActive(false);
                                item.SetActive(false);
                                
                                    Hand.transform.DOKill();
                                    Hand.SetActive(true);
                                    Hand.transform.localScale = new Vector3(1, 1, 1);
                                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                                Hand.transform.localPosition = new Vector3(-3.46f, 1.24f, 0f);
                            });
                            // Stops at 0.7 alpha. The Machine step later raises this same sprite
                            // from 0.7 to 1.
                            DOTween.ToAlpha(() => Bowl.transform.Find("ChocolateInBowl").gameObject.GetComponent<SpriteRenderer>().color, color => Bowl.transform.Find("ChocolateInBowl").gameObject.GetComponent<SpriteRenderer>().color = color, 0.7f, 5f);
                        });

                    });
                    selectedItem = null;
                }

                // Lowers Machine into the bowl in three tweens: 0.5 s move, 0.3 s tilt to -28.95
                // degrees, 0.5 s down to y -0.39. It then shakes while the bowl's chocolate sprite
                // fades to full alpha over 5 s.
                if (selectedItem == Machine)
                {
                    var item = selectedItem;
                    item.GetComponent<DefaultInfo>().IsTouchAble = false;
                    item.transform.DOLocalMove(new Vector3(-0.11f, 1.03f, 0f), 0.5f).OnComplete(() =>
                    {
                        
                        item.transform.DOLocalRotate(new Vector3(0f, 0f, -28.95f), 0.3f, RotateMode.Fast).OnComplete(()=> {
                            item.GetComponent<SpriteRenderer>().sortingLayerName = "TableItems";
                            item.transform.DOLocalMove(new Vector3(-0.11f, -0.39f, 0f), 0.5f).OnComplete(() =>
                            {
                                SoundManager.instance.Play_Blender();
                                // A 0.1 s shake of 0.1 units along x, looped without end. Only the
                                // DOKill below stops it.
                                item.transform.DOShakePosition(0.1f, Vector3.right * 0.1f, 1, 0.5f, false, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                                DOTween.ToAlpha(() => Bowl.transform.Find("ChocolateInBowl").gameObject.GetComponent<SpriteRenderer>().color, color => Bowl.transform.Find("ChocolateInBowl").gameObject.GetComponent<SpriteRenderer>().color = color, 1f, 5f).SetEase(Ease.Linear).OnComplete(() =>
                                {
                                    // Kills every tween on the Machine transform, which ends the
                                    // endless shake before the 0.5 s move back up. Otherwise the
                                    // shake would keep offsetting the position during that move.
                                    item.transform.DOKill();
                                    item.transform.DOLocalMove(new Vector3(-0.11f, 1.03f, 0f), 0.5f)
                                    .OnComplete(() =>
                                    {
                                        SoundManager.instance.Play_StarParticle();
                                        Machine.SetActive(false);
                                        // Last step of the scene. Nothing is unlocked after
                                        // Machine; only the next button appears.
                                        BtnNext.SetActive(true);
                                    });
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
    /// Runs when a drag ends outside the bowl; after a drop selectedItem is already null, so
    /// nothing happens. The item is locked for the 0.4 s trip back to DefaultPos, so a new touch
    /// cannot catch it mid-flight. On arrival it is unlocked, gets its default layer back and Hand
    /// is pointed at it again.
    /// </summary>
    public void Touch_Ended()
    {
        if (selectedItem != null)
        {
            var item = selectedItem;
            item.GetComponent<DefaultInfo>().IsTouchAble = false;
            // DefaultPos is a local position captured in Start, so the item returns to its
            // starting spot, not to the world point of the release.
            item.transform.DOLocalMove(item.GetComponent<DefaultInfo>().DefaultPos, 0.4f).SetEase(Ease.Linear).OnComplete(() =>
            {
                item.GetComponent<DefaultInfo>().IsTouchAble = true;
                item.GetComponent<SpriteRenderer>().sortingLayerName = item.GetComponent<DefaultInfo>().DefaultLayer;
                if (item == Egg1)
                {
                    // DOKill also ends the jump Hand started in Touch_Began, so the fixed position
                    // set below is not overwritten by that tween.
                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1, 1, 1);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    // Each item has its own hint point. Egg1 uses (4.04, 0.53), which differs
                    // slightly from the (3.48, 0.53) used when Egg2 is unlocked after the first
                    // drop.
                    Hand.transform.localPosition = new Vector3(4.04f, 0.53f, 0f);
                }
                else if(item == Egg2)
                {
                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1,1,1);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(3.51f, 0.53f, 0f);
                }
                else if (item == Cheez)
                {
                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1, 1, 1);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(2.65f, -1.05f, 0f);
                }
                else if(item == Chocolate)
                {
                    Hand.SetActive(true);
                    Hand.transform.DOKill();
                    Hand.transform.localScale = new Vector3(1, 1, 1);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(-2.06f, -1.1f, 0f);
                }
                else if (item == Machine)
                {
                    Hand.transform.DOKill();
                    Hand.SetActive(true);
                    Hand.transform.localScale = new Vector3(1, 1, 1);
                    Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    Hand.transform.localPosition = new Vector3(-3.46f, 1.24f, 0f);
                }
            });
            selectedItem = null;
        }
    }
    #endregion Touch Event Functions

    /// <summary>
    /// Only the first touch is read. Each phase is checked on its own; a Canceled touch ends like
    /// a lifted one, and a Stationary frame does nothing.
    /// </summary>
    void Update()
    {
        if (Input.touchCount == 0)
        {
            return;
        }
        // Began uses the raw finger point, so the hit test in Touch_Began checks exactly where the
        // player touched.
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            // ScreenToWorldPoint returns a Vector3. Storing it in the Vector2 field drops z.
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Began();
        }
        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            // Lifts the drag point by 0.6 world units. A finger at world (1, 2) places the item at
            // (1, 2.6), and that raised point is what is compared with the Bowl bounds.
            position = new Vector2(position.x, position.y + 0.6f);
            Touch_Moved();
        }
        if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
        {
            // Refreshed for consistency, though Touch_Ended sends the item to its stored
            // DefaultPos rather than this point.
            position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
            Touch_Ended();
        }
    }

    /// <summary>
    /// Wired to BtnNext, which only becomes active when the Machine step finishes. It plays the
    /// click sound and loads Scene5 by name, so that scene must be in the build's scene list.
    /// </summary>
    public void BtnNext_Click()
    {
        SoundManager.instance.Play_BtnClick();
        SceneManager.LoadScene("Scene5");
    }
}
