/*
 * Loads three comma-separated tables of projectile, emitter and bullet-skill definitions into
 * static lists and looks entries up by id. Each class's Read fills its list from a text resource,
 * parsing columns in a fixed order, with semicolon-separated cells for the array fields. GetData
 * then scans that list linearly. Read must run before GetData, or every lookup logs an error and
 * returns null. Assign copies one record into another and clones its arrays so the two do not
 * share them. Projectile records refer to emitters and skills by id arrays, and emitter records
 * refer back to projectile ids through id_create.
 */
using UnityEngine;
using System.Globalization;

//총알, 스킬, 이펙트 정보
//스킬 Emitter 정보
//스킬 발사체 정보

//발사체 정보
[System.Serializable]
public class BULLETINFO
{
	public int id;
	public string sound_name;
	public bool sound_loop;
	public string id_model; //발사체의 모델링(프리팹) 파일 이름

// --발사체의 회전 관련 설정------
	public int rotate_type; //발사체 회전방식 [0-static,1-컨트롤러 방향으로 회전(move_follow값 세팅 필요),3-타겟방향으로 회전(move_follow값 세팅 필요),4-단순회전(move_follow타입값으로 회전방향설정),5-바운스(타겟방향바운스,컨트롤러바운스...그외) [6-연기회전(타겟방향회전,컨트롤러방향회전)
	public bool look_camera; //카메라를 바라보게 설정 [0-no,1-on]
	public int collide_type; //충돌형태 [0-충돌(관통여부는 아래 penetration 참조),1-무조건 관통(무시),2-충돌후 감지 무시

	//발사체의 이동 관련 설정
	public int move_type; //움직임 형태 [0-Static,1-AccMove,3-RotateMove(타겟주변회전),4-LimitRotateMove(제한된 타겟주변회전),5-NormalMove,6-StaticSky(상대타겟(me)에서 일정구간에서),7-Missile(팔레이드전용) [10-타겟에서 시작되어(time지연후)타겟으로 도달]
	public int shiftAngle;
	public string move_follow; // 시작포인트 (타겟지정,mine,ctrl) Static 혹은 none
	public float move_speed; // 찾아갈 속도
	public float move_height; // 높이 세팅
	public float move_dis; // 시작 지점에서 목표 지점으로의 거리

	/// <summary>
	/// Values tested by IsDisappearTime; the column is a semicolon list, so "10;20" is read as [10,
	/// 20].
	/// </summary>
	public int[] disappear;
	//발사체 이펙트 관련
	public float existtime; // 총알 생존 시간
	public float size; //크기
	public int penetration; //관통력 [0-1타격 사라짐,1이상이면 수치만큼 감소, -1관통]
	public float rotateSpeed; //회전속도
	public int effect_die_type;
	public string effect_die; //사라질시 이펙트 파일이름
    /// <summary>
    /// Values tested by IsEmitterCreateTime; an empty list cell splits into one empty string that
    /// int.Parse rejects, so each list column needs at least one number.
    /// </summary>
    public int [] emitter_createtime;
    public int emitter_max;
    public int[] emitter_exclude;
    public int[] emitter_id;
    public int[] skill_id;

	/// <summary>
	/// Copies every field from src; the five int arrays are cloned so that later edits to one
	/// record's arrays do not show in the other, and a null array in src makes Clone throw a
	/// NullReferenceException.
	/// </summary>
	public virtual void Assign(BULLETINFO src) 
	{
		this.id = src.id;
		this.sound_name = src.sound_name;
		this.sound_loop = src.sound_loop;
		this.id_model = src.id_model;
		this.rotate_type = src.rotate_type;
		this.look_camera = src.look_camera;
		this.collide_type = src.collide_type;
		this.move_type = src.move_type;
		this.shiftAngle = src.shiftAngle;
		this.move_follow = src.move_follow;
		this.move_speed = src.move_speed;
		this.move_height = src.move_height;
		this.move_dis = src.move_dis;
		this.disappear = (int[])src.disappear.Clone();
		this.existtime = src.existtime;
		this.size = src.size;
		this.penetration = src.penetration;
		this.rotateSpeed = src.rotateSpeed;
		this.effect_die_type = src.effect_die_type;
		this.effect_die = src.effect_die;
		this.emitter_createtime = (int[])src.emitter_createtime.Clone();
		this.emitter_max = src.emitter_max;
		this.emitter_exclude = (int[])src.emitter_exclude.Clone();
		this.emitter_id = (int[])src.emitter_id.Clone();
		this.skill_id = (int[])src.skill_id.Clone();
		
	}

    /// <summary>
    /// Linear scan that returns true as soon as any entry equals id; an empty array gives false.
    /// </summary>
    public virtual bool IsEmitterExclude( int id )
    {
        for( int i = 0; i < emitter_exclude.Length; i++ )
            if( id == emitter_exclude[i] ) return true;
        return false;
    }

    /// <summary>
    /// Same membership test on emitter_createtime: with [0, 30], a time of 30 returns true and 15
    /// returns false.
    /// </summary>
    public virtual bool IsEmitterCreateTime(int time)
    {
        for (int i = 0; i < emitter_createtime.Length; i++)
            if (time == emitter_createtime[i]) return true;
        return false;
    }

    public virtual bool IsDisappearTime(int time)
    {
        for (int i = 0; i < disappear.Length; i++)
            if (time == disappear[i]) return true;
        return false;
    }

	/// <summary>
	/// Shared cache filled by Read and searched by GetData; being static, it is the same rows for
	/// every caller.
	/// </summary>
	[System.NonSerialized]
	static public System.Collections.Generic.List<BULLETINFO> list = new System.Collections.Generic.List<BULLETINFO>();

	static public void Read()
	{
		// A non-empty list means the table is already loaded, so repeat calls return at once; rows
		// are parsed again only if the list has been emptied.
		if (list.Count > 0) return;
		
		string[] strRead = TxtReader.Read("GameText/common/", "BulletData", MyGameSetting.Read_Type);

		for (int line = 0; line < strRead.Length; line++)
		{
			// Parsing stops at the first empty line, so rows after a blank line are never loaded.
			if (strRead[line].Length <= 0) break;
			// Columns are split on commas and consumed in a fixed order through the running index
			// i, so adding or moving a column in the data means changing this sequence to match.
			string[] strToken = strRead[line].Split(","[0]);
			BULLETINFO class_common = new BULLETINFO();
			
			//parse
			int i = 0;
			class_common.id = int.Parse(strToken[i++]);
			class_common.sound_name = strToken[i++];
			// Only the value 1 gives true; 0 or any other integer gives false, and the same holds
			// for look_camera below.
			class_common.sound_loop = (int.Parse(strToken[i++]) == 1) ? true : false;
			class_common.id_model = strToken[i++];
			class_common.rotate_type = int.Parse(strToken[i++]);
			class_common.look_camera = (int.Parse(strToken[i++]) == 1) ? true : false;
			class_common.collide_type = int.Parse(strToken[i++]);
			class_common.move_type = int.Parse(strToken[i++]);
			class_common.shiftAngle = int.Parse(strToken[i++]);
			class_common.move_follow = strToken[i++];
			// Floats use the invariant culture so that "0.5" parses the same on machines whose
			// locale uses a comma as the decimal separator.
			class_common.move_speed = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.move_height = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.move_dis = float.Parse(strToken[i++], CultureInfo.InvariantCulture);

			string[] strArray = strToken[i++].Split(";"[0]);
			class_common.disappear = new int[strArray.Length];
			for (int j = 0; j < strArray.Length; j++) class_common.disappear[j] = int.Parse(strArray[j]);

			class_common.existtime = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.size = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.penetration = int.Parse(strToken[i++]);
			class_common.rotateSpeed = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.effect_die_type = int.Parse(strToken[i++]);
			class_common.effect_die = strToken[i++];

			strArray = strToken[i++].Split(";"[0]);
			class_common.emitter_createtime = new int[strArray.Length];
			for (int j = 0; j < strArray.Length; j++) class_common.emitter_createtime[j] = int.Parse(strArray[j]);
			// A single integer sitting between two list columns; its position in the sequence must
			// match the file.
			class_common.emitter_max = int.Parse(strToken[i++]);

			strArray = strToken[i++].Split(";"[0]);
			class_common.emitter_exclude = new int[strArray.Length];
			for (int j = 0; j < strArray.Length; j++) class_common.emitter_exclude[j] = int.Parse(strArray[j]);

			strArray = strToken[i++].Split(";"[0]);
			class_common.emitter_id = new int[strArray.Length];
			for (int j = 0; j < strArray.Length; j++) class_common.emitter_id[j] = int.Parse(strArray[j]);

			strArray = strToken[i++].Split(";"[0]);
			class_common.skill_id = new int[strArray.Length];
			for (int j = 0; j < strArray.Length; j++) class_common.skill_id[j] = int.Parse(strArray[j]);

			list.Add(class_common);
		}
	}

	/// <summary>
	/// Returns the first row with a matching id, so later rows with a duplicate id are never
	/// returned; a missing id logs an error and returns null, which callers must handle.
	/// </summary>
	static public BULLETINFO GetData(int id)
	{
		for (int i = 0; i < list.Count; i++)
			if (list[i].id == id) return list[i];
		
		Debug.LogError("*BULLETINFO GetData error : "+id+" doesn't exist");
		return null;
	}
}



//스킬 이미터 정보
[System.Serializable]
public class EMITTERINFO
{
	public int id;
	public int notice_type; //스킬 발동 타입 [0-LAUNCH,1-ATTACK,2-HIT,3-DIE]
	public int notice_value; //스킬 발동 타입에서 지정한 값 this, me, other등.,
	public int[] id_create; //생성할 총알 id
	public int type; // 범위 형태
	public int count; // 한번에 생성할 발사체 갯수
	public float blanktime; // 생성되는 발사체의 간격
	public float lvup_blanktime; // 생성되는 발사체의 간격증가분
	public int array_type; // 발사체 배치형태 1 ~ 6 - 동심원
	public int lvup_count;
	public float array_blank;
	public float array_angle;

	/// <summary>
	/// Field-by-field copy; id_create is the only array and is cloned, so src.id_create must not be
	/// null.
	/// </summary>
	public virtual void Assign(EMITTERINFO src) 
	{
		this.id = src.id;
		this.notice_type = src.notice_type;
		this.notice_value = src.notice_value;
		this.id_create = (int[])src.id_create.Clone();
		this.type = src.type;
		this.count = src.count;
		this.blanktime = src.blanktime;
		this.lvup_blanktime = src.lvup_blanktime;
		this.array_type = src.array_type;
		this.lvup_count = src.lvup_count;
		this.array_blank = src.array_blank;
		this.array_angle = src.array_angle;
	}

	[System.NonSerialized]
	static public System.Collections.Generic.List<EMITTERINFO> list = new System.Collections.Generic.List<EMITTERINFO>();

	static public void Read()
	{
		// Same load-once guard and blank-line stop as BULLETINFO.Read.
		if (list.Count > 0) return;
		
		string[] strRead = TxtReader.Read("GameText/common/", "EmitterData", MyGameSetting.Read_Type);

		for (int line = 0; line < strRead.Length; line++)
		{
			if (strRead[line].Length <= 0) break;
			// Columns are read in fixed order; the fourth is the semicolon list of bullet ids.
			string[] strToken = strRead[line].Split(","[0]);
			EMITTERINFO class_common = new EMITTERINFO();
			
			//parse
			int i = 0;
			class_common.id = int.Parse(strToken[i++]);
			class_common.notice_type = int.Parse(strToken[i++]);
			class_common.notice_value = int.Parse(strToken[i++]);
			
			// For example, "101;102" yields id_create = [101, 102].
			string[] strArray = strToken[i++].Split(";"[0]);
			class_common.id_create = new int[strArray.Length];
			for (int j = 0; j < strArray.Length; j++) class_common.id_create[j] = int.Parse(strArray[j]);

			class_common.type = int.Parse(strToken[i++]);
			class_common.count = int.Parse(strToken[i++]);
			class_common.blanktime = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.lvup_blanktime = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.array_type = int.Parse(strToken[i++]);
			class_common.lvup_count = int.Parse(strToken[i++]);
			class_common.array_blank = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.array_angle = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			
			list.Add(class_common);
		}
	}

	/// <summary>
	/// First-match linear lookup; an absent id logs an error and returns null.
	/// </summary>
	static public EMITTERINFO GetData(int id)
	{
		for (int i = 0; i < list.Count; i++)
			if (list[i].id == id) return list[i];
		
		Debug.LogError("*EMITTERINFO GetData error : "+id+" doesn't exist");
		return null;
	}
}




//스킬
[System.Serializable]
public class BULLETSKILLINFO
{
	public int id; //스킬 아이디

	public int ref_srctarget; //스킬 타겟 상태 bulletLink에 들어있다.
	public int ref_type; //스킬 곱연산 대상 [0-Damage계산결과에,1-Status의 수치에(TargetStat),2-TargetStat의 가변수치에(Modified),3-PlayerStat의 가변수치에(Modified),4-EnemyStat수치에],5-시간비례 수치에 보정
	public int affect_type; //스킬 적용 타입 [0-Damage계산에 개입,1-TargetStat자체에 개입,2-TargetStat의 Modified,3-Player의 modified,4-EnemyStat에 단순적용],5-HpStat자체에,6-ManaStat자체에 ,99-일반적용x
	public float ref_rate; //적용 값
	public float ref_value;
	public float overtime; // 스킬 총 적용시간
	public float blanktime; // 간격 빈시간
	public int behavior_type; //변형 형태 가산,감산
	public float behavior_time; // 변형 형태를 적용할 시간
	public int target_type; // 타겟 형태 My,Other,Target,Normal타겟
	public int[] target_term; // Normal타겟의 조건
	public string effect_hit; // 타격시 이펙트
	public string effect_continue; // 스킬 유지시 이펙트 
	/// <summary>
	/// Left at the default Color, with all components zero, when the data cell has a single value.
	/// </summary>
	public Color color_hit; // Color 표시 값
	
	/// <summary>
	/// Copies all fields; target_term is cloned, and color_hit is a struct, so it is copied by
	/// value.
	/// </summary>
	public virtual void Assign(BULLETSKILLINFO src) 
	{
		this.id = src.id;
		this.ref_srctarget = src.ref_srctarget;
		this.ref_type = src.ref_type;
		this.affect_type = src.affect_type;
		this.ref_rate = src.ref_rate;
		this.ref_value = src.ref_value;
		this.overtime = src.overtime;
		this.blanktime = src.blanktime;
		this.behavior_type = src.behavior_type;
		this.behavior_time = src.behavior_time;
		this.target_type = src.target_type;
		this.target_term = (int[])src.target_term.Clone();
		this.effect_hit = src.effect_hit;
		this.effect_continue = src.effect_continue;
		this.color_hit = src.color_hit;
	}

	[System.NonSerialized]
	static public System.Collections.Generic.List<BULLETSKILLINFO> list = new System.Collections.Generic.List<BULLETSKILLINFO>();

	static public void Read()
	{
		// Loads once, like the other tables, and stops at the first blank line.
		if (list.Count > 0) return;
		
		string[] strRead = TxtReader.Read("GameText/common/", "BulletSkillData", MyGameSetting.Read_Type);

		for (int line = 0; line < strRead.Length; line++)
		{
			if (strRead[line].Length <= 0) break;
			string[] strToken = strRead[line].Split(","[0]);
			BULLETSKILLINFO class_common = new BULLETSKILLINFO();
			
			//parse
			int i = 0;
			class_common.id = int.Parse(strToken[i++]);
			class_common.ref_srctarget = int.Parse(strToken[i++]);
			class_common.ref_type = int.Parse(strToken[i++]);
			class_common.affect_type = int.Parse(strToken[i++]);
			class_common.ref_rate = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.ref_value = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.overtime = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.blanktime = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.behavior_type = int.Parse(strToken[i++]);
			class_common.behavior_time = float.Parse(strToken[i++], CultureInfo.InvariantCulture);
			class_common.target_type = int.Parse(strToken[i++]);

			// target_term is a semicolon list, so "1;2" becomes [1, 2].
			string[] strArray = strToken[i++].Split(";"[0]);
			class_common.target_term = new int[strArray.Length];
			for (int j = 0; j < strArray.Length; j++) class_common.target_term[j] = int.Parse(strArray[j]);
			
			class_common.effect_hit = strToken[i++];
			class_common.effect_continue = strToken[i++];

			// The color cell holds semicolon-separated red, green and blue floats: "1;0.5;0"
			// becomes Color(1, 0.5, 0) with alpha 1, while a one-part cell such as "0" skips the
			// assignment.
			strArray = strToken[i++].Split(";"[0]);
			if (strArray.Length > 1) class_common.color_hit = new Color(float.Parse(strArray[0], CultureInfo.InvariantCulture), float.Parse(strArray[1], CultureInfo.InvariantCulture), float.Parse(strArray[2], CultureInfo.InvariantCulture));
			
			list.Add(class_common);
		}
	}

	/// <summary>
	/// First-match linear lookup; an absent id logs an error and returns null.
	/// </summary>
	static public BULLETSKILLINFO GetData(int id)
	{
		for (int i = 0; i < list.Count; i++)
			if (list[i].id == id) return list[i];
		
		Debug.LogError("*BULLETSKILLINFO GetData error : "+id+" doesn't exist");
		return null;
	}
}


//AI term 정보
[System.Serializable]
public class AITERMINFO
{
	/// <summary>
	/// Unlike the classes above, AITERMINFO has no list, Read or GetData; it only carries these
	/// four values.
	/// </summary>
	public int term_select; //state-0,target-1
	public int select_area; //range-0,pathfind-1
	public int symbol; //greater-0,less-1,equal-2
	public float decide_value;
}
