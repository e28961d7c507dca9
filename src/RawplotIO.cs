/// <summary>
/// Hosts Rawplot's tracking coroutines and survives scene loads. Each time the app gains focus it
/// tracks the settings' "Focus" item.
/// </summary>
public class RawplotIO : DataBoxIO
{
	public void OnFocus()
	{
		Rawplot.FindAndTrack("Focus");
	}

	private void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			OnFocus();
		}
	}
}
