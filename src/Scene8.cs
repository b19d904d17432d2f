/*
 * Runs a cake-baking step driven by the first touch. Update converts the touch to a world point in
 * the shared position field and dispatches to Touch_Began, Touch_Moved or Touch_Ended. Progress is
 * kept in DefaultInfo flags on OvenDoor and Shape_3 (IsDoorOpen, IsTouchAble, IsDone,
 * IsPlaceOnDummy), and tween completion callbacks flip them, so a handler's branch depends on
 * which earlier animations have finished. The flags allow this order: open the door, drag the
 * shape into the oven, close the door to bake, reopen it, drag the shape onto DummyShape, then
 * close it again to reveal BtnNext, whose click loads Scene9. After each step a pulsing Hand
 * object is moved to a new fixed spot.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene8 : MonoBehaviour
{
	private bool isTouchBegan;

	/// <summary>
	/// World-space point of the current touch, written by Update before each handler runs. During a
	/// move it is raised 0.6 units.
	/// </summary>
	private Vector2 position;
	public GameObject Hand;

	public GameObject Shape_3;

	public GameObject DummyShape;

	public GameObject OvenDoor;

	public GameObject Oven;

	/// <summary>
	/// The object being dragged, or null; only Shape_3 is ever assigned. Touch_Moved clears it when
	/// the shape lands in the oven or on DummyShape, so Touch_Ended then does nothing.
	/// </summary>
	private GameObject selectedItem;

	public GameObject BtnNext;

	/// <summary>
	/// Set at the end of Start; Touch_Began ignores touches until then.
	/// </summary>
	private bool isGameStarted;

	/// <summary>
	/// One sprite set per cake choice: the _1 sprite goes to Shape_3's "Cake" child, _2 to
	/// DummyShape's "Cake (1)" child and _3 to DummyShape's "Cake" child.
	/// </summary>
	public Sprite Cake1Sprite_1;

	public Sprite Cake1Sprite_2;

	public Sprite Cake1Sprite_3;

	public Sprite Cake2Sprite_1;

	public Sprite Cake2Sprite_2;

	public Sprite Cake2Sprite_3;

	public Sprite Cake3Sprite_1;

	public Sprite Cake3Sprite_2;

	public Sprite Cake3Sprite_3;

	private void Start()
	{
		Camera.main.aspect = 1.5f;
		BricksAdMob.instance.BannerAdPosition = BricksAdMob.BannerAdPos.TopLeft;
		BricksAdMob.instance.showBannerAd();
		SoundManager.instance.Play_StarParticle();
		// SelectionScene.selectedCake picks the sprite set; any value other than 1, 2 or 3 leaves
		// the sprites as assigned in the scene.
		if (SelectionScene.selectedCake == 1)
		{
			DummyShape.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1Sprite_3;
			DummyShape.transform.Find("Cake (1)").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1Sprite_2;
			Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake1Sprite_1;
		}
		else if (SelectionScene.selectedCake == 2)
		{
			DummyShape.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2Sprite_3;
			DummyShape.transform.Find("Cake (1)").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2Sprite_2;
			Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake2Sprite_1;
		}
		else if (SelectionScene.selectedCake == 3)
		{
			DummyShape.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3Sprite_3;
			DummyShape.transform.Find("Cake (1)").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3Sprite_2;
			Shape_3.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sprite = Cake3Sprite_1;
		}
		// Both pulses loop forever (-1 loops, Yoyo). Later steps kill Hand's pulse with DOKill and
		// restart it from scale 1 each time the hand is moved.
		Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		BtnNext.transform.DOScale(0.9f, 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		// Records where Shape_3 returns to on release and its sorting layer. The children get the
		// same layer so the shape draws as one piece.
		Shape_3.GetComponent<DefaultInfo>().DefaultPos = Shape_3.transform.localPosition;
		Shape_3.GetComponent<DefaultInfo>().DefaultLayer = Shape_3.GetComponent<SpriteRenderer>().sortingLayerName;
		for (int i = 0; i < Shape_3.transform.childCount; i++)
		{
			GameObject gameObject = Shape_3.transform.GetChild(i).gameObject;
			gameObject.GetComponent<SpriteRenderer>().sortingLayerName = Shape_3.GetComponent<SpriteRenderer>().sortingLayerName;
		}
		isGameStarted = true;
	}

	public void Touch_Began()
	{
		if (!isGameStarted)
		{
			return;
		}
		// Branch order matters: a touch on the door is checked before one on Shape_3, so if the
		// two overlap, the door wins. Opening needs the door to be touchable and closed.
		if (OvenDoor.GetComponent<BoxCollider2D>().bounds.Contains(position) && OvenDoor.GetComponent<DefaultInfo>().IsTouchAble && !OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen)
		{
			SoundManager.instance.Play_OvenOpen();
			Hand.SetActive(value: false);
			OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen = true;
			// The door stays untouchable until a later callback re-enables it: the oven or
			// DummyShape drop in Touch_Moved, or the end of WaitingForBake.
			OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = false;
			OvenDoor.transform.DOLocalMoveX(-3.87f, 2f).SetEase(Ease.Linear).OnComplete(delegate
			{
				// Runs after the 2-second door slide. An unbaked shape tweens to (-2.71, -1.94),
				// and only then becomes draggable with that spot as its DefaultPos. A baked shape
				// stays put and is just made draggable again.
				if (!Shape_3.GetComponent<DefaultInfo>().IsDone)
				{
					Shape_3.transform.DOLocalMove(new Vector3(-2.71f, -1.94f, 0f), 2f).OnComplete(delegate
					{
						Hand.transform.DOKill();
						Hand.SetActive(value: true);
						Hand.transform.localScale = new Vector3(1f, 1f, 1f);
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
					Hand.SetActive(value: true);
					Hand.transform.localScale = new Vector3(1f, 1f, 1f);
					Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
					Hand.transform.localPosition = new Vector3(1.25f, 1.53f, 0f);
					Shape_3.GetComponent<DefaultInfo>().IsTouchAble = true;
				}
			});
		}
		else if (OvenDoor.GetComponent<BoxCollider2D>().bounds.Contains(position) && OvenDoor.GetComponent<DefaultInfo>().IsTouchAble && OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen)
		{
			SoundManager.instance.Play_OvenClose();
			Hand.SetActive(value: false);
			OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = false;
			OvenDoor.GetComponent<DefaultInfo>().IsDoorOpen = false;
			OvenDoor.transform.DOLocalMoveX(0.03f, 2f).SetEase(Ease.Linear).OnComplete(delegate
			{
				// After the close, a shape not yet placed on DummyShape starts the 6-second bake.
				// One already placed shows BtnNext instead.
				if (!Shape_3.GetComponent<DefaultInfo>().IsPlaceOnDummy)
				{
					StartCoroutine(WaitingForBake(Shape_3));
				}
				else if (Shape_3.GetComponent<DefaultInfo>().IsPlaceOnDummy)
				{
					SoundManager.instance.Play_StarParticle();
					BtnNext.SetActive(value: true);
				}
			});
		}
		else if (Shape_3.GetComponent<SpriteRenderer>().bounds.Contains(position) && Shape_3.GetComponent<DefaultInfo>().IsTouchAble && !Shape_3.GetComponent<DefaultInfo>().IsDone)
		{
			// Picks up an unbaked shape: it snaps to the finger, moves with its children to the
			// "Draging" layer, and the hand hops to (1.47, 1.88).
			selectedItem = Shape_3;
			selectedItem.transform.position = position;
			selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
			for (int i = 0; i < selectedItem.transform.childCount; i++)
			{
				GameObject gameObject = selectedItem.transform.GetChild(i).gameObject;
				gameObject.GetComponent<SpriteRenderer>().sortingLayerName = selectedItem.GetComponent<SpriteRenderer>().sortingLayerName;
			}
			Hand.transform.DOLocalJump(new Vector3(1.47f, 1.88f, 0f), 0.7f, 1, 1f);
		}
		else if (Shape_3.GetComponent<SpriteRenderer>().bounds.Contains(position) && Shape_3.GetComponent<DefaultInfo>().IsTouchAble && Shape_3.GetComponent<DefaultInfo>().IsDone)
		{
			// Same pick-up for a baked shape, except that the hand hops to (3.27, -1.18).
			selectedItem = Shape_3;
			selectedItem.transform.position = position;
			selectedItem.GetComponent<SpriteRenderer>().sortingLayerName = "Draging";
			for (int j = 0; j < selectedItem.transform.childCount; j++)
			{
				GameObject gameObject2 = selectedItem.transform.GetChild(j).gameObject;
				gameObject2.GetComponent<SpriteRenderer>().sortingLayerName = selectedItem.GetComponent<SpriteRenderer>().sortingLayerName;
			}
			Hand.transform.DOLocalJump(new Vector3(3.27f, -1.18f, 0f), 0.7f, 1, 1f);
		}
	}

	public void Touch_Moved()
	{
		// A move only matters while something is selected.
		if (!(selectedItem != null))
		{
			return;
		}
		selectedItem.transform.position = position;
		if (!(selectedItem == Shape_3))
		{
			return;
		}
		// An unbaked shape entering the Oven collider is taken from the finger at once and tweened
		// to (1.14, 0.53) in 0.3 s. IsDone is set only in the callback, so until the tween ends
		// the shape still counts as unbaked.
		if (Oven.GetComponent<BoxCollider2D>().bounds.Contains(selectedItem.transform.position) && !selectedItem.GetComponent<DefaultInfo>().IsDone)
		{
			Hand.SetActive(value: false);
			selectedItem.GetComponent<DefaultInfo>().IsTouchAble = false;
			GameObject item = selectedItem;
			// Clearing selectedItem before the tween means later move and end events leave the
			// shape alone, and Touch_Ended will not pull it back to DefaultPos.
			selectedItem = null;
			item.GetComponent<DefaultInfo>().IsTouchAble = false;
			item.transform.DOLocalMove(new Vector3(1.14f, 0.53f, 0f), 0.3f).OnComplete(delegate
			{
				item.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
				for (int j = 0; j < item.transform.childCount; j++)
				{
					GameObject gameObject = item.transform.GetChild(j).gameObject;
					gameObject.GetComponent<SpriteRenderer>().sortingLayerName = item.GetComponent<SpriteRenderer>().sortingLayerName;
				}
				item.GetComponent<DefaultInfo>().DefaultPos = new Vector3(1.14f, 0.53f, 0f);
				Hand.transform.DOKill();
				Hand.SetActive(value: true);
				Hand.transform.localScale = new Vector3(1f, 1f, 1f);
				Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
				Hand.transform.localPosition = new Vector3(-2.2f, 1.95f, 0f);
				// IsDoorOpen is still true, so making the door touchable lets the next tap close
				// it.
				OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = true;
				item.GetComponent<DefaultInfo>().IsDone = true;
			});
			selectedItem = null;
		}
		else if (DummyShape.GetComponent<BoxCollider2D>().bounds.Contains(selectedItem.transform.position) && selectedItem.GetComponent<DefaultInfo>().IsDone)
		{
			// A baked shape dropped over DummyShape is taken from the finger and tweened to
			// (-0.35, -2.06) in 0.5 s.
			Hand.SetActive(value: false);
			selectedItem.GetComponent<DefaultInfo>().IsTouchAble = false;
			GameObject item = selectedItem;
			selectedItem = null;
			item.GetComponent<DefaultInfo>().IsTouchAble = false;
			item.transform.DOLocalMove(new Vector3(-0.35f, -2.06f, 0f), 0.5f).OnComplete(delegate
			{
				item.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
				for (int k = 0; k < item.transform.childCount; k++)
				{
					GameObject gameObject = item.transform.GetChild(k).gameObject;
					gameObject.GetComponent<SpriteRenderer>().sortingLayerName = item.GetComponent<SpriteRenderer>().sortingLayerName;
				}
				// The Cake child gets sorting order 8 within the Default layer. It then rises to
				// local y 0.62 over 0.2 s and jumps to local (5.03, 1.74), leaving the shape's
				// other children behind.
				item.transform.Find("Cake").gameObject.GetComponent<SpriteRenderer>().sortingOrder = 8;
				item.transform.Find("Cake").transform.DOLocalMoveY(0.62f, 0.2f).OnComplete(delegate
				{
					item.transform.Find("Cake").transform.DOLocalJump(new Vector3(5.03f, 1.74f, 0f), 0.7f, 1, 1f);
				});
				item.GetComponent<DefaultInfo>().DefaultPos = new Vector3(-0.25f, -1.85f, 0f);
				// This flag makes the next door close show BtnNext instead of baking again.
				item.GetComponent<DefaultInfo>().IsPlaceOnDummy = true;
				Hand.transform.DOKill();
				Hand.SetActive(value: true);
				Hand.transform.localScale = new Vector3(1f, 1f, 1f);
				Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
				Hand.transform.localPosition = new Vector3(-2.2f, 1.95f, 0f);
				OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = true;
			});
		}
	}

	public void Touch_Ended()
	{
		if (!(selectedItem != null))
		{
			return;
		}
		// Local copy for the callback, because selectedItem is cleared below before the 0.4 s
		// return tween ends.
		GameObject item = selectedItem;
		item.GetComponent<DefaultInfo>().IsTouchAble = false;
		item.transform.DOLocalMove(item.GetComponent<DefaultInfo>().DefaultPos, 0.4f).SetEase(Ease.Linear).OnComplete(delegate
		{
			item.GetComponent<DefaultInfo>().IsTouchAble = true;
			item.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
			for (int i = 0; i < item.transform.childCount; i++)
			{
				GameObject gameObject = item.transform.GetChild(i).gameObject;
				gameObject.GetComponent<SpriteRenderer>().sortingLayerName = item.GetComponent<SpriteRenderer>().sortingLayerName;
			}
			// The hand's spot depends on progress: (-2.64, -0.66) before baking, (1.25, 1.53)
			// after.
			if (!item.GetComponent<DefaultInfo>().IsDone)
			{
				Hand.transform.DOKill();
				Hand.SetActive(value: true);
				Hand.transform.localScale = new Vector3(1f, 1f, 1f);
				Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
				Hand.transform.localPosition = new Vector3(-2.64f, -0.66f, 0f);
			}
			else if (item.GetComponent<DefaultInfo>().IsDone)
			{
				Hand.transform.DOKill();
				Hand.SetActive(value: true);
				Hand.transform.localScale = new Vector3(1f, 1f, 1f);
				Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
				Hand.transform.localPosition = new Vector3(1.25f, 1.53f, 0f);
			}
		});
		// Cleared right away, ending the drag; IsTouchAble stays false until the shape is back,
		// so a new touch cannot grab it while it is still returning.
		selectedItem = null;
	}

	/// <summary>
	/// The bake timer starts when the door closes on an unbaked shape. The Incremental loop adds 30
	/// degrees to the oven button's rotation every 0.3 s until the 6-second wait ends. Then the
	/// door becomes touchable, so the next tap reopens it, the spin is killed and the hand
	/// reappears at (1.47, 1.88).
	/// </summary>
	private IEnumerator WaitingForBake(GameObject shape)
	{
		SoundManager.instance.Play_OvenTimer();
		GameObject OvenButton = Oven.transform.Find("OvenButton").gameObject;
		OvenButton.transform.DOLocalRotate(new Vector3(0f, 0f, 30f), 0.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
		yield return new WaitForSeconds(6f);
		SoundManager.instance.Play_Ready();
		OvenDoor.GetComponent<DefaultInfo>().IsTouchAble = true;
		OvenButton.transform.DOKill();
		Hand.transform.DOKill();
		Hand.SetActive(value: true);
		Hand.transform.localScale = new Vector3(1f, 1f, 1f);
		Hand.transform.DOScale(1.1f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		Hand.transform.localPosition = new Vector3(1.47f, 1.88f, 0f);
	}

	private void Update()
	{
		// Only the first touch is read; other fingers are ignored.
		if (Input.touchCount == 0)
		{
			return;
		}
		if (Input.GetTouch(0).phase == TouchPhase.Began)
		{
			// ScreenToWorldPoint's Vector3 is stored in a Vector2, dropping z. Later bounds checks
			// and position writes therefore use z = 0.
			position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
			Touch_Began();
		}
		if (Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			position = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y));
			// The lift applies only on Moved, so an item grabbed at the touch point jumps up on
			// the first move. For example, a touch at (1, 2) places it at (1, 2), and a move to
			// the same point places it at (1, 2.6).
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

	public void BtnNext_Click()
	{
		// Shows an interstitial ad, then loads Scene9.
		SoundManager.instance.Play_BtnClick();
		BricksAdMob.instance.showInterstitialAd();
		SceneManager.LoadScene("Scene9");
	}
}
