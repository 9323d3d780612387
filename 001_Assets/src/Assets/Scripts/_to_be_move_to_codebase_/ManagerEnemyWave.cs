using UnityEngine;
using System.Collections.Generic;

// Sends the stage's waves (EnemyList) from the moment GamePlay.GameStart enables it. Each wave starts
// blank_wave seconds after the one before is over; in it, each class (soldiers, sergeants, king) sends its
// first enemies send_first seconds in, then send_count of them every send_blank seconds, as long as fewer
// than count_limit of that class are on the field, until count_total are out. A wave is over when all its
// enemies are out and dead. The enemies come in at an edge of the map unless told where, facing the hero.
// The stage is passed when the kings are all out and dead (a king stage), else when the last wave is over.
[System.Serializable]
public class ManagerEnemyWave : MonoBehaviour
{
	[System.NonSerialized]
	public static ManagerEnemyWave self;

	public int wave_index;

	private bool bWaveRun;
	private bool bPass;
	private float waveStartTime;
	private float[] sendTime = new float[3];
	private int[] sendCount = new int[3];

	public virtual void Awake()
	{
		self = this;
		enabled = false;
	}

	public virtual void OnDestroy()
	{
		if(self == this) self = null;
	}

	public virtual void Start()
	{
		wave_index = 0;
		WaitWave();
	}

	public virtual void Update()
	{
		if(bPass) return;

		C_WAVEINFO wave = EnemyList.GetWaveInfo(wave_index);
		if(wave != null)
		{
			if(!bWaveRun)
			{
				if(Time.time >= waveStartTime) StartWave(wave);
			}
			else
			{
				for(int type=0; type<3; type++) Send(wave, type);
				if(IsWaveSent(wave) && CountAlive(wave_index) == 0)
				{
					wave_index++;
					WaitWave();
				}
			}
		}
		CreateStandBy();
		CheckPass();
	}

	public virtual void WaitWave()
	{
		bWaveRun = false;
		C_WAVEINFO wave = EnemyList.GetWaveInfo(wave_index);
		if(wave != null) waveStartTime = Time.time + wave.blank_wave;
	}

	public virtual void StartWave(C_WAVEINFO wave)
	{
		EnemyList.SetCurrentWave(wave_index);
		for(int type=0; type<3; type++)
		{
			sendCount[type] = 0;
			sendTime[type] = Time.time + wave.Get_SendInfo(type).send_first;
		}
		bWaveRun = true;
	}

	public virtual void Send(C_WAVEINFO wave, int type)
	{
		C_ENEMYSENDINFO info = wave.Get_SendInfo(type);
		if(sendCount[type] >= info.count_total || Time.time < sendTime[type]) return;

		int count = Mathf.Min(info.send_count, info.count_total - sendCount[type]);
		if(info.count_limit > 0) count = Mathf.Min(count, info.count_limit - EnemyList.onStageEnemyList[type].Count);
		if(count <= 0) return;	// the field is full: they come when there is room

		for(int i=0; i<count; i++)
		{
			EnemyList.SetCreateInfoToStandBy(type, wave_index, 0);
			sendCount[type]++;
		}
		sendTime[type] = Time.time + info.send_blank;
		CreateStandBy();
	}

	public virtual bool IsWaveSent(C_WAVEINFO wave)
	{
		for(int type=0; type<3; type++)
			if(sendCount[type] < wave.Get_SendInfo(type).count_total) return false;
		return true;
	}

	public virtual int CountAlive(int wave)
	{
		int count = 0;
		for(int i=0; i<EnemyAI.ally2.Count; i++)
		{
			EnemyAI ai = EnemyAI.ally2[i];
			if(ai && ai.createinfo != null && ai.createinfo.isOnWaveList && ai.createinfo.wave == wave) count++;
		}
		return count;
	}

	// Makes the enemies waiting in EnemyList's stand-by list.
	public virtual void CreateStandBy()
	{
		while(EnemyList.HasStandBy())
		{
			ENEMYCREATEINFO info = EnemyList.PopStandBy();
			if(info.pos.x == -99) info.pos = MapInfo.self.Get_RandomEdgePos();
			if(info.dir.x == -99 && PlayerAI.self)
			{
				Vector3 dir = PlayerAI.self.cacheTransform.position - info.pos;
				dir.y = 0;
				info.dir = dir;
			}
			RoleCreate.Enemy(info);
		}
	}

	public virtual void CheckPass()
	{
		if(EnemyList.isKingStage)
		{
			foreach(KeyValuePair<int, List<ENEMYCREATEINFO>> kv in EnemyList.enemyCreateLists[EnemyList.King])
				if(kv.Value.Count > 0) return;
			if(EnemyList.onStageEnemyList[EnemyList.King].Count > 0) return;
		}
		else if(wave_index < EnemyList.TotalWave()) return;

		bPass = true;
		enabled = false;
		NewManagerStage.self.OnGameOver(1);
	}
}
