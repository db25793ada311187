/*
 * Pet that follows the player. KPetManager.fillPetSkill gives it stats and an instantiated model
 * in kPetModelPrefab; once kPlayer and startRun are set, Update places that model 1.5 units behind
 * the player every frame, tints it like the player and copies the player's outline. A pet named
 * Dog also follows the player's height through a ring buffer of past y values, so its height lags
 * behind. PlayFX and StopFX keep at most one particle effect per name and load each prefab once
 * into a static cache; SetModule switches named child objects of the model on or off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class KPet : MonoBehaviour
{

	public enum PosType
	{
		None = 0,
		Right,
		Front,
		CenterFront,
		SuperMan,
		Hand
	}

	// 宠物模型，具备动画组件
	public  KPetModel kPetModelPrefab;
	public  string petName;
	[HideInInspector]
	public static KPet Instance;
	[HideInInspector]
	public KPetModel kPetModel;
	[HideInInspector]
	public KPetPropertyItem petPro;
	[HideInInspector]
	public KPlayer kPlayer;
	public float comboScore;
	public float lessScore;//(失分后,M颗星（暂时先填1）狗宠物到下一个KGround，去掉失分的系数)
	[HideInInspector]
	public int countRelationshipSkill;
	private float[] playerPath;
	private float pointY;
	private int pathCount;
	private int pathWriteIndex;
	private int pathReadIndex;

	public GameObject skillShootPrefab;

	static Hashtable kFxPrefabs = new Hashtable();
	Hashtable kFxs = new Hashtable();
	static GameObject kFxPrefab;
	static KFx kFx;
	static Particle particle;

	// 所有特效模块
	Hashtable modules = new Hashtable();
	GameObject fxObject;
	GameObject module;

	[HideInInspector]
	public PosType posType = PosType.None; //初始化角色的状态(控制角色状态的变量，所有的接受枚举状态的方法都应该判断传参是否和这里相等，相等就不要做动画改变了)
	[HideInInspector]
	public bool startRun = false;
	
	void Awake()
	{
		Instance = this;
		kPetModel = GetComponentInChildren<KPetModel>();
		// The ring buffer holds PLAYER_PATH + 10 past heights.
		playerPath = new float[KPlayer.PLAYER_PATH + 10];
		pathCount = 0;
	}

	/// <summary>
	/// Filling every slot with the same height keeps the first reads from returning 0.
	/// </summary>
	public void addPoint(float y)
	{
		pointY = y;
		for (int i = 0; i < playerPath.Length; i++)
			playerPath[i] = y;
	}

	public void PlayFX(string name)
	{
		// Stopping first means a repeated name replaces the running effect and the Add below never
		// meets a duplicate key.
		StopFX(name);
		// The prefab cache is static, so every pet shares it.
		if (!kFxPrefabs.ContainsKey(name)) 
		{
			kFxPrefab = Resources.Load("KPetAssets/FX/F_" + name, typeof(GameObject)) as GameObject;
			kFxPrefabs.Add(name, kFxPrefab);
		}

		// The effect is parented under the model's skeleton.
		fxObject = TransformUtils.Instantiate(kPetModelPrefab.skeleton.transform, (GameObject)kFxPrefabs[name]);

		// The rush and super effects carry KFx on their root and take the player's material
		// colour; other effects look for KFx in their children.
		if (name.Equals(FXType.run_rushmode.ToString()) || name.Equals(FXType.run_super.ToString()))
		{
			kFx = fxObject.GetComponent<KFx>();
			kFx.particle.startColor = KPlayer.Instance.kPlayerModel.material.color;
		}
		else
		{
			kFx = fxObject.GetComponentInChildren<KFx>();
		}

		kFx.enabled = true;
		// Particles play at the speed of the player's Run animation, so they keep pace with it.
		kFx.particle.playbackSpeed = KPlayer.Instance.kPlayerModel.animation[KPlayer.Instance.kPlayerModel.ANIMATION_PRE + "Run"].speed;
		kFx.particle.Play();

		kFxs.Add(name, kFx);
	}

	public void StopFX(string name)
	{
		if (kFxs.ContainsKey(name)) 
		{
			// Any error while stopping is swallowed; the name is removed either way.
			try{
				((KFx)kFxs[name]).particle.Stop();
				((KFx)kFxs[name]).particle.Clear();
				Destroy(((KFx)kFxs[name]).gameObject);
			}catch{}
			kFxs.Remove(name);
		}
	}

	public void SetModule(string name, bool active)
	{
		if (!modules.ContainsKey(name)) 
		{
			// If no model is set, the default model is loaded from Resources.
			if (!KException.NotNull("petModel", kPetModelPrefab)) 
			{
				kPetModelPrefab = Resources.Load("KPet/KPetModel", typeof(KPetModel)) as KPetModel;
			}
			// The third character of the name picks the folder: "b_1_arm" is looked up as
			// 1/b_1_arm. Names shorter than three characters throw.
			module = kPetModelPrefab.transform.FindChild(name.Substring(2,1) + "/" + name).gameObject;
			modules.Add(name, module);
		}
		((GameObject)modules[name]).SetActive(active);
	}

	void Update()
	{
		if(startRun)
		{
			// A zero frame time, such as while time is stopped, skips the whole update.
			if (Time.deltaTime > 0) 
			{
				// While the player wears clothing the pet is not moved, though it is still tinted.
				if (!KPlayer.Instance.hasCloth) 
				{
					if(petName.Equals("Dog"))
					{
						// The slot just written is PLAYER_PATH frames older than the one read,
						// because the read index runs 10 ahead of the write index in a buffer of
						// PLAYER_PATH + 10: with PLAYER_PATH 20, the Dog uses the height from 20
						// frames earlier. On the first frame both indices are 0 and there is no
						// lag.
						playerPath[pathWriteIndex] = kPlayer.transform.position.y;
						kPetModelPrefab.transform.position = new Vector3(kPlayer.transform.position.x-1.5f, kPlayer.kPlayerModel.center.y - (kPlayer.transform.position.y - playerPath[pathReadIndex]), 0);
						pathWriteIndex = (pathWriteIndex + 1) % (KPlayer.PLAYER_PATH + 10);
						pathReadIndex = (pathWriteIndex + 10) % (KPlayer.PLAYER_PATH + 10);
						pathCount++;
					}
					else
					{
						kPetModelPrefab.transform.position = new Vector3(kPlayer.transform.position.x-1.5f, kPlayer.kPlayerModel.center.y, 0);
					}
					if(pathCount >= 30)
					{
						pathCount = 0;
					}
				}

				// With an empty outline the pet takes the player's colour; otherwise its colour is
				// set to clear.
				if (kPlayer.kPlayerModel.outlineColor == KConstant.EMPTY_COLOR) 
				{
					kPetModelPrefab.material.color = kPlayer.kPlayerModel.material.color;
				}
				else 
				{
					kPetModelPrefab.material.color = Color.clear;
				}

				// Inverse scale offsets the player's model scale: a player at 2x gives the back
				// 0.5.
				kPetModel.back.localScale = new Vector3(1 / kPlayer.kPlayerModel.transform.localScale.x, 1 / kPlayer.kPlayerModel.transform.localScale.y, 1 / kPlayer.kPlayerModel.transform.localScale.z);

				kPetModelPrefab.outlineColor = kPlayer.kPlayerModel.outlineColor;
			}
		}
	}
}
