/*
 * Holds weapon records parsed from a comma-separated text resource in a shared static list and
 * finds them by id. Read must run first: it clears the list, parses each line in a fixed column
 * order and sets bRead. GetData then searches that list. Assign copies another record into this
 * one.
 */
using UnityEngine;

/*  무기 정보  */
[System.Serializable]
public class WEAPONINFO
{
    public int id;
    public string prefabName; //프리팹 이름
    public string atlasName; //아틀라스 이름
    public string spriteName; //스프라이트 이름
    public int animation_run; //달리기 애니메이션
    public int animation_wait; //대기 애니메이션

    public int animation_move;
    public int bullets;
    public System.Collections.Generic.List<int> list_skill;
    public int profession;
    public int rank;
    public int ability;
    public int power;
    public float powerPlus;
    public int orgBullets;

    /// <summary>
    /// powerPlus starts at 1 because Read never sets it.
    /// </summary>
    public WEAPONINFO()
    {
        list_skill = new System.Collections.Generic.List<int>();
        powerPlus = 1f;
    }

    [System.NonSerialized]
    static public System.Collections.Generic.List<WEAPONINFO> list = new System.Collections.Generic.List<WEAPONINFO>();

    public virtual void Assign(WEAPONINFO src)
    {
        this.id = src.id;
        this.prefabName = src.prefabName;
        this.atlasName = src.atlasName;
        this.spriteName = src.spriteName;
        this.animation_run = src.animation_run;
        this.animation_wait = src.animation_wait;
        this.animation_move = src.animation_move;
        this.bullets = src.bullets;
        // Builds a new list so later skill edits on either copy leave the other unchanged.
        this.list_skill = new System.Collections.Generic.List<int>(src.list_skill);
        this.profession = src.profession;
        this.rank = src.rank;
        this.ability = src.ability;
        this.power = src.power;
        this.powerPlus = src.powerPlus;
        this.orgBullets = src.orgBullets;

    }

    [System.NonSerialized]
    static public bool bRead = false;

    static public void Read()
    {
        // Clearing first keeps a second call from adding every row twice.
        list.Clear();

        string[] strRead = TxtReader.Read("GameText/common/", "WeaponData", MyGameSetting.Read_Type);

        for (int line = 0; line < strRead.Length; line++)
        {
            // Parsing stops at the first empty line, so any rows after it are never loaded.
            if (strRead[line].Length <= 0) break;
            string[] strToken = strRead[line].Split(","[0]);
            WEAPONINFO class_common = new WEAPONINFO();

            //parse
            int i = 0;
            // Tokens are read in sequence through i, so the file's columns must match this order:
            // id, prefab, three animations, bullets, skills, atlas, sprite, profession, rank,
            // ability.
            class_common.id = int.Parse(strToken[i++]);
            class_common.prefabName = strToken[i++];
            
            class_common.animation_run = int.Parse(strToken[i++]);
            class_common.animation_wait = int.Parse(strToken[i++]);
            class_common.animation_move = int.Parse(strToken[i++]);
            class_common.bullets = int.Parse(strToken[i++]);
            
            // The skills column is semicolon-separated. For example, "3;7" adds 3 and then 7,
            // while an empty column makes int.Parse throw.
            string[] strArray = strToken[i++].Split(";"[0]);
            for (int j = 0; j < strArray.Length; j++) class_common.list_skill.Add(int.Parse(strArray[j]));

            class_common.atlasName = strToken[i++];
            class_common.spriteName = strToken[i++];
            class_common.profession = int.Parse(strToken[i++]);
            class_common.rank = int.Parse(strToken[i++]);
            class_common.ability = int.Parse(strToken[i++]);


            list.Add(class_common);
        }
        bRead = true;
    }

    static public WEAPONINFO GetData(int id)
    {
        // The search is linear, and with duplicate ids the first one loaded wins.
        for (int i = 0; i < list.Count; i++)
            if (list[i].id == id) return list[i];

        Debug.LogError("*WEAPONINFO GetData error - id " + id + " doesn't exist");
        return null;
    }
}
