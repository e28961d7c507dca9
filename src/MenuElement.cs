/*
 * Base menu entry that fills its title, icon and lock visuals from a CustomisableItem. It calls
 * the overridable Select when its button is released with input that counts as a click. Subclasses
 * call Init to bind an item and then react in Select.
 */
using UnityEngine;

public class MenuElement : MonoBehaviour
{
	
	public GeekSprite background;
	public GeekSprite image;
	public GameObject padlock;
	public tk2dTextMesh titleLabel;
	public tk2dTextMesh unlockLabel;
	public UICurrencyText costLabel;
	public InputElement inputButton;
	
	public CustomisableItem item;
	public bool isHighlighted = false;
	
	void OnEnable()
	{
		inputButton.inputAction += OnInputAction;
	}
	
	void OnDisable()
	{
		inputButton.inputAction -= OnInputAction;
	}
	
	protected void Init(CustomisableItem item)
	{
		this.item = item;
		
		titleLabel.text = item.name.ToUpper();
		titleLabel.Commit();

		image.SwapSprite(new GeekSpriteReference(item.iconManager, item.icon));
		
		UpdateLockedState();
	}
	
	public void UpdateLockedState()
	{
		if (item.isLocked) {

			// The label shows unlockLevel minus 210 plus 1, so an unlockLevel of 212 reads "LEVEL
			// 3".
			unlockLabel.text = "LEVEL " + (item.unlockLevel - 210 + 1);
			unlockLabel.Commit ();

			background.config.color = Color.gray;
			background.UpdateColors();
			image.config.color = Color.gray;
			image.UpdateColors();
		}else{
			
			// An unlocked item loses its cost label, padlock and unlock label for good, and its
			// colours return to white.
			GameObject.Destroy(costLabel.gameObject);
			GameObject.Destroy(padlock);
			
			background.config.color = Color.white;
			background.UpdateColors();
			image.config.color = Color.white;
			image.UpdateColors();

			GameObject.Destroy(unlockLabel.gameObject);
		}
	}
	
	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP){
			if (input.IsConsideredClick()) {
				Select();
			}
		}
	}
	
	protected virtual void Select()
	{
	}
	
}
