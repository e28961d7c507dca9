/*
 * Drives the gear screen: a category row, a scrolling list of item rows for the chosen category,
 * an info panel and a coins panel. Start moves the panels off screen, ProcessOpen draws the list
 * and slides the panels in, and ProcessClose slides them out. Purchase, upgrade, equip and store
 * events and menu-selector choices reach handlers that are registered in Enable and removed in
 * Disable, and each handler refreshes the affected rows. DrawItems, Highlight and NavigateItems
 * share lastHighlighted and itemDispList to keep navigation and scrolling in step.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GearUpMenu : Window2
{
    public GameObject mainPanel;
    public GameObject rightPanel;

    public GearInfoPanel contentPanel;
    public GameObject coinsPanel;
    public StatsPanel statsPanel;

    public GameObject menuElementPrefab;
    public ScrollArea scrollArea;
    public GameObject itemContainer;
    public InputElement backButton;
    public InputElement nextButton;

    /// <summary>
    /// Local x positions that each panel slides between. "In" is its position in the scene; "Out"
    /// is the hidden position computed in Start.
    /// </summary>
    private float mainPanelInX, mainPanelOutX;
    private float rightPanelInX, rightPanelOutX;
    private float nextButtonInX, nextButtonOutX;
    private float coinsPanelInX, coinsPanelOutX;

    public tk2dTextMesh comingSoon;

    public MenuSelector menuSelector;
    public GearTypeMenu gearTypeMenu;
    public GearInfoPanel gearInfoPanel;

    public TokensInfo tokensInfo;

    public AudioClip purchaseClip;
    public AudioClip upgradeClip;

    /// <summary>
    /// Rows for the current category, in display order. DrawItems replaces this list on each
    /// redraw.
    /// </summary>
    List<GearMenuElement> itemDispList = new List<GearMenuElement>();
    ItemType selectedItemType = ItemType.LEFT_HAND;

    /// <summary>
    /// Index into itemDispList of the row last highlighted by navigation. The value -1 means none,
    /// and it is reset whenever the category changes.
    /// </summary>
    private int lastHighlighted = -1;

    protected override void Start()
    {
        // Each panel's scene position is taken as its on-screen position, and then the panel is
        // moved off screen. The main panel moves 37 units left, the right panel and next button 15
        // units right, and the coins panel 30 units right. AnimateIn later moves them back.
        mainPanelInX = mainPanel.transform.localPosition.x;
        mainPanelOutX = mainPanelInX - 37.0f;
        mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);

        rightPanelInX = rightPanel.transform.localPosition.x;
        rightPanelOutX = rightPanelInX + 15.0f;
        rightPanel.transform.localPosition = new Vector3(rightPanelOutX, rightPanel.transform.localPosition.y, rightPanel.transform.localPosition.z);

        nextButtonInX = nextButton.gameObject.transform.localPosition.x;
        nextButtonOutX = nextButtonInX + 15.0f;
        nextButton.gameObject.transform.localPosition = new Vector3(nextButtonOutX, nextButton.gameObject.transform.localPosition.y, nextButton.gameObject.transform.localPosition.z);
        
        coinsPanelInX = coinsPanel.transform.localPosition.x;
        coinsPanelOutX = coinsPanelInX + 30.0f;
        coinsPanel.transform.localPosition = new Vector3(coinsPanelOutX, coinsPanel.transform.localPosition.y, coinsPanel.transform.localPosition.z);

        comingSoon.gameObject.SetActive(false);

        // Game settings are refreshed on start only when secondsSinceLastUpdate is above 300.
        if (GameSettings.instance.secondsSinceLastUpdate > 300)
            GameSettings.instance.RefreshGameSettings();

        base.Start();
    }
    protected override void Enable()
    {
        backButton.inputAction += OnInputAction;
        nextButton.inputAction += OnInputAction;
        Messenger<int>.addListener(GameMessageType.OnPurchaseItem, OnPurchaseItem);
        Messenger<int>.addListener(GameMessageType.OnUpgradeItem, OnUpgradeItem);
        Messenger<AttachableItem>.addListener(GameMessageType.OnEquipItem, OnEquipItem);

        menuSelector.onSelectMenuItem += OnSelectMenuItem;

        StoreManager.OnPurchaseSuccess += HandleProductPurchaseSuccess;
    }
    protected override void Disable()
    {
        backButton.inputAction -= OnInputAction;
        nextButton.inputAction -= OnInputAction;
        Messenger<int>.removeListener(GameMessageType.OnPurchaseItem, OnPurchaseItem);
        Messenger<int>.removeListener(GameMessageType.OnUpgradeItem, OnUpgradeItem);
        Messenger<AttachableItem>.removeListener(GameMessageType.OnEquipItem, OnEquipItem);

        menuSelector.onSelectMenuItem -= OnSelectMenuItem;

        StoreManager.OnPurchaseSuccess -= HandleProductPurchaseSuccess;
    }

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.UP)
        {
            if (target == nextButton)
                DoNext();
            else if (target == backButton)
            {
                DoBack();
            }
        }
    }

    /// <summary>
    /// Receives the id of the selector point that was confirmed. For the GearType and ItemList
    /// points, it also moves the selector on to the next point.
    /// </summary>
    private void OnSelectMenuItem(string itemId)
    {
        switch (itemId)
        {
            case "Back":
                DoBack();
                break;
            case "Next":
                DoNext();
                break;
            case "GearType":
                foreach (GearTypeButton gearTypeButton in gearTypeMenu.buttons)
                {
                    if (gearTypeButton.isHighlighted)
                    {
                        // Clears the row memory before the category changes, because the list is
                        // redrawn and old indexes would no longer match.
                        lastHighlighted = -1;
                        gearTypeMenu.Select(gearTypeButton);
                        menuSelector.ChangePoint("ItemList");
                        break;
                    }
                }
                break;
            // Opens the info panel for the highlighted row and moves the selector to the main
            // panel. If no row is highlighted, nothing happens.
            case "ItemList":
                foreach (GearMenuElement gearMenuElement in itemDispList)
                {
                    if (gearMenuElement.isHighlighted)
                    {
                        OnSelect(gearMenuElement.item);
                        menuSelector.ChangePoint("MainPanel");
                        break;
                    }
                }
                break;
            case "MainPanel":
                gearInfoPanel.Select();
                break;
            case "MainPanelClose":
                gearInfoPanel.Close();
                break;
            case "Coins":
                WindowManager2.GetInstance("Alerts").OpenWindowOverlay("StoreMenu");
                break;
        }
    }

    /// <summary>
    /// Scrolls by the row's position as a fraction of the row count. The 3rd of 10 rows gives 2/10
    /// = 0.2.
    /// </summary>
    private void CheckScrollPos(GearMenuElement itemDisp)
    {
        int itemOrder = 0;
        foreach (GearMenuElement menuElement in itemDispList)
        {
            if (menuElement == itemDisp)
                break;
            itemOrder++;
        }
        scrollArea.ScrollToVertical((float)itemOrder / itemDispList.Count);
    }
    
    private void DoNext()
    {
        WindowManager2.GetInstance().isUnloading = true;
        WindowManager2.GetInstance().OpenWindow("CanyonMenu3");
    }

    /// <summary>
    /// If the info panel is open, back only closes it. A second back then opens the main menu.
    /// </summary>
    private void DoBack()
    {
        if(contentPanel.isOpen)
        {
            contentPanel.Close();
        }
        else
        {
            WindowManager2.GetInstance().OpenWindow("MainMenu");
        }
    }

    /// <summary>
    /// A store purchase is not tied to an item id here, so the locked and upgrade visuals of every
    /// row are refreshed.
    /// </summary>
    private void HandleProductPurchaseSuccess(StorePurchase purchase)
    {
        foreach (GearMenuElement itemDisp in itemDispList)
        {
            itemDisp.UpdateLockedState();
            itemDisp.UpdateUpgradeState(itemDisp.item as AttachableItem);
        }
    }

    private void OnPurchaseItem(int itemId)
    {
        GlobalSoundManager.GetInstance().PlayClip(purchaseClip);

        foreach (GearMenuElement itemDisp in itemDispList)
        {
            if (itemDisp.item.id == itemId )
            {
                itemDisp.UpdateLockedState();
            }
        }
    }
    private void OnUpgradeItem(int itemId)
    {
        GlobalSoundManager.GetInstance().PlayClip(upgradeClip);

        foreach (GearMenuElement itemDisp in itemDispList)
        {
            if (itemDisp.item.id == itemId)
            {
                itemDisp.UpdateUpgradeState(itemDisp.item as AttachableItem);

                // The event is tracked only when GetRawplotItem reports a definition for
                // Gear_UpgradeItem. It carries the item id, the level digit (upgrade level id 23
                // gives "3") and the item name.
                RawplotItem rawplotItem = new RawplotItem();
                if (GameSettings.instance.definition.GetRawplotItem(ref rawplotItem, "Gear_UpgradeItem"))
                {
                    rawplotItem.stringParamOne = itemDisp.item.id.ToString();
                    rawplotItem.intParamOne = (itemDisp.item.upgradeLevel.id % 10).ToString();
                    rawplotItem.stringParamTwo = itemDisp.item.name;
                    Rawplot.Track(rawplotItem);
                }
            }
        }

        // The tokens info is shown once GetMaxUpgradedItems reports more than zero. It is not
        // hidden again here.
        if (GameManager.GetInstance().wardrobe.GetMaxUpgradedItems() > 0)
        {
            tokensInfo.gameObject.SetActive(true);
        }
    }
    private void OnEquipItem(AttachableItem item)
    {
        RawplotItem rawplotItem = new RawplotItem();
        if (GameSettings.instance.definition.GetRawplotItem(ref rawplotItem, "Gear_EquipItem"))
        {
            rawplotItem.stringParamOne = item.id.ToString();
            rawplotItem.stringParamTwo = item.name;
            Rawplot.Track(rawplotItem);
        }

        // Every row is refreshed, not only the equipped item's, so each row's equipped label
        // follows its own item's isEquipped.
        foreach (GearMenuElement itemDisp in itemDispList)
        {
            itemDisp.UpdateUpgradeState(itemDisp.item as AttachableItem);
        }
    }

    public void OnSelect(CustomisableItem item)
    {
        // The info panel opens only when the Alerts window manager has no current window.
        if (WindowManager2.GetInstance("Alerts").currentWindow == null)
        {
            contentPanel.Open(item);
        }
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        DrawItems();
        yield return StartCoroutine(AnimateIn());
    }

    public void SelectGearType(ItemType itemType)
    {
        selectedItemType = itemType;
        lastHighlighted = -1;
        comingSoon.gameObject.SetActive(itemType == ItemType.JETPACK);
        // Closes the info panel for the previous type and unloads unused assets, then redraws the
        // list.
        contentPanel.Close();

        Resources.UnloadUnusedAssets();
        DrawItems();
    }

    private void ClearDispItems()
    {
        foreach (GearMenuElement itemDisp in itemDispList)
        {
            // Destroy removes the objects at the end of the frame. DrawItems then replaces the
            // list itself.
            Destroy(itemDisp.gameObject);
        }
    }

    /// <summary>
    /// Rebuilds the list for selectedItemType. Items are sorted, items with expiration 1 are
    /// skipped, and each shown item gets a row 9 units below the previous one. With 12 shown rows,
    /// itemDispY ends at -108, so the content height is 108 times the scroll area's world y scale
    /// and content y is minus that height.
    /// </summary>
    private void DrawItems()
    {
        ClearDispItems();

        float dispHeight = 9.0f;

        float itemDispInit = 0.0f;
        float itemDispY = 0.0f;

        int selectedIndex = 0;
        int itemDispIndex = 0;

        List<AttachableItem> items = GameManager.GetInstance().wardrobe.GetItems(selectedItemType);
        itemDispList = new List<GearMenuElement>();
        OrderItems(items);
        foreach (AttachableItem item in items)
        {
            bool show = true;
            if (item.expiration == 1)
            {
                show = false;
            }
            if (show)
            {
                if (item.isEquipped)
                {
                    // Records the equipped item's position among the shown rows. If several items
                    // are equipped, the last one wins.
                    selectedIndex = itemDispIndex;
                }

                GameObject menuObject = Instantiate(menuElementPrefab) as GameObject;
                menuObject.transform.parent = itemContainer.transform;
                menuObject.transform.localPosition = new Vector3(itemDispInit, itemDispY, 0.0f);
                menuObject.transform.localScale = (menuElementPrefab.transform.localScale);
                GearMenuElement itemDisp = menuObject.GetComponent<GearMenuElement>();
                itemDispList.Add(itemDisp);
                itemDisp.InitDisplay(this, item);

                itemDispY -= dispHeight;
                itemDispIndex++;
            }
        }

        //now set the total height of the item list
        scrollArea.contentExtents.height = -(itemDispY) * scrollArea.transform.lossyScale.y;
        scrollArea.contentExtents.y = -(scrollArea.contentExtents.height);



        // Scrolls toward the equipped row. Indexes 1 to 3 stay at the top, 4 to 7 use 4/(rows+1),
        // and later ones use 6/(rows+1). With 12 rows and index 5, that is 4/13, about 0.31. Index
        // 0 leaves the scroll position unchanged.
        if (selectedIndex > 0)
        {
            if (selectedIndex <= 3)
                scrollArea.ScrollToVertical(0);
            else if (selectedIndex <= 7)
                scrollArea.ScrollToVertical(4.0f / (1 + itemDispIndex));
            else
                scrollArea.ScrollToVertical(6.0f / (1 + itemDispIndex));
        }
    }

    /// <summary>
    /// Sorts in place by ascending orderWeight, with ties broken by ascending id. Items with
    /// weights 2, 1, 1 and ids 7, 9, 4 come out in id order 4, 9, 7.
    /// </summary>
    void OrderItems(System.Collections.Generic.List<AttachableItem> items)
    {
        items.Sort(delegate(AttachableItem o1, AttachableItem o2)
        {
            if (o1.orderWeight == o2.orderWeight)
                return o1.id.CompareTo(o2.id);
            else
                return o1.orderWeight.CompareTo(o2.orderWeight);
        });
    }

    protected IEnumerator AnimateIn()
    {
        if (GameManager.GetInstance().wardrobe.GetMaxUpgradedItems() > 0)
        {
            tokensInfo.gameObject.SetActive(true);
        }

        // All four tweens last 0.3 seconds, so the loop below waits only on the main panel.
        // OnOpenComplete runs as soon as the tweens start, not when they end.
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(rightPanel, iTween.Hash("x", rightPanelInX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(nextButton.gameObject, iTween.Hash("x", nextButtonInX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(coinsPanel, iTween.Hash("x", coinsPanelInX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));

        OnOpenComplete();

        while (iTween.Count(mainPanel) > 0)
        {
            yield return null;
        }
    }

    protected override IEnumerator ProcessClose()
    {
        yield return StartCoroutine(AnimateOut());
    }

    protected IEnumerator AnimateOut()
    {
        // The info panel closes before the slide-out. OnCloseComplete runs only after the main
        // panel's tween has finished.
        contentPanel.Close();

        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInExpo));
        iTween.MoveTo(rightPanel, iTween.Hash("x", rightPanelOutX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInExpo));
        iTween.MoveTo(nextButton.gameObject, iTween.Hash("x", nextButtonOutX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInExpo));
        iTween.MoveTo(coinsPanel, iTween.Hash("x", coinsPanelOutX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInExpo));

        while (iTween.Count(mainPanel) > 0)
        {
            yield return null;
        }

        OnCloseComplete();
    }

    public void Highlight()
    {
        // Acts only while the menu selector is enabled. With no remembered row, it highlights the
        // first row, which needs a non-empty itemDispList. Otherwise it re-highlights the
        // remembered row and scrolls using the same bands as DrawItems.
        if (menuSelector.isEnabled)
        {
            Debug.Log("---lastHighlighted:" + lastHighlighted);
            if (lastHighlighted == -1)
            {
                itemDispList[0].Highlight();
                lastHighlighted = 0;
                scrollArea.ScrollToVertical(0);
            }
            else
            {
                itemDispList[lastHighlighted].Highlight();
                if (lastHighlighted <= 3)
                    scrollArea.ScrollToVertical(0);
                else if (lastHighlighted <= 7)
                    scrollArea.ScrollToVertical(4.0f / (1 + itemDispList.Count));
                else
                    scrollArea.ScrollToVertical(6.0f / (1 + itemDispList.Count));
            
            }
        }
    }

    public void Unhighlight()
    {
        Debug.Log("Unhighlight()");
        foreach (GearMenuElement itemDisp in itemDispList)
        {
            if (itemDisp.isHighlighted)
            {
                itemDisp.Unhighlight();
            }
        }
    }
    /// <summary>
    /// Moves the highlight from the highlighted row to the row direction places away and returns
    /// true. It returns false, keeping the current highlight, when no row is highlighted or the
    /// target row is out of range or inactive. The scroll bands match DrawItems, except that the
    /// middle band uses 3.5: index 5 of 12 rows gives 3.5/13, about 0.27.
    /// </summary>
    public bool NavigateItems(int direction)
    {
        int itemCount = itemDispList.Count;
        for (int i = 0; i < itemCount; i++)
        {
            GearMenuElement currentItem = itemDispList[i];
            if (currentItem.isHighlighted)
            {
                int newItem = i + direction;
                if (newItem >= 0 && newItem < itemCount)
                {
                    if (itemDispList[newItem].gameObject.activeInHierarchy)
                    {
                        currentItem.Unhighlight();
                        itemDispList[newItem].Highlight();
                        lastHighlighted = newItem;

                        scrollArea.softY = false;
                        if (newItem <= 3)
                            scrollArea.ScrollToVertical(0);
                        else if (newItem <= 7)
                            scrollArea.ScrollToVertical(3.5f / (1 + itemCount));
                        else
                            scrollArea.ScrollToVertical(6.0f / (1 + itemCount));
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
        }
        return false;
    }
}
