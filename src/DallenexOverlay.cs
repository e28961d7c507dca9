using UnityEngine;

/// <summary>
/// The cloud overlay: its side menu and the one view it shows.
/// </summary>
public class DallenexOverlay : MonoBehaviour
{
	public static DallenexOverlay instance;

	public ZenroRa.DallenexMenu menu;

	private BaseDallenexView current;

	private void Awake()
	{
		instance = this;
		menu = new ZenroRa.DallenexMenu(ZenroRa.DallenexClientAPI.instance, this);
	}

	private void Update()
	{
		menu.Update();
	}

	public static void Close()
	{
		Destroy(instance.gameObject);
	}

	/// <summary>
	/// Replaces the current view with the prefab named typeName.
	/// </summary>
	public void ShowView<T>(string typeName) where T : BaseDallenexView
	{
		if (current != null)
		{
			Destroy(current.gameObject);
		}
		GameObject go = Instantiate(Resources.Load(typeName)) as GameObject;
		go.transform.parent = transform;
		current = go.GetComponent<T>();
		menu.SetCurrent(current);
	}
}
