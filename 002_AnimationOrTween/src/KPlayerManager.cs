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
	
	public void fillPlayerSkill(KPlayer player){
	}
	
	void LoadAll(){
	}
	
	void LoadAtPath(string path){
	}
	
	void LoadModels(string path){
	}
	
	void Awake(){
	}
	
	// Use this for initialization
	void Start (){
	}
}
