/*
 * Tracks the clothing, hand and backpack items the character has equipped, restoring them from
 * PlayerPrefs ids through the wardrobe and saving them back after each change. Every setter
 * ignores null and calls OnUpdated, which raises onUpdated and, once Init has finished, writes all
 * seven slot ids. Init must run before changes are persisted, and the getters return fresh lists
 * of only the occupied slots.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// this class represents the outfit that the current character is wearing
/// </summary>
public class Outfit
{

    public event System.Action onUpdated;

    /// <summary>
    /// stores the current items that this character has selected
    /// </summary>
    public ClothingItem headItem;

    /// <summary>
    /// stores the current items that this character has selected
    /// </summary>
    public ClothingItem torsoItem;

    /// <summary>
    /// stores the current items that this character has selected
    /// </summary>
    public ClothingItem armsItem;

    /// <summary>
    /// stores the current items that this character has selected
    /// </summary>
    public ClothingItem legsItem;

    public HandItem leftHandItem;

    public HandItem rightHandItem;

	public BackpackItem backpackItem;

    private bool isInited = false;

    /// <summary>
    /// init the character's outfit from previous session (or if the default has been set)
    /// </summary>
    public void Init()
    {
        // Missing keys read as -1; what the wardrobe returns for that id decides whether the slot
        // stays empty, since SetItem skips null.
        SetItem(GameManager.GetInstance().wardrobe.GetClothingItemById(PlayerPrefs.GetInt("head", -1)));
        SetItem(GameManager.GetInstance().wardrobe.GetClothingItemById(PlayerPrefs.GetInt("torso", -1)));
        SetItem(GameManager.GetInstance().wardrobe.GetClothingItemById(PlayerPrefs.GetInt("arms", -1)));
        SetItem(GameManager.GetInstance().wardrobe.GetClothingItemById(PlayerPrefs.GetInt("legs", -1)));

        SetHandItem(GameManager.GetInstance().wardrobe.GetHandItemById(PlayerPrefs.GetInt("lhand", -1)));
        SetHandItem(GameManager.GetInstance().wardrobe.GetHandItemById(PlayerPrefs.GetInt("rhand", -1)));

		SetBackpackItem(GameManager.GetInstance().wardrobe.GetBackpackItemById(PlayerPrefs.GetInt("backpack", -1)));

        // Set only after all slots are restored, because saving midway would write -1 for slots
        // not yet read back, for example torso right after head.
        isInited = true;
    }

    /// <summary>
    /// generic function to set an item on this character
    /// </summary>
    /// <param name="item"></param>
    public void SetItem(ClothingItem item)
    {
        if (item != null)
        {
            item.isEquipped = true;
            // The item's own type picks the slot, so the call order in Init does not matter; a
            // type outside the four body slots still gets isEquipped and an update but no slot.
            switch (item.itemType)
            {
                case ItemType.HEAD: headItem = item;
                    break;
                case ItemType.TORSO: torsoItem = item;
                    break;
                case ItemType.LEGS: legsItem = item;
                    break;
                case ItemType.ARMS: armsItem = item;
                    break;
            }

            OnUpdated();
        }
    }

    public void SetHandItem(HandItem item)
    {
        if (item != null)
        {
            // Only LEFT_HAND and RIGHT_HAND types are stored; any other type is marked and
            // announced but not kept.
            item.isEquipped = true;

            switch (item.itemType)
            {
                case ItemType.LEFT_HAND:
                    leftHandItem = item; break;
                case ItemType.RIGHT_HAND:
                    rightHandItem = item; break;
            }

            OnUpdated();
        }
    }

	public void SetBackpackItem(BackpackItem item)
	{
		if (item != null)
		{
			// Unlike the other setters, this one does not set the item's isEquipped flag.
			backpackItem = item;

			OnUpdated();
		}
	}

    /// <summary>
    /// Returns the body slots in head, torso, legs, arms order; hand and backpack items are left
    /// out.
    /// </summary>
    public List<WearableItem> GetAllWearableItems()
    {
        List<WearableItem> items = new List<WearableItem>();

        if (headItem != null)
        {
            items.Add(headItem);
        }

        if (torsoItem != null)
        {
            items.Add(torsoItem);
        }

        if (legsItem != null)
        {
            items.Add(legsItem);
        }

        if (armsItem != null)
        {
            items.Add(armsItem);
        }

        return items;
    }

    public List<HandItem> GetAddons()
    {
        List<HandItem> items = new List<HandItem>();

        if (leftHandItem != null)
        {
            items.Add(leftHandItem);
        }

        if (rightHandItem != null)
        {
            items.Add(rightHandItem);
        }

        return items;
    }

	public BackpackItem GetBackpack()
	{
		return backpackItem;
	}

    public void OnUpdated()
    {
        // Listeners run before the save, and during Init they fire once per restored non-null
        // item.
        if (onUpdated != null)
        {
            onUpdated();
        }

        if (isInited)
        {
            SetStore();
        }
    }

    /// <summary>
    /// The backpack slot does not count toward emptiness.
    /// </summary>
    public bool isEmpty
    {
        get
        {
            return (headItem == null && torsoItem == null && legsItem == null
                && armsItem == null && leftHandItem == null && rightHandItem == null);
        }
    }

    /// <summary>
    /// Clears the body and hand slots only, without calling OnUpdated, so listeners are not told
    /// and PlayerPrefs keep the old ids until the next change.
    /// </summary>
    public void Clear()
    {
        headItem = null;
        torsoItem = null;
        armsItem = null;
        legsItem = null;
        leftHandItem = null;
        rightHandItem = null;
    }

    private void SetStore()
    {
        PlayerPrefs.SetInt("head", (headItem != null) ? headItem.id : -1);
        PlayerPrefs.SetInt("torso", (torsoItem != null) ? torsoItem.id : -1);
        PlayerPrefs.SetInt("arms", (armsItem != null) ? armsItem.id : -1);
        PlayerPrefs.SetInt("legs", (legsItem != null) ? legsItem.id : -1);
        PlayerPrefs.SetInt("lhand", (leftHandItem != null) ? leftHandItem.id : -1);
        PlayerPrefs.SetInt("rhand", (rightHandItem != null) ? rightHandItem.id : -1);
        PlayerPrefs.SetInt("backpack", (backpackItem != null) ? backpackItem.id : -1);
    }
}
