/*
 * Loads one player prefab holding every KPlayer, keyed by playerName, then fills in models from a
 * folder by matching names. fillPlayerSkill later copies a loaded prefab's stats and model onto a
 * live player.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one params entry per player name, with prefab, live object and model.
/// </summary>
public class KPlayerManager : MonoBehaviour{
	public static KPlayerManager Instance;
	
	Dictionary<string, PlayerParams> _playerParamsDictionary = new Dictionary<string, PlayerParams>();
	
	class PlayerParams{
		public KPlayer playerObj;
		public KPlayer playerPrefab;
		public KPlayerModel playerModel;
	}
	
	/// <summary>
	/// Gives the player its loaded stats and model.
	/// </summary>
	public void fillPlayerSkill(KPlayer player){
		// The dictionary indexer throws for a name that was not loaded, so this must run after
		// Start has called LoadAll.
		PlayerParams playerParams = _playerParamsDictionary[player.playerName];
		KCharacterPropertyItem pro = player.playerPro = playerParams.playerPrefab.playerPro;
		// HP starts full.
		player.hpMax = player.hpCur = pro.hp;
		player.hpHitLossRatio = pro.hpHitLossRatio;
		player.hpLossPerSecond = pro.hpLossPerSecond;
		player.bounsTime = pro.bounsTime;
		player.speedUpDuration = pro.speedUpDuration;
		player.moveSpeed = pro.moveSpeed;
		player.power = pro.power;
		player.playerModelPrefab = playerParams.playerModel;
	}
	
	void LoadAll(){
		LoadAtPath("KPlayerAssets/Player");
		
		LoadModels("KPlayerAssets/PlayerModel");
	}
	
	void LoadAtPath(string path){
		foreach(KPlayer player in (Resources.Load(path, typeof(GameObject)) as GameObject).GetComponentsInChildren<KPlayer>())
		{
			// The first KPlayer with a given name wins; later duplicates are skipped.
			if(!_playerParamsDictionary.ContainsKey(player.playerName))
				_playerParamsDictionary.Add(player.playerName, new PlayerParams{playerPrefab = player});
		}
	}
	
	void LoadModels(string path){
		foreach(GameObject prefab in Resources.LoadAll<GameObject>(path))
		{
			KPlayerModel model = prefab.GetComponent<KPlayerModel>();
			// Models whose name has no player entry are ignored, and a later model with the same
			// name replaces an earlier one.
			if(model != null && _playerParamsDictionary.ContainsKey(model.playerName))
				_playerParamsDictionary[model.playerName].playerModel = model;
		}
	}
	
	void Awake(){
		Instance = this;
	}
	
	// Use this for initialization
	void Start (){
		LoadAll();
	}
}
