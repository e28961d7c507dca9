/*
 * Runs the row of gear-category buttons for GearUpMenu. While enabled, it listens to each button's
 * input and badges each button with the number of unlocked items of its type. When a button is
 * selected, the others are deselected and GearUpMenu redraws its list for that type. Highlight,
 * Unhighlight and NavigateItems give step-by-step navigation over the same buttons and remember
 * the last highlighted index.
 */
using UnityEngine;
using System.Collections.Generic;

public class GearTypeMenu : MonoBehaviour
{
    public GearUpMenu parent;
    public List<GearTypeButton> buttons;

    /// <summary>
    /// Index of the button last highlighted by NavigateItems. The value -1 means none yet, so
    /// Highlight falls back to the first button.
    /// </summary>
    private int lastHighlighted = -1;

    void OnEnable()
    {
        foreach (GearTypeButton button in buttons)
        {
            button.inputElement.inputAction += OnInputAction;
        }


        List<AttachableItem> unlocked = GameSettingsStore.GetInstance().unlockedItems;
        // Counts the unlocked items that match each button's type. With three matches the star
        // shows "3". A zero count leaves the star as it was.
        foreach (GearTypeButton button in buttons)
        {
            int count = 0;
            foreach (AttachableItem item in unlocked)
            {
                if (button.itemType == item.itemType)
                    count++;
            }

            if (count > 0)
            {
                button.star.gameObject.SetActive(true);
                button.starLabel.text = "" + count;
                button.starLabel.Commit();
            }
        }
    }

    void OnDisable()
    {
        foreach (GearTypeButton button in buttons)
        {
            button.inputElement.inputAction -= OnInputAction;
        }
    }

    private void OnInputAction(InputElement element, InputElement.InputAction action, IInput input)
    {
        // Only the UP action selects a button; other actions are ignored.
        if(action == InputElement.InputAction.UP)
        {
            foreach (GearTypeButton button in buttons)
            {
                if (button.inputElement == element)
                {
                    Select(button);
                    break;
                }
            }
        }
    }

    public void Select(GearTypeButton selectedButton)
    {
        foreach (GearTypeButton button in buttons)
        {
            button.OnDeselect();
        }

        // Selecting a type hides the star that shows its unlocked-item count.
        selectedButton.star.gameObject.SetActive(false);
        selectedButton.OnSelect();
        parent.SelectGearType(selectedButton.itemType);
    }

    public void Highlight()
    {
        if(lastHighlighted == -1)
        {
            buttons[0].Highlight();
        }
        else
        {
            buttons[lastHighlighted].Highlight();
        }
    }

    public void Unhighlight()
    {
        foreach (GearTypeButton button in buttons)
        {
            if (button.isHighlighted)
            {
                button.Unhighlight();
            }
        }
    }

    public bool NavigateItems(int direction)
    {
        int buttonCount = buttons.Count;
        for (int i = 0; i < buttonCount; i++)
        {
            GearTypeButton currentItem = buttons[i];
            if (currentItem.isHighlighted)
            {
                // The current button loses its highlight before the target is checked. So a false
                // return leaves no button highlighted.
                currentItem.Unhighlight();
                int newItem = i + direction;
                if (newItem >= 0 && newItem < buttonCount)
                {
                    if (buttons[newItem].gameObject.activeInHierarchy)
                    {
                        buttons[newItem].Highlight();
                        lastHighlighted = newItem;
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
