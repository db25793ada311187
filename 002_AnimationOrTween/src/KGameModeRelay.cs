using UnityEngine;
using System.Collections.Generic;

public class KGameModeRelay : KIGameMode 
{
	KPlayer main;
	KPlayer pair;

	bool turn = true;
	
	float delayGameOver = 0;
	float timeGameOver = 0;
	float tempFloat;
	
	KIGameMode.GameOverType gameOverType;

	Transform target;

	Dictionary<string, KPlayerModel> otherPlayer;

	int featureCameraIndex;
	
	//bonus time
	float timePassed;
	
	public KGameModeRelay ()
	{

	}


	#region KIGameMode Methods
	public override void setEnable (bool value)
	{
		this.enabled = value;
	}


	public override void startMode ()
	{

	}

	#region NextFeatureCamera

	void NextFeatureCamera(){
	    

	}
	#endregion
	
	/// <summary>
	/// Called when the camera is updated.
	/// </summary>
	#region CameraUpdate

	public void onCameraUpdate()
	{

	}
	#endregion
	

	/// <summary>
	/// called when the camera completed an update.
	/// </summary>
	#region CameraComplete
	public void onCameraComplete()
	{

	}

	#endregion

	#region Pause and Play

	public override void PauseGame(bool pausePlayer = true, bool pauseCamera = true)
	{

	}

	public override void PlayGame()
	{

	}

	public override void BackFromMiniGame()
	{

	}

	#endregion
	
	#region HitPlayer/CollectPlayer
	
	public void HitPlayer (KItemObstacle obstacle)
	{

	}



	public void CollectPlayer(KItemCollectable collectItem)
	{

	}

	#endregion

	#region ChangeState

	int featureMultipler = 1;
	public void ChangeCameraState(KTriggerCamera kTriggerCamera)
	{

	}
	
	public void ChangeGameState(KTriggerGameStates kTriggerGameStates)
	{

	}

    void ChangeBgMusic()
	{

	}

 
	#endregion


	#region KPlayer Respond
	/// <summary>
	/// Respond to kPlayer
	/// </summary>
	/// <param name="animName">Anim name.</param>
	public override void OnPlayerAnimationComplete(string animName)
	{

	}

	#endregion 

	#region Game over

	public override void StartGameOver(KIGameMode.GameOverType gameOverType) 
	{

	}

	public override void GameOver(KIGameMode.GameOverType gameOverType)
	{

	}

	public override void ExitGame()
	{

	}

	public override void BreakGame()
	{

	}


	public override void CancelGameOver()
	{

	}

	#endregion

	#region Revive

    public void Revive()
	{

	}

	public override void ReviveByUI (bool enterBonusTime = false, bool isSuper = false)
	{

	}
	#endregion 

	public override void FixedUpdate ()
	{

	}

	#endregion
}
