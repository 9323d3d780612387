using UnityEngine;

// Makes the roles of a stage: the hero (its object with the parts PlayerAI works with, then PlayerAI.Init),
// the enemies of the waves, and the models they wear.
public class RoleCreate
{
	// A role model's asset name: its kind ("pc" hero, "npc" enemy, "call" summon) and its model id.
	public static string GetRoleAssetName(string type, string id_model)
	{
		return type + "_" + id_model;
	}

	// A model from Resources (path + name), put on parent; null when there is none.
	public static GameObject Model(string path, string name, Transform parent)
	{
		GameObject go = Utility.CreatePrefabUseResources(path + name);
		if(go == null)
		{
			Debug.LogError("*RoleCreate Model error - no model " + path + name);
			return null;
		}
		go.name = name;
		Transform trans = go.transform;
		Vector3 scale = trans.localScale;
		trans.parent = parent;
		trans.localPosition = Vector3.zero;
		trans.localEulerAngles = Vector3.zero;
		trans.localScale = scale;
		return go;
	}

	// The hero: its body (CharacterController), role (BaseAI), light, HUD control and move stick, and PlayerAI
	// itself, set up for the character id; null when its model is missing.
	public static PlayerAI Player(int id)
	{
		GameObject go = new GameObject("Player");
		go.AddComponent(typeof(CharacterController));
		go.AddComponent(typeof(BaseAI));
		go.AddComponent(typeof(PointLightChange));
		PlayerAI player = (PlayerAI)go.AddComponent(typeof(PlayerAI));
		player.pcw = (PlayerWidgetController)go.AddComponent(typeof(PlayerWidgetController));
		player.moveJoystick = (Joystick)go.AddComponent(typeof(Joystick));
		return player.Init(id);
	}

	// An enemy of the waves: its model (loaded as ManagerLoading loaded it beforehand) under an EnemyAI.
	public static EnemyAI Enemy(ENEMYCREATEINFO info)
	{
		ROLEINFO role = ROLEINFO.GetData(info.id);
		GameObject go = new GameObject("Enemy" + info.id);
		GameObject model = GameAssetLoad.LoadRole(GetRoleAssetName("npc", role.id_model));
		if(model != null)
		{
			Transform trans = model.transform;
			Vector3 scale = trans.localScale;
			trans.parent = go.transform;
			trans.localPosition = Vector3.zero;
			trans.localEulerAngles = Vector3.zero;
			trans.localScale = scale;
		}
		EnemyAI ai = (EnemyAI)go.AddComponent(typeof(EnemyAI));
		ai.Init(info);
		return ai;
	}
}
