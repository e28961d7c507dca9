using UnityEngine;
using ZenroRa;

/// <summary>
/// DallenexClient makes sure SessionHandler exists and forwards new-session events to the API.
/// </summary>
public class DallenexClient : StaticScript
{
	protected override void Awake()
	{
		base.Awake();
		gameObject.name = typeof(DallenexClient).Name;
	}
	
	private void OnEnable()
	{
		// Init can run on every enable because it creates at most one handler.
		SessionHandler.Init();
		SessionHandler.onNewSession += OnNewSession;
	}
	
	private void OnDisable()
	{
		SessionHandler.onNewSession -= OnNewSession;
	}

	private void OnNewSession()
	{
		DallenexClientAPI.instance.OnNewSession();
	}
}
