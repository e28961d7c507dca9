/*
 * Shows the character's health as a whole number. Each time health rises, the icon's target
 * rotation grows by two full turns, and the icon eases toward that target every frame.
 */
using UnityEngine;

public class HealthInfo : MonoBehaviour
{
    public Character character;
    public GameObject icon;
    public tk2dTextMesh textLabel;


    private float targetYRot, currentYRot;
    private int currentHealthInc;
    private float previousHealth;

    private void OnEnable()
	{
        character.onChangedHealth += HandleCharacteronChangedHealth;
        // Called once on enable so the label is correct before any change arrives; the icon
        // does not spin for it.
        previousHealth = character.GetHealth();
        HandleCharacteronChangedHealth(character.GetHealth());
	}

	private void OnDisable()
	{
        character.onChangedHealth -= HandleCharacteronChangedHealth;
    }

    private void HandleCharacteronChangedHealth(float health)
    {
        if (health > previousHealth)
        {
            // Each rise adds 4 half-turns, or 720 degrees, to the target. A fall or an equal value
            // changes only the label.
            currentHealthInc += 4;
        }
        previousHealth = health;
        targetYRot = currentHealthInc * 180.0f;     
        textLabel.text = "" + (int)health;
        textLabel.Commit();
    }

	void Update() 
	{
        // Moves a tenth of the remaining angle each frame. Going from 0 toward 720, the first
        // frame gives 72 and the next gives 136.8.
        currentYRot += (targetYRot - currentYRot) / 10.0f;

        Vector3 rotation = icon.transform.rotation.eulerAngles;
        rotation.y = currentYRot;
        icon.transform.rotation = Quaternion.Euler(rotation);
	}
}
