/*
 * Singleton that starts a game mode. StartMode makes sure a KGameModeRelay component sits on the
 * same object, makes it the active KIGameMode, enables it and then calls its startMode.
 */
using UnityEngine;


public class KGameModeManager : MonoBehaviour 
{
	public static KGameModeManager Instance;

	public enum GameMode 
	{
		Relay,
	}

	KIGameMode kIGameMode;

	KGameModeRelay kGameModeRelay;

	void Awake ()
	{
		// Instance holds whichever manager ran Awake last; other code reaches the manager through
		// it.
		Instance = this;

	}

	public void StartMode(KGameModeManager.GameMode gameMode)
	{
		// Every value, including one not listed, ends with the relay mode; the component is added
		// once and reused on later calls.
		switch (gameMode) {
		case GameMode.Relay:
			if (kGameModeRelay == null) {
				kGameModeRelay = this.gameObject.AddComponent<KGameModeRelay>();
			}
			kIGameMode = kGameModeRelay;
			break;

	    default:
			if (kGameModeRelay == null)
			{
				kGameModeRelay = this.gameObject.AddComponent<KGameModeRelay>();
			}
			kIGameMode = kGameModeRelay;
			break;
		}
		kIGameMode.setEnable(true);
		kIGameMode.startMode();
	}
	
	// 模式是组件, 它的FixedUpdate/Update由引擎每帧调用 (setEnable开关)
	void FixedUpdate () 
	{
	}

	void Update () 
	{
	}

}
