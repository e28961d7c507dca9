/*
 * Side panel that shows one customisable item's details and lets the player buy, equip or upgrade
 * it, or watch a video for it. Open stores the item, fills the labels, slides the panel out and
 * starts a video inventory check, whose result comes back through the static inventory event.
 * Close slides the panel back and returns the menu selector to the item list. UpdatePurchasedState
 * redraws buttons and stats from the item's locked, equipped and upgrade state, and it runs again
 * after each purchase, equip or store purchase. Handlers are attached in OnEnable and detached in
 * OnDisable, and Open and Close use the slide positions that Start records.
 */
using System;
using UnityEngine;

public class GearInfoPanel : MonoBehaviour
{
    public GearInfoPanel()
    {
    }

    private void OnDisable()
    {
        // Each subscription made in OnEnable is removed here. The store and video events are
        // static, so without this they would keep calling a disabled panel.
        this.closeButton.inputElement.inputAction -= new InputElement.OnInputAction(this.OnInputAction);
        this.buySelectButton.inputElement.inputAction -= new InputElement.OnInputAction(this.OnInputAction);
        this.watchVideoButton.inputElement.inputAction -= new InputElement.OnInputAction(this.OnInputAction);
        StoreManager.OnPurchaseSuccess -= new Action<StorePurchase>(this.HandleProductPurchaseSuccess);
        VideoInventory.onInventoryUpdated -= new Action<System.Collections.Generic.List<VideoProvider>>(this.OnVideoInventoryUpdated);
    }

    private void OnEnable()
    {
        this.closeButton.inputElement.inputAction += new InputElement.OnInputAction(this.OnInputAction);
        this.buySelectButton.inputElement.inputAction += new InputElement.OnInputAction(this.OnInputAction);
        this.watchVideoButton.inputElement.inputAction += new InputElement.OnInputAction(this.OnInputAction);
        VideoInventory.onInventoryUpdated += new Action<System.Collections.Generic.List<VideoProvider>>(this.OnVideoInventoryUpdated);
        StoreManager.OnPurchaseSuccess += new Action<StorePurchase>(this.HandleProductPurchaseSuccess);
    }

    /// <summary>
    /// Runs for every successful store purchase, whatever was bought, and refreshes the shown
    /// item's state.
    /// </summary>
    private void HandleProductPurchaseSuccess(StorePurchase purchase)
    {
        // The panel is enabled with the gear menu, before any item has opened it.
        if (this.item != null)
        {
            this.UpdatePurchasedState();
        }
    }

    /// <summary>
    /// Moves the highlight between the two buttons. A direction of 1 moves it to the buy button
    /// only when that button is visible, and -1 clears both and highlights close. Any other value
    /// changes nothing, and the method always returns true.
    /// </summary>
    public bool NavigateItems(int direction)
    {
        if (direction == 1)
        {
            if (this.buySelectButton.gameObject.activeInHierarchy)
            {
                this.closeButton.Unhighlight();
                this.buySelectButton.Highlight();
            }
        }
        else if (direction == -1)
        {
            this.Unhighlight();
            this.closeButton.Highlight();
        }
        return true;
    }

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        // Only the UP action triggers a button, and every other action is ignored.
        if (action != InputElement.InputAction.UP)
        {
            return;
        }
        if (target == this.closeButton.inputElement)
        {
            this.Close();
        }
        else if (target == this.buySelectButton.inputElement)
        {
            this.ActivateBuyButton();
        }
        else if (target == this.watchVideoButton.inputElement)
        {
            this.DoWatchVideo();
        }
    }

    private void OnVideoInventoryUpdated(System.Collections.Generic.List<VideoProvider> results)
    {
        Debug.Log("OnVideoInventoryUpdated - results.Count:" + results.Count);
        // The video button shows only when some provider has a video, the item still has an
        // upgrade level left, video upgrades are enabled in settings and the item is unlocked.
        this.watchVideoButton.gameObject.SetActive(results.Count > 0 && this.item.GetNextUpgradeLevel() != null && GameSettings.instance.definition.videoUpgrades && !this.item.isLocked);
    }

    public void Open(CustomisableItem item)
    {
        this.isOpen = true;
        this.item = item;
        this.titleLabel.text = item.name.ToUpper();
        this.titleLabel.Commit();
        // Items without cost entries leave the label as it was. UpdatePurchasedState below
        // replaces the value with the next upgrade cost whenever one exists.
        if (item.costs.Length > 0)
        {
            this.costLabel.UpdateValue(item.costs[0].val);
        }
        this.descriptionLabel.UpdateText(item.description.ToUpper());
        this.image.SwapSprite(new GeekSpriteReference(item.iconManager, item.icon));
        // The video button starts hidden and can only be shown once OnVideoInventoryUpdated
        // reports the results of the check started at the end of this method.
        this.watchVideoButton.gameObject.SetActive(false);
        this.noVideos.gameObject.SetActive(GameSettings.instance.definition.videoUpgrades);
        this.UpdatePurchasedState();
        GlobalSoundManager.GetInstance().PlayClip(this.openClip, 0.5f);
        // Slides the panel to the open position recorded in Start over 0.3 seconds.
        iTween.MoveTo(base.gameObject, iTween.Hash(new object[] { "x", this.panelOutPosX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo }));
        if (GameSettings.instance.definition.videoUpgrades)
        {
            // Every provider is tagged with the "Upgrades" location. The first reads zones[0], so
            // at least one zone must be configured. CheckForInventory answers later through
            // VideoInventory.onInventoryUpdated.
            System.Collections.Generic.List<VideoProvider> videoProviders = new System.Collections.Generic.List<VideoProvider>()
            {
                new AdColonyVideoProvider()
                {
                    location = "Upgrades",
                    zoneId = GameSettings.instance.buildSettings.adColony.zones[0]
                }
            };
            videoProviders.Add(new FlurryVideoProvider()
            {
                location = "Upgrades",
                videoType = GameSettings.instance.definition.flurryVideoType,
                currency = "Coins",
                reward = 50
            });
            videoProviders.Add(new VungleVideoProvider()
            {
                location = "Upgrades",
                name = GameSettings.instance.definition.vungleVideoType,
                currency = "Coins",
                reward = 50
            });
            videoProviders.Add(new TapjoyVideoProvider()
            {
                location = "Upgrades",
                currency = GameManager.GetInstance().coins.tapjoyID2
            });
            VideoInventory.CheckForInventory(videoProviders);
        }
    }

    private void Start()
    {
        // The scene position is the open position, and the panel is then shifted 35 units left to
        // its closed position. For example, a panel placed at x = 100 rests at 65, and Open tweens
        // it back to 100.
        this.panelOutPosX = base.transform.localPosition.x;
        this.panelInPosX = this.panelOutPosX - 35f;
        base.transform.localPosition = new Vector3(this.panelInPosX, base.transform.localPosition.y, base.transform.localPosition.z);
    }

    public void Unhighlight()
    {
        if (this.buySelectButton.gameObject.activeInHierarchy)
        {
            this.buySelectButton.Unhighlight();
        }
        this.closeButton.Unhighlight();
    }

    public void Close()
    {
        // The close sound and the return to "ItemList" happen only when the panel was open, so a
        // second Close makes no sound. It still resets the prospective stats and tweens the panel
        // back.
        if (this.isOpen)
        {
            GlobalSoundManager.GetInstance().PlayClip(this.closeClip, 0.5f);
            this.menuSelector.ChangePoint("ItemList");
        }
        this.isOpen = false;
        GameManager.GetInstance().characterStats.ResetProspective();
        iTween.MoveTo(base.gameObject, iTween.Hash(new object[] { "x", this.panelInPosX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInExpo }));
    }

    /// <summary>
    /// Locked items are bought with coins, unlocked but unequipped items get an equip message, and
    /// equipped items buy their next upgrade. Both purchase paths open the store overlay when the
    /// player cannot afford the cost.
    /// </summary>
    private void ActivateBuyButton()
    {
        if (this.item.isLocked)
        {
            if (GameManager.GetInstance().CanAfford(this.item, ItemCostType.COINS))
            {
                if (GameManager.GetInstance().PurchaseItem(this.item, ItemCostType.COINS))
                {
                    this.UpdatePurchasedState();
                }
            }
            else
            {
                WindowManager2.GetInstance("Alerts").OpenWindowOverlay("StoreMenu");
            }
            return;
        }
        if (!this.item.isEquipped)
        {
            Messenger<AttachableItem>.postMessage(GameMessageType.OnEquipItem, this.item as AttachableItem);
            this.UpdatePurchasedState();
            return;
        }
        UpgradeLevel nextUpgradeLevel = this.item.GetNextUpgradeLevel();
        if (GameManager.GetInstance().CanAfford(nextUpgradeLevel.cost, ItemCostType.COINS))
        {
            if (GameManager.GetInstance().PurchaseUpgrade(nextUpgradeLevel.id, nextUpgradeLevel.cost))
            {
                // The item's own level advances only after GameManager accepts the purchase. The
                // panel is then redrawn, and the upgrade message carries the item id.
                this.item.Upgrade();
                this.UpdatePurchasedState();
                Messenger<int>.postMessage(GameMessageType.OnUpgradeItem, this.item.id);
            }
        }
        else
        {
            WindowManager2.GetInstance("Alerts").OpenWindowOverlay("StoreMenu");
        }
    }

    private void DoWatchVideo()
    {
        // The button stays visible only when PlayAvailableVideo returns true.
        this.watchVideoButton.gameObject.SetActive(VideoInventory.PlayAvailableVideo());
    }

    /// <summary>
    /// Redraws every state-dependent part of the panel from item, in order. The general visibility
    /// flags come first, the unlocked or locked branch then overrides some of them, and the final
    /// step either shows the next upgrade cost or hides the cost label.
    /// </summary>
    public void UpdatePurchasedState()
    {
        // The button reads UPGRADE for an equipped item and EQUIP otherwise.
        this.buySelectButton.mainText.text = (this.item.isEquipped ? "UPGRADE" : "EQUIP");
        this.buySelectButton.gameObject.SetActive((!this.item.isLocked ? true : !this.item.isEquipped));
        this.buySelectButton.mainText.Commit();
        // The cost label is shown only for an unlocked, equipped item, which is the UPGRADE case.
        this.costLabel.gameObject.SetActive((this.item.isLocked ? false : this.item.isEquipped));
        this.unlockMessageLabel.text = string.Concat("UNLOCKED AT LEVEL ", this.item.unlockLevel - 210 + 1);
        this.unlockMessageLabel.Commit();
        this.unlockMessageLabel.gameObject.SetActive(this.item.isLocked);
        this.buySelectButton.gameObject.SetActive(!this.item.isLocked);
        this.maxEquipInfo.SetActive(false);
        // The unlock-now buttons appear only for a locked item of the matching kind: weapons for
        // HandItem and armour for ClothingItem.
        this.unlockWeaponsNowButton.gameObject.SetActive((this.item is HandItem ? this.item.isLocked : false));
        this.unlockArmourNowButton.gameObject.SetActive((this.item is ClothingItem ? this.item.isLocked : false));
        if (!this.item.isLocked)
        {
            // Clothing fills all three stat labels. Hand items hide health and armour and show
            // their power bonus in the damage label.
            if (this.item is ClothingItem)
            {
                this.healthLabel.gameObject.SetActive(true);
                this.armourLabel.gameObject.SetActive(true);
                this.healthLabel.text = string.Concat("+", (this.item as ClothingItem).GetHealthBonus());
                this.healthLabel.Commit();
                this.armourLabel.text = string.Concat("+", (this.item as ClothingItem).GetArmourBonus());
                this.armourLabel.Commit();
                this.damageLabel.text = string.Concat("+", (this.item as ClothingItem).GetDamageBonus());
                this.damageLabel.Commit();
            }
            else if (this.item is HandItem)
            {
                this.healthLabel.gameObject.SetActive(false);
                this.armourLabel.gameObject.SetActive(false);
                this.damageLabel.text = string.Concat("+", (this.item as HandItem).GetPowerBonus());
                this.damageLabel.Commit();
            }
            // At the last upgrade level, neither the video button nor the no-video hint is shown.
            // An equipped item also swaps the buy button for the max-upgrade info.
            if (this.item.GetNextUpgradeLevel() == null)
            {
                this.watchVideoButton.gameObject.SetActive(false);
                this.noVideos.gameObject.SetActive(false);
                if (this.item.isEquipped)
                {
                    this.buySelectButton.gameObject.SetActive(false);
                    this.maxEquipInfo.SetActive(true);
                    int maxUpgradedItems = GameManager.GetInstance().wardrobe.GetMaxUpgradedItems();
                    // With tokensPerMultiplier 5 and 7 max-upgraded items, this label reads 5 - 7
                    // % 5 = 3 more. The number label below reads 7 / 5 + 2 = 3, using integer
                    // division.
                    this.nextMultiplierLabel.text = string.Concat((int)GameSettings.instance.definition.tokensPerMultiplier - maxUpgradedItems % (int)GameSettings.instance.definition.tokensPerMultiplier, " MORE        FOR");
                    this.nextMultiplierLabel.Commit();
                    this.nextMultiplierNumLabel.text = string.Empty + (Mathf.FloorToInt(maxUpgradedItems / (int)GameSettings.instance.definition.tokensPerMultiplier) + 2);
                    this.nextMultiplierNumLabel.Commit();
                }
            }
            // Posted for every unlocked item, whether or not it is equipped.
            Messenger<AttachableItem>.postMessage(GameMessageType.OnProspectiveEquipItem, this.item as AttachableItem);
        }
        else
        {
            // Locked items hide the video button and show "+ ?" in all three stat labels.
            this.watchVideoButton.gameObject.SetActive(false);
            this.healthLabel.text = "+ ?";
            this.healthLabel.Commit();
            this.armourLabel.text = "+ ?";
            this.armourLabel.Commit();
            this.damageLabel.text = "+ ?";
            this.damageLabel.Commit();
        }
        // Whenever a next upgrade exists, its cost becomes the cost label's value, and the label's
        // visibility stays as set above. At the last level the label is hidden.
        if (this.item.GetNextUpgradeLevel() != null)
        {
            this.costLabel.UpdateValue(this.item.GetNextUpgradeLevel().cost);
            return;
        }
        this.costLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Highlights the buy button when it is visible, and otherwise the close button.
    /// </summary>
    public void Highlight()
    {
        if (this.buySelectButton.gameObject.activeInHierarchy)
        {
            this.buySelectButton.Highlight();
            return;
        }
        this.closeButton.Highlight();
    }

    /// <summary>
    /// The buy button takes priority if both report highlighted. If neither is highlighted, nothing
    /// happens.
    /// </summary>
    public void Select()
    {
        if (this.buySelectButton.isHighlighted)
        {
            this.ActivateBuyButton();
            return;
        }
        if (this.closeButton.isHighlighted)
        {
            this.Close();
            return;
        }
    }

    public tk2dTextMesh titleLabel;

    public MultilineText descriptionLabel;

    public tk2dTextMesh promoLabel;

    public tk2dTextMesh healthLabel;

    public tk2dTextMesh armourLabel;

    public tk2dTextMesh damageLabel;

    public DefaultButton closeButton;

    public DefaultButton buySelectButton;

    public DefaultButton watchVideoButton;

    public GameObject unlockWeaponsNowButton;

    public GameObject unlockArmourNowButton;

    public GameObject noVideos;

    public UICurrencyText costLabel;

    public tk2dTextMesh unlockMessageLabel;

    public GeekSprite image;

    /// <summary>
    /// The closed x position, 35 units left of panelOutPosX. Start sets both, and they serve as the
    /// tween targets.
    /// </summary>
    private float panelInPosX;

    private float panelOutPosX;

    /// <summary>
    /// The item being shown. It is null until the first Open, which HandleProductPurchaseSuccess
    /// checks for.
    /// </summary>
    private CustomisableItem item;

    /// <summary>
    /// True between Open and Close. It controls whether Close plays the sound and changes the menu
    /// point.
    /// </summary>
    public bool isOpen;

    public GameObject maxEquipInfo;

    public tk2dTextMesh nextMultiplierLabel;

    public tk2dTextMesh nextMultiplierNumLabel;

    public GearUpMenuSelector menuSelector;

    public AudioClip openClip;

    public AudioClip closeClip;
}
