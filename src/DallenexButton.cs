/*
 * Darkens every child GeekSprite while the attached InputElement is pressed and restores the
 * original colors on release or when the pointer leaves. The handler is added in OnEnable and
 * removed in OnDisable, and both color sets are built once in Start from the first sprite's
 * config.
 */
using UnityEngine;

[RequireComponent(typeof(InputElement))]
public class DallenexButton : MonoBehaviour {

    private GeekSprite[] cache;

    /// <summary>
    /// Filled on first use and never refreshed, so sprites added as children later are not
    /// recolored.
    /// </summary>
    private GeekSprite[] sprites {
        get {
            if(cache == null) {
                cache = GetComponentsInChildren<GeekSprite>();
                return cache;
            } else {
                return cache;
            }
        }
    }

    private Color[] defaultColors;
    private Color[] activeColors;

    void Start() {
        defaultColors = sprites[0].config.colors;
        // Halves all four components of the first four default colors, alpha included: (1,1,1,1)
        // becomes (0.5,0.5,0.5,0.5). Start needs at least one sprite whose config has four colors.
        activeColors = new Color[]{
            defaultColors[0] * 0.5f,
            defaultColors[1] * 0.5f,
            defaultColors[2] * 0.5f,
            defaultColors[3] * 0.5f,
        };
    }
    
    private InputElement inputElement {
        get {
            return GetComponent<InputElement>();
        }
    }

    void OnEnable() {
        inputElement.inputAction += HandleInputAction;
    }

    private void HandleInputAction( InputElement element, InputElement.InputAction action, IInput input ) {
        if( action == InputElement.InputAction.DOWN ) {
            // Set color uniformly across all sprites
            foreach( GeekSprite sprite in sprites ) {
                sprite.config.colors = activeColors;
                sprite.UpdateColors();
                // The 9-slice component is looked up on this object, not on the sprite, and is
                // rescaled after each sprite's colors change.
                GeekSprite9Slice slicer = GetComponent<GeekSprite9Slice>();
                if( slicer != null ) {
                    slicer.Rescale();
                }
            }
        } else if( action == InputElement.InputAction.UP || action == InputElement.InputAction.OUT ) {
            // Revert to normal
            foreach( GeekSprite sprite in sprites ) {
                sprite.config.colors = defaultColors;
                sprite.UpdateColors();
                GeekSprite9Slice slicer = GetComponent<GeekSprite9Slice>();
                if( slicer != null ) {
                    slicer.Rescale();
                }
            }
        }
    }

    void OnDisable() {
        inputElement.inputAction -= HandleInputAction;
    }
}
