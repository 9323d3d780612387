/*
 * Holds weapon skill definitions, loaded once from a comma-separated text table into a static list
 * and fetched by id. Read parses each line's columns in a fixed order and turns 0/1 integer
 * columns into bools, though not all with the same polarity. GetData scans the list for the first
 * matching id. Assign copies every field from another instance; all of them are value types or
 * strings, so nothing is cloned.
 */
using UnityEngine;

//무기 스킬 정보
[System.Serializable]
public class WEAPONSKILLINFO
{
    public int id;
    public int id_bullet; //스킬 발동시에 생성하는 총알 정보 id
    public int use_mp; //사용 마나량
    public bool trace; //타겟을 추적하는지 여부
    public string location; //총알 생성 위치
    public int animation; //애니메이션 적용
    public string sound; //사운드 파일명
    public bool dependAnimationIdx; //애니메이션 인덱스에 따라 데미지 타임 결정
    public float speed; //애니메이션 진행 속도
    public bool continue_animation; //애니메이션 반복 진행 (true  - 클릭할 때만 반복, false - 계속 반복)
    public bool continue_fire; //연사 여부
    public int frame_fire; //총알 생성 시간 (프레임)
    public int frame_effect; //이펙트 생성 시간 (프레임)
    public string effect_fire; //총 발사 effect 
    

    public WEAPONSKILLINFO()
    {
    }

    /// <summary>
    /// Static cache shared by Read and GetData.
    /// </summary>
    [System.NonSerialized]
    static public System.Collections.Generic.List<WEAPONSKILLINFO> list = new System.Collections.Generic.List<WEAPONSKILLINFO>();

    public virtual void Assign(WEAPONSKILLINFO src)
    {
        this.id = src.id;
        this.id_bullet = src.id_bullet;
        this.use_mp = src.use_mp;
        this.trace = src.trace;
        this.location = src.location;
        this.animation = src.animation;
        this.sound = src.sound;
        this.dependAnimationIdx = src.dependAnimationIdx;
        this.speed = src.speed;
        this.continue_animation = src.continue_animation;
        this.continue_fire = src.continue_fire;
        this.frame_fire = src.frame_fire;
        this.frame_effect = src.frame_effect;
        this.effect_fire = src.effect_fire;

    }

    static public void Read()
    {
        // A non-empty list means the data is already loaded, so repeat calls do nothing.
        if (list.Count > 0) return;

        string[] strRead = TxtReader.Read("GameText/common/", "WeaponSkillData", MyGameSetting.Read_Type);

        for (int line = 0; line < strRead.Length; line++)
        {
            // Parsing ends at the first empty line, and any rows after it are ignored.
            if (strRead[line].Length <= 0) break;
            string[] strToken = strRead[line].Split(","[0]);
            WEAPONSKILLINFO class_common = new WEAPONSKILLINFO();

            //parse
            int i = 0;
            class_common.id = int.Parse(strToken[i++]);
            class_common.id_bullet = int.Parse(strToken[i++]);
            class_common.use_mp = int.Parse(strToken[i++]);
            // trace is true only when the column is 0, the reverse of continue_animation below, so
            // 0 means different things in different columns.
            class_common.trace = (int.Parse(strToken[i++]) == 0) ? true : false;
            class_common.location = strToken[i++];
            class_common.animation = int.Parse(strToken[i++]);
            class_common.sound = strToken[i++];
            class_common.speed = float.Parse(strToken[i++], System.Globalization.CultureInfo.InvariantCulture);
            // continue_animation is true for any nonzero value.
            class_common.continue_animation = (int.Parse(strToken[i++]) == 0) ? false : true;
            // Like trace, continue_fire is true only when the column is 0.
            class_common.continue_fire = (int.Parse(strToken[i++]) == 0) ? true : false;
            class_common.frame_fire = int.Parse(strToken[i++]);
            class_common.frame_effect = int.Parse(strToken[i++]);
            class_common.effect_fire = strToken[i++];

            list.Add(class_common);
        }
    }

    /// <summary>
    /// Returns the first row whose id matches; otherwise it logs an error and returns null.
    /// </summary>
    static public WEAPONSKILLINFO GetData(int id)
    {
        for (int i = 0; i < list.Count; i++)
            if (list[i].id == id) return list[i];

        Debug.LogError("*WEAPONSKILLINFO GetData error : " + id + " doesn't exist");
        return null;
    }
}
