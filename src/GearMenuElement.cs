/*
 * Shows one gear item as a row in the gear list. GearUpMenu creates the row through InitDisplay,
 * which sets the row's locked, equipped and upgrade-level visuals, and the row passes a selection
 * back to that menu. Highlight and Unhighlight swap the title and background colours, and
 * Unhighlight restores the colours captured in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class GearMenuElement : MenuElement
{
    GearUpMenu parent;

    public List<GeekSprite> upgradePanels;
    public GameObject equippedLabel;

    Color origTextColor;
    Color[] origBackgroundColors;

    /// <summary>
    /// Captures the prefab's colours once, before any highlight, so that Unhighlight can restore
    /// them later.
    /// </summary>
    void Awake()
    {
        if(titleLabel != null)
            origTextColor = titleLabel.color;
        if(background != null)
            origBackgroundColors = background.config.colors;
    }

    public void InitDisplay(GearUpMenu parent, AttachableItem item)
    {
        this.parent = parent;

        UpdateUpgradeState(item);
        Init(item);
    }

    public void UpdateUpgradeState(AttachableItem item)
    {
        if(unlockLabel != null)
            unlockLabel.gameObject.SetActive(item.isLocked);
        equippedLabel.SetActive(item.isEquipped);

        background.UpdateColors();

        for (int i = 0; i < upgradePanels.Count; i++)
        {
            GeekSprite upgradePanel = upgradePanels[i];

            if(item.isLocked)
            {
                upgradePanel.gameObject.SetActive(false);
            }
            else
            {
                upgradePanel.gameObject.SetActive(true);
                // The level is the last digit of the upgrade level id. With id 23 the level is 3,
                // so panels 0 to 3 get the full sprite.
                int level = item.upgradeLevel.id % 10;
                if(level >= i)
                {
                    upgradePanel.SwapSprite(new GeekSpriteReference("SpriteManager", "UpgradePanelFull"));
                }
            }
        }
    }

    protected override void Select()
    {
        // Hands the base class's item to the GearUpMenu given in InitDisplay, which opens its info
        // panel for that item.
        parent.OnSelect(item);
    }

    public void Highlight()
    {
        isHighlighted = true;
        titleLabel.color = Color.white;
        titleLabel.Commit();
        Color c = new Color(1.0f, 0.8f, 0.8f, 1.0f);
        background.config.colors = new Color[] { c, c, c, c };
        background.UpdateColors();
    }

    public void Unhighlight()
    {
        isHighlighted = false;
        titleLabel.color = origTextColor;
        titleLabel.Commit();
        background.config.colors = origBackgroundColors;
        background.UpdateColors();
    }
}
