using UnityEngine;

/// <summary>
/// State of one draggable item, oven door or mould. The scene scripts read and set these fields;
/// values read before a script sets them come from the scene.
/// </summary>
public class DefaultInfo : MonoBehaviour
{
    public bool IsTouchAble;
    /// <summary>
    /// Where a released item goes back to, handed to DOLocalMove.
    /// </summary>
    public Vector3 DefaultPos;
    public string DefaultLayer;
    public Sprite EggBrokenSprite;
    public bool IsDoorOpen, IsDone, IsPlaceOnDummy;
}
