/*
 * Manages a column of side-menu buttons, each linked to a view type, plus a MenuSelector that
 * CreateMenu instantiates. CreateMenu must run before AddButton, because AddButton registers a
 * selector point for each button. AddButton also re-lays out the buttons. Enable and Disable
 * attach and detach the tap and selection handlers. A tap opens the button's view through the
 * overlay, with a timer that Update advances used to debounce taps. SetCurrent, UpdatePositions
 * and ShowOneButton restyle and reposition the buttons from the current view and the client's
 * login state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ZenroRa
{
	public class DallenexMenu
	{
		public enum ButtonType { ShowOnLogout, ShowOnLogin, ShowAlways, ShowOnlyOnSelf }

		private class Button
		{
			public InputElement inputElement;
			public Type target;
			public GeekSpriteReference sprite;
			public ButtonType type;

			private bool _enabled;
			public bool enabled
			{
				get
				{
					return this._enabled;
				}
			}

			public void SetEnabled(bool isEnabled)
			{
				this._enabled = isEnabled;
				this.inputElement.transform.Find("Icon").GetComponent<GeekSprite>().SwapSprite(this.sprite);

				Color[] colors = {
					new Color(0.16470589f, 0.16470589f, 0.16470589f, 1f),
					new Color(0.16470589f, 0.16470589f, 0.16470589f, 1f),
					new Color(0f, 0f, 0f, 1f),
					new Color(0f, 0f, 0f, 1f)
				};

				// Color addition works on every channel, so each value rises by 0.15: 0.1647
				// becomes about 0.3147, black becomes 0.15, and alpha goes from 1 to 1.15.
				Color[] onColors = {
					colors[0] + (Color.white * 0.15f),
					colors[1] + (Color.white * 0.15f),
					colors[2] + (Color.white * 0.15f),
					colors[3] + (Color.white * 0.15f)
				};

				// enabled reads the field set above, so the active button gets the darker set and
				// all others get the lighter set.
				this.inputElement.GetComponent<GeekSprite>().config.colors = enabled ? colors : onColors;
				this.inputElement.GetComponent<GeekSprite9Slice>().Rescale();
			}

			public void SetVisible(bool isVisible, float j)
			{
				// A hidden button is pushed far right rather than deactivated. The y position
				// drops 0.4 per slot, so j=0 gives 0.8038 and j=2 gives 0.0038.
				this.inputElement.transform.localPosition = new Vector3(isVisible ? -0.95329f : 11.95329f, 0.8037552f - (j * 0.4f), 0f);
			}
		}

		private readonly DallenexClientAPI client;
		private readonly DallenexOverlay overlay;

		private List<Button> buttons = new List<Button>();
		private bool enabled;

		public MenuSelector menuSelector;

		private float lastTouchTime;

		public DallenexMenu(DallenexClientAPI client, DallenexOverlay overlay)
		{
			this.client = client;
			this.overlay = overlay;
		}

		public void CreateMenu(GameObject selectorPrefab, GameObject parentGO)
		{
			GameObject menuGO = UnityEngine.Object.Instantiate(selectorPrefab) as GameObject;
			menuGO.transform.parent = parentGO.transform;
			this.menuSelector = menuGO.GetComponent<MenuSelector>();
		}

		public void Enable()
		{
			this.enabled = true;
			foreach (Button button in this.buttons)
			{
				button.inputElement.inputAction += this.HandleInputAction;
			}

			// The selector stays paused until Highlight resumes it.
			this.menuSelector.Pause();
			this.menuSelector.onSelectMenuItem += OnSelectMenuItem;
		}

		public void SetCurrent(IDallenexOverlayView currentView)
		{
			foreach (Button button in this.buttons)
			{
				button.SetEnabled(currentView.GetType() == button.target);
			}
			this.UpdatePositions();
		}

		public void Highlight()
		{
			this.menuSelector.Resume();
		}

		private void OnSelectMenuItem(string itemId)
		{
			// Any other id is a view type name, because AddButton uses target.ToString() as the
			// point id.
			if (itemId == "Back")
			{
				DallenexOverlay.Close();
				return;
			}

			this.overlay.ShowView<BaseDallenexView>(itemId);
		}
		
		private void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
		{
			if (action != InputElement.InputAction.UP) return;

			// A tap is ignored unless at least 0.6 s of Update time has passed since the last
			// accepted one; the timer starts at zero.
			if (this.lastTouchTime < 0.6f) return;
			this.lastTouchTime = 0f;

			foreach (Button button in this.buttons)
			{
				// Tapping the button that is already active does not reopen its view.
				if (element == button.inputElement && !button.enabled)
				{
					this.overlay.ShowView<BaseDallenexView>(button.target.ToString());
				}

				// Enabled if this will be the active button
				button.SetEnabled(element == button.inputElement);
			}
		}

		public void UpdatePositions()
		{
			int j = 0;

			for (var i = 0; i < this.buttons.Count; i++)
			{
				var button = this.buttons[i];

				// ShowOnlyOnSelf matches none of these cases, so here such buttons are always
				// hidden. j counts only visible buttons, so they stack with no gaps.
				if (button.type == ButtonType.ShowAlways || (client.isLoggedIn && button.type == ButtonType.ShowOnLogin) || (!client.isLoggedIn && button.type == ButtonType.ShowOnLogout))
				{
					button.SetVisible(true, j);
					j++;
				}
				else
				{
					button.SetVisible(false, j);
				}
			}
		}

		public void Update()
		{
			this.lastTouchTime += Time.deltaTime;
		}

		public void ShowOneButton(IDallenexOverlayView currentView)
		{
			int j = 0;

			for (var i = 0; i < this.buttons.Count; i++)
			{
				var button = this.buttons[i];
				// j never increases, so the current view's button always sits in the top slot.
				if (currentView.GetType() == button.target)
				{
					button.SetVisible(true, j);
				}
				else
				{
					button.SetVisible(false, j);
				}
			}
		}

		public void Disable()
		{
			this.enabled = false;
			foreach (Button button in this.buttons)
			{
				button.inputElement.inputAction -= this.HandleInputAction;
			}
			this.menuSelector.onSelectMenuItem -= OnSelectMenuItem;
		}

		public void AddButton(InputElement inputElement, Type target, GeekSpriteReference icon, ButtonType type)
		{
			Button button = new Button();
			button.inputElement = inputElement;
			button.target = target;
			button.sprite = icon;
			button.type = type;

			// Buttons added after Enable are subscribed here, since Enable only covered the
			// buttons that existed then.
			if (this.enabled)
			{
				inputElement.inputAction += this.HandleInputAction;
			}


			this.buttons.Add(button);

			this.UpdatePositions();

			this.menuSelector.AddPoint(new MenuSelectorPoint()
			{
				id = target.ToString(),
				type = MenuSelectorPointType.LEFT,
				leftPos = inputElement.GetComponent<GeekSprite>().transform,
				parent = this.overlay.gameObject.transform
			});
		}
	}
}
