/*
 * Registry of pet definitions loaded at Start from Resources. LoadAtPath reads the SmallMonster
 * and Spirit prefabs and registers each child that has a KPet under the first part of its name
 * before '_'; children whose first part is p become that pet's skill shot. LoadModels then matches
 * KPetModel prefabs to the entries by petName. fillPetSkill copies an entry onto a live KPet;
 * called before Start has loaded, it finds no entry and throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class KPetManager : MonoBehaviour
{
	
	public static  KPetManager Instance;
	
	Dictionary<string, PetParams> _petParamsDictionary;
	
	public KPetManager()
	{
		_petParamsDictionary = new Dictionary<string, PetParams>();
	}
	
	/// <summary>
	/// Gives the pet its loaded stats, skill shot and an instance of its loaded model, under the pet.
	/// </summary>
	public void fillPetSkill(KPet kPet)
	{
		// An unknown pet name throws KeyNotFoundException.
		PetParams petParams = _petParamsDictionary[kPet.petName];
		kPet.petPro = petParams.petPrefab.petPro;
		kPet.comboScore = kPet.petPro.comboScore;
		kPet.lessScore = kPet.petPro.lessScore;
		kPet.skillShootPrefab = petParams.petPrefab.skillShootPrefab;
		// The model is cloned under the pet, so each live pet gets its own copy.
		kPet.kPetModelPrefab = TransformUtils.Instantiate(kPet.transform, petParams.petModel.gameObject).GetComponent<KPetModel>();
	}
	
	void LoadAll()
	{
		LoadAtPath("KPetAssets/SmallMonster");
		LoadAtPath("KPetAssets/Spirit");
		
		LoadModels("KPetAssets/PetModel");
	}
	
	void LoadAtPath(string path)
	{
		PetParams petParams = null;
		
		//--------------------裝載建構、切換依附排列模式技能物件--------------------------------------
		Transform[] tArray =(Resources.Load(path, typeof(GameObject)) as GameObject).GetComponentsInChildren<Transform>();
		foreach(Transform t in tArray)
		{
			// Names split on '_': "Dog_body" files under Dog, and "p_Dog_bullet" is the skill shot
			// for Dog.
			string[] strs = t.name.Split('_');
			if(strs[0].Equals("p"))//p表示宠物的派生物体，如释放技能时的子弹类物体
			{
				// A skill shot for a pet not yet registered is skipped.
				if(!_petParamsDictionary.ContainsKey(strs[1])) continue;
				petParams = _petParamsDictionary[strs[1]];
				petParams.petPrefab.skillShootPrefab = t.gameObject;
			}
			else
			{
				// Only a child with a KPet registers a new pet; the first one found for a name
				// wins.
				if(!_petParamsDictionary.ContainsKey(strs[0]) && t.GetComponent<KPet>() != null)
					_petParamsDictionary.Add(strs[0], new PetParams{petPrefab = t.GetComponent<KPet>()});
				if(!_petParamsDictionary.ContainsKey(strs[0])) continue;
				petParams = _petParamsDictionary[strs[0]];
			}
		}
	}
	
	void LoadModels(string path)
	{
		foreach (GameObject prefab in Resources.LoadAll<GameObject>(path))
		{
			KPetModel model = prefab.GetComponent<KPetModel>();
			if (model == null)
				continue;
			
			// Models for names that are not registered are ignored; a later model with the same
			// name replaces an earlier one.
			if(!_petParamsDictionary.ContainsKey(model.petName)) continue;
			_petParamsDictionary[model.petName].petModel = model;
		}
	}
	
	void Awake()
	{
		Instance = this;
	}
	
	//只做显示prefab
	void Start()
	{
		LoadAll();
	}
	
	private class PetParams
	{
		public KPet petObj;
		public KPet petPrefab;
		public KPetModel petModel;
	}
}
