/*
 * Turns a tk2dTextMesh into an editable text field. A DOWN on its InputElement starts editing, and
 * while editing Update collects characters from the keyboard or the on-screen keyboard into
 * inputText, filters them, draws them with a blinking cursor and caps their length. Editing ends
 * on Enter, Tab, the on-screen keyboard finishing, an OUT on the element, or a DOWN reported by
 * the override camera. StopInput then validates, and invalid text falls back to the mesh's
 * starting text. Tab raises advance and Enter raises submit.
 */
using System.Runtime.InteropServices; using System.Text.RegularExpressions;
using UnityEngine;

public class DallenexUITextField : MonoBehaviour
{
	/// <summary>
	/// direction is -1 when Shift is held with Tab, otherwise 1.
	/// </summary>
	public delegate void OnAdvance(DallenexUITextField targetField, int direction);
	public event OnAdvance advance;
	public delegate void OnSubmit();
	public event OnSubmit submit;
	
	public InputElement input;
	public tk2dTextMesh textMesh;
	private bool isEditing;
	
	private string inputText = string.Empty;
	private string defaultText = string.Empty;
	
	public bool forceAlphaNumeric;
	public bool forceCaps;
	
	public int minLength = 3; 
	public int maxDisplayLength = 45;
	public int maxLength = 45;
	
	public ValidationType type;
	public enum ValidationType {TEXT, PASSWORD, NUMERIC, EMAIL}		
	
	/// <summary>
	/// Only set in Awake from overrideCamera, so the global DOWN handler is hooked up only when an
	/// override camera is assigned.
	/// </summary>
	private CameraInputHandler inputCamera;

	public CameraInputHandler overrideCamera;
	
	private Color startCol1;
	private Color startCol2;
	
	private TouchScreenKeyboard keyboard;

	private void Awake(){
        if (overrideCamera != null) {
            inputCamera = overrideCamera;
        }
	}
	
	// Use this for initialization
	void Start () 
	{
		// The mesh's initial text becomes both the placeholder and the fallback that failed
		// validation restores.
		inputText  = textMesh.text;
		defaultText = inputText;
		
		startCol1 = textMesh.color;
		startCol2 = textMesh.color2;
	}

	public void ResetToDefault(){
		textMesh.text = inputText = defaultText;
		textMesh.Commit ();
	}
	
	private void Reset() 
	{
		input = GetComponent<InputElement>();
		textMesh = GetComponentInChildren<tk2dTextMesh>();
	}	
	
	private void Update () 
	{
		if(keyboard != null && keyboard.done)
		{
			StopInput();
		}		
		
		
		if(isEditing)
		{
			if(Input.GetKeyUp(KeyCode.Tab))
			{
				StopInput();
				if(advance != null)
				{
					advance(this, Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)?-1:1);
				}
			}
			else
			{			
				foreach (char c in Input.inputString) 
				{
					// Backspace drops the last character and does nothing on empty text.
					if (c == "\b"[0])
					{
						if (inputText.Length != 0)
					    	inputText = inputText.Substring(0, inputText.Length - 1);
					} 
					else if (c == "\n"[0] || c == "\r"[0])
					{
						StopInput();
						if(submit != null)
						{
							submit();
						}
						// StopInput has drawn the final text; nothing is typed or drawn after it.
						return;
					}
			    	else 
					{
						if(c == "\t"[0])
						{
							continue;
						}
						// NUMERIC strips any non-digit, so typing 'a' appends an empty string.
						string fixedInput = 
							(type == ValidationType.NUMERIC? 
								new Regex ("[^0-9]").Replace (c.ToString (), string.Empty) : c.ToString());
						inputText += forceCaps? fixedInput.ToUpper() : fixedInput;					
					}
				}

                //handling mobile phone keyboard input				
				if(keyboard != null)
				{
                    // With an on-screen keyboard, its full text replaces inputText on each editing
                    // frame.
                    inputText = forceCaps ? keyboard.text.ToUpper() : keyboard.text;
				}
				
				UpdateToInputText();
				// The cursor blinks each half second: at Time.time 1.2 the value is 2, which is
				// even, so '|' shows; at 1.6 it is 3 and the cursor hides.
				textMesh.text += (int)(Time.time*2)%2==0?"|":string.Empty;
				Restrict();
			}
		}
	}
	
	public string GetText() 
    {
		return inputText;
	}
	
	private void OnEnable () 
	{
		input.inputAction += HandleInputInputAction;
		
		if(inputCamera != null)
		{
			inputCamera.inputAction += HandleGlobalInputAction;
		}				
	}

	public void StartInput()
    {
		if(isEditing) 
            return;

		isEditing = true;
		
		// An untouched placeholder is cleared so typing starts from empty.
		if(inputText == defaultText) 
            inputText = string.Empty;
		
		textMesh.color  = startCol1;
		textMesh.color2 = startCol2;
		
		keyboard = TouchScreenKeyboard.Open (GetText(), type == ValidationType.NUMERIC? TouchScreenKeyboardType.NumberPad : TouchScreenKeyboardType.Default);		
	}
	
	private void UpdateToInputText()
    {				
	    if(forceAlphaNumeric)
        {			
			string strRegex = "[^0-9a-zA-Z ]";
			Regex myRegex = new Regex(strRegex);
						
			inputText = myRegex.Replace(inputText, string.Empty);
		}		
	
		// Shows the tail when too long: 50 characters with maxDisplayLength 45 display characters
		// 5 to 49.
		textMesh.text = (inputText.Length > maxDisplayLength) ? inputText.Substring(inputText.Length - maxDisplayLength) : inputText;	

		if(type == ValidationType.PASSWORD)
		{
			textMesh.text = string.Empty;
            for (int i = 0; i < inputText.Length && i < maxDisplayLength; i++)
		    {
			    textMesh.text += "*";
		    }
		}
	}
	
	public void Restrict()
	{
		if(inputText.Length > maxLength) 
		{
			// Keeps the first maxLength characters, then redraws, since the display was built from
			// the longer text.
			inputText = inputText.Substring(0, maxLength);
			UpdateToInputText();
		}
		
		textMesh.Commit();
	}
	
	public bool Validate()
	{
		// Trimming changes the stored text itself, not just the checked copy.
		inputText = inputText.Trim();
		
		if(inputText.Length < minLength) 
            return false;
		if(inputText.Length > maxLength) 
            return false;
		if(inputText == defaultText) 
            return false;
		
		if(type == ValidationType.EMAIL)
		{
			string strRegex = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";
			
			Regex re = new Regex(strRegex, RegexOptions.IgnoreCase);
			if (!re.IsMatch(inputText)) 
                return false;
		}
		
		return true;
	}
	
	private void StopInput () 
	{
		if(!isEditing) return;
		isEditing = false;
		
		UpdateToInputText();
		Restrict();
		
		if(!Validate())
		{
			// Text that fails validation, including an untouched placeholder, reverts to the
			// default.
			textMesh.text = inputText = defaultText;
			textMesh.Commit();
		}
		
		keyboard = null;
	}
	
	void HandleGlobalInputAction (InputElement element, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.DOWN) 
		{
			StopInput();
		}	
	}

	void HandleInputInputAction (InputElement element, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.DOWN) 
		{
			StartInput();
		} 
		else if (action == InputElement.InputAction.OUT) 
		{
			StopInput();
		}	
	}
	
	void OnDisable () 
	{
		input.inputAction -= HandleInputInputAction;
		
		if(inputCamera != null)
		{
			inputCamera.inputAction -= HandleGlobalInputAction;
		}
	}
	
	
}
