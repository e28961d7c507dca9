/*
 * One button for a gear category. It switches its background and icon colour between the selected
 * and deselected states, and tints the icon while it is highlighted.
 */
using UnityEngine;

public class GearTypeButton : MonoBehaviour
{
    public InputElement inputElement;
    public ItemType itemType;
    public GameObject background;
    public GeekSprite icon;
    public GeekSprite star;
    public tk2dTextMesh starLabel;

    [HideInInspector]
    public bool isHighlighted;

    Color[] origBackgroundColors;

    void Start()
    {
        if (background != null)
            origBackgroundColors = icon.config.colors;
    }

    public void OnSelect()
    {
        background.SetActive(true);
        icon.config.color = Color.white;
        icon.UpdateColors();

        // Plays the clip of an attached AudioSource, if there is one, through the global sound
        // manager.
        if (audio != null)
            GlobalSoundManager.GetInstance().PlayClip(audio.clip);
    }

    public void OnDeselect()
    {
        background.SetActive(false);
        icon.config.color = Color.grey;
        icon.UpdateColors();
    }

    public void Highlight()
    {
        isHighlighted = true;
        Color c = new Color(1.0f, 0.8f, 0.8f, 1.0f);
        icon.config.colors = new Color[] { c, c, c, c };
        icon.UpdateColors();
    }

    public void Unhighlight()
    {
        isHighlighted = false;
        // An inactive background means this button is not the selected one, so the stored colours
        // come back. A selected button keeps its white icon.
        if (!background.activeInHierarchy)
        {
            icon.config.colors = origBackgroundColors;
            icon.UpdateColors();
        }
        else
        {
            icon.config.color = Color.white;
            icon.UpdateColors();
        }
    }
}
