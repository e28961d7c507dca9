using System;
using UnityEngine;

[Serializable]
public class WearableItem : AttachableItem
{
    /// <summary>
    /// the identifier of the texture to apply to anything that fits this WearableItem
    /// </summary>
    [HideInInspector]
    public int textureId;

    /// <summary>
    /// the name of the texture to apply to anything that fits this WearableItem
    /// </summary>
    [HideInInspector]
    public string textureName;

    /// <summary>
    /// Nothing in this class reads the flags and values below; they are only carried on the item.
    /// </summary>
    public bool isTextureLo = false;

    /// <summary>
    /// the position of the item atlas to read for our uv swap
    /// </summary>
    public Vector2 coords;

    /// <summary>
    /// the tint/colour to apply to our material while wearing this WearableItem
    /// </summary>
    public Color colour;

    /// <summary>
    /// Separate from orderWeight, which is what Populate sets from the override weight.
    /// </summary>
    public int weight;

    /// <summary>
    /// whether or not to hide the left eye behind this design (helmets only)
    /// </summary>
    public bool isHideLeftEye = false;

    /// <summary>
    /// whether or not to hide the right eye behind this design (helmets only)
    /// </summary>
    public bool isHideRightEye = false;

    /// <summary>
    /// whether or not to hide the mouth behind this design (helmets only)
    /// </summary>
    public bool isHideMouth = false;

    public WearableItem()
    {
    }
}
