/*
 * Loads game data tables from text resources into static collections and serves lookups from them.
 * Each class's static Read gets an array of lines from TxtReader, either from a folder chosen by
 * Global.LocalPath or from "GameText/common/". It splits each line on a delimiter, parses the
 * fields by position and stores one record per line. GetData methods then search those
 * collections, so Read has to run before any lookup returns data. A malformed line stops the load
 * with the exception thrown by int.Parse, float.Parse or an out-of-range index. The record classes
 * also have Assign methods, which copy one record into another and give the copy its own arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class TableTutorialTranslate
{
    /// <summary>
    /// Keyed by boxed int id, so a duplicate id in the data makes Hashtable.Add throw
    /// ArgumentException and stops the rest of the load.
    /// </summary>
    [NonSerialized]
    public static Hashtable table = new Hashtable();
    // Create table format
    public int id;
    public string sub;
    public string text;
    public static void Read()
    {
        // Clear old data
        table.Clear();

        string[] txts = TxtReader.Read("GameText/" + Global.LocalPath,
            "Tutorial_Text", (TxtReader.ReaderType)MyGameSetting.Read_Type);

        for (int i = 0; i < txts.Length; i++)
        {
            // A line of zero or one characters ends the whole loop, not just that line, so any
            // rows after a blank line are never read.
            if (txts[i].Length <= 1)
                break;

            // Create data
            string[] texts = txts[i].Split("$"[0]);
            TableTutorialTranslate newData = new TableTutorialTranslate();

            int idx = 0;
            newData.id = int.Parse(texts[idx++]);
            newData.sub = texts[idx++];
            newData.text = texts[idx++];

            table.Add(newData.id, newData);
        }
    }

    /// <summary>
    /// On a missing id the warning is only logged; the Hashtable indexer then returns null for the
    /// absent key, so callers get null.
    /// </summary>
    public static TableTutorialTranslate GetData(int id)
    {
        // Find table
        if (!table.ContainsKey(id))
            Debug.LogWarning("*TableTutorialTranslate Warning - GetData fail can't find id : " + id);
        return table[id] as TableTutorialTranslate;
    }
}

/// <summary>
/// Holds costs in row order, so a row's position in the file is its level index.
/// </summary>
[Serializable]
public class TableSkillCost
{
    [NonSerialized]
    public static List<int> list = new List<int>();

    public static void Read()
    {
        // Clear old data
        list.Clear();

        string[] txts = TxtReader.Read("GameText/common/",
            "SkillUpCost", (TxtReader.ReaderType)MyGameSetting.Read_Type);

        for (int i = 0; i < txts.Length; i++)
        {
            if (txts[i].Length <= 1)
                break;

            // Only the second comma-separated column is kept; the first is skipped.
            string[] texts = txts[i].Split(","[0]);

            // set skillpoints
            list.Add(int.Parse(texts[1]));
        }
    }

    /// <summary>
    /// Clamps the level to the last entry: with 5 costs, lv 9 reads list[4]. A negative lv, or an
    /// empty list where Min gives -1, throws ArgumentOutOfRangeException.
    /// </summary>
    public static int GetData(int lv)
    {
        return list[Mathf.Min(lv, list.Count - 1)];
    }
}

/// <summary>
/// Plain record with a static list; this class has no Read, so the list holds only what callers
/// add.
/// </summary>
[Serializable]
public class TableIapInfo
{
    [NonSerialized]
    public static List<TableIapInfo> list = new List<TableIapInfo>();
    public int id;
    public int type;
    public string atlasName;
    public string spriteName;
    public int quantity;
    public float price;
}

[Serializable]
public class TableIapTranslate
{
    public int id;
    public string sub;
    public string content;
    /// <summary>
    /// Starting sub and content as empty strings keeps both fields non-null.
    /// </summary>
    public TableIapTranslate()
    {
        sub = string.Empty;
        content = string.Empty;
    }

    [NonSerialized]
    public static List<TableIapTranslate> list = new List<TableIapTranslate>();
    public static void Read()
    {
        // Clear old data
        list.Clear();

        // Unlike the other readers, this passes an extra "#" argument to TxtReader.Read.
        string[] txts = TxtReader.Read("GameText/" + Global.LocalPath,
            "Iap", "#", (TxtReader.ReaderType)MyGameSetting.Read_Type);

        for (int i = 0; i < txts.Length; i++)
        {
            if (txts[i].Length <= 1)
                break;

            // Create data
            string[] texts = txts[i].Split("$"[0]);

            int idx = 0;
            TableIapTranslate newData = new TableIapTranslate();
            newData.id = int.Parse(texts[idx++]);
            newData.sub = texts[idx++];
            newData.content = texts[idx++];

            list.Add(newData);
        }
    }

    /// <summary>
    /// Linear search that returns the first record with a matching id, so with duplicate ids the
    /// earlier line wins. It returns null without logging when the id is absent.
    /// </summary>
    public static TableIapTranslate GetData(int id)
    {
        foreach (TableIapTranslate iapTrans in list)
        {
            if (iapTrans.id == id)
                return iapTrans;
        }
        return null;
    }
}

/// <summary>
/// Each data line is a single integer, and its position is the day index.
/// </summary>
[Serializable]
public class TableDailyAward
{
    [NonSerialized]
    public static List<int> list = new List<int>();

    public static void Read()
    {
        // Clear old data
        list.Clear();

        string[] txts = TxtReader.Read("GameText/common/",
            "DailyGift", (TxtReader.ReaderType)MyGameSetting.Read_Type);

        for (int i = 0; i < txts.Length; i++)
        {
            if (txts[i].Length <= 1)
                break;

            list.Add(int.Parse(txts[i]));
        }
    }

    /// <summary>
    /// Days past the end of the list give 0. A negative day passes the check and makes list[day]
    /// throw ArgumentOutOfRangeException.
    /// </summary>
    public static int GetData(int day)
    {
        if (day < list.Count)
        {
            return list[day];
        }
        return 0;
    }
}

[Serializable]
public class TableNotice
{
    /// <summary>
    /// The first line of the file is treated as the repeat setting, and every later line is one
    /// notice string.
    /// </summary>
    public static void Read()
    {
        FSLocalNotification.listNotice.Clear();

        string[] txts = TxtReader.Read("GameText/" + Global.LocalPath,
            "notice", (TxtReader.ReaderType)MyGameSetting.Read_Type);

        // An empty file makes txts[0] throw before anything is added.
        FSLocalNotification.SetRepeat(txts[0]);

        for (int i = 1; i < txts.Length; i++)
        {
            if (txts[i].Length <= 1)
                break;

            FSLocalNotification.listNotice.Add(txts[i]);
        }
    }
}

[Serializable]
public class ROLEAREAINFO
{
    public int mass;	// 質量值
    public int hp;	// 該區塊血量
    public string effect_die;	// 毀滅後產生的特效
    public int frame_die;	// 特效持續的時間
    public string dieSound; //explode sound
    public string effect_hurt;	// 該區塊受到攻擊時產生的特效
    /// <summary>
    /// Copies every field; the strings are immutable, so sharing them with src is harmless.
    /// </summary>
    public virtual void Assign(ROLEAREAINFO src)
    {
        mass = src.mass;
        hp = src.hp;
        effect_die = src.effect_die;
        frame_die = src.frame_die;
        dieSound = src.dieSound;
        effect_hurt = src.effect_hurt;
    }
}

[Serializable]
public class ROLEINFO
{
    [NonSerialized]
    public static List<ROLEINFO> list = new List<ROLEINFO>();
    /// <summary>
    /// The end-of-line notes are in Chinese: id, model id, size, score gained on breaking, player's
    /// avoid rate in percent, move speed and its max, run speed and its max, immune states (0
    /// nothing, 1 iceball), and what it becomes after exploding.
    /// </summary>
    public int id;	//	編號
    public string id_model;	// 模型編號
    public float size;	//	大小
    public int score;	//	擊碎獲得的分數點數
    public int avoid;	//	主角受攻擊的避免率(%)
    public float speed_move;	//	移動時速度
    public float maxspeed_move;	//	移動時最高速度
    public float speed_run;	//	衝刺時速度
    public float maxspeed_run;	//	衝刺時最高速度
    public int[] invalid_state;	//	免疫狀態   目前0 = nothing，1=iceball
    public string id_meat; //	爆炸後變成食物

    // 結構
    public List<ROLEAREAINFO> list_areainfo;
    public int[] behaviorAmount; //	This object kill count [0]jump,[1]digif,[2]other

    public ROLEINFO()
    {
        this.list_areainfo = new List<ROLEAREAINFO>();
        // Three counters, indexed as the note on behaviorAmount describes.
        this.behaviorAmount = new int[3];
    }

    /// <summary>
    /// Arrays are cloned and each area gets a fresh ROLEAREAINFO, so later edits to the copy do not
    /// touch src. The areas are appended to the existing list_areainfo rather than replacing it.
    /// </summary>
    public virtual void Assign(ROLEINFO src)
    {
        id = src.id;
        id_model = src.id_model;
        size = src.size;
        score = src.score;
        avoid = src.avoid;
        speed_move = src.speed_move;
        maxspeed_move = src.maxspeed_move;
        speed_run = src.speed_run;
        maxspeed_run = src.maxspeed_run;
        invalid_state = (int[])src.invalid_state.Clone();
        id_meat = src.id_meat;
        for (int i = 0; i < src.list_areainfo.Count; i++)
        {
            ROLEAREAINFO cur = new ROLEAREAINFO();
            cur.Assign(src.list_areainfo[i]);
            list_areainfo.Add(cur);
        }
        behaviorAmount = (int[])src.behaviorAmount.Clone();
    }

    /// <summary>
    /// State 0 is never reported as immune, even when the invalid_state list contains 0; other
    /// states return true only if listed.
    /// </summary>
    public virtual bool Check_Invalidstate(int state)
    {
        if (state == 0)
            return false;

        for (int i = 0; i < invalid_state.Length; i++)
        {
            if (invalid_state[i] == state)
                return true;
        }

        return false;
    }

    // Read txt
    public static void Read()
    {
        list.Clear();

        string[] txts = TxtReader.Read("GameText/common/", "RoleData", (TxtReader.ReaderType)MyGameSetting.Read_Type);

        for (int i = 0; i < txts.Length; i++)
        {
            // Here only a truly empty line ends the loop, unlike the <= 1 check in the translation
            // tables.
            if (txts[i].Length <= 0)
                break;

            // Fixed layout: nine scalar columns, then a ';'-joined immunity list, then id_meat,
            // followed by repeated six-column area groups.
            string[] texts = txts[i].Split(","[0]);

            // Create data
            ROLEINFO info = new ROLEINFO();
            int idx = 0;

            // Set data
            info.id = int.Parse(texts[idx++]);
            info.id_model = texts[idx++];
            info.size = float.Parse(texts[idx++], CultureInfo.InvariantCulture);
            info.score = int.Parse(texts[idx++]);
            info.avoid = int.Parse(texts[idx++]);
            info.speed_move = float.Parse(texts[idx++], CultureInfo.InvariantCulture);
            info.maxspeed_move = float.Parse(texts[idx++], CultureInfo.InvariantCulture);
            info.speed_run = float.Parse(texts[idx++], CultureInfo.InvariantCulture);
            info.maxspeed_run = float.Parse(texts[idx++], CultureInfo.InvariantCulture);

            string[] states;
            // "1;2" becomes [1, 2] and "0" becomes [0]; an empty column makes int.Parse throw.
            states = texts[idx++].Split(";"[0]);
            info.invalid_state = new int[states.Length];
            for (int j = 0; j < states.Length; j++)
                info.invalid_state[j] = int.Parse(states[j]);

            info.id_meat = texts[idx++];

            // Reads six-column groups (mass, hp, effect_die, frame_die, dieSound, effect_hurt)
            // until the columns run out. A trailing group that is cut short with nonzero hp throws
            // IndexOutOfRangeException.
            for (; idx < texts.Length; )
            {
                ROLEAREAINFO areainfo = new ROLEAREAINFO();
                areainfo.mass = int.Parse(texts[idx++]);
                areainfo.hp = int.Parse(texts[idx++]);

                // break when no hp data
                if (areainfo.hp == 0)
                    break;

                areainfo.effect_die = texts[idx++];
                areainfo.frame_die = int.Parse(texts[idx++]);
                areainfo.dieSound = texts[idx++];
                areainfo.effect_hurt = texts[idx++];

                // Add to role
                info.list_areainfo.Add(areainfo);
            }

            // Add to list
            list.Add(info);
        }
    }

    /// <summary>
    /// Returns the first match; a missing id logs an error and returns null, so callers must check.
    /// </summary>
    public static ROLEINFO GetData(int id)
    {
        foreach (ROLEINFO info in list)
        {
            if (info.id == id)
                return info;
        }
        Debug.LogError("*ROLEINFO GetData error : " + id + " doesn't exist");
        return null;
    }
}

[Serializable]
public class PLAYERSOUNDINFO
{
    public string name;               // 名子
    public int heap_value;            // key

    public virtual void Assign(PLAYERSOUNDINFO src)
    {
        name = src.name;
        heap_value = src.heap_value;
    }
}

/// <summary>
/// One row per playable role; the list order is what GetData_index and GetIdx address.
/// </summary>
[Serializable]
public class PLAYERROLEINFO
{
    [NonSerialized]
    public static List<PLAYERROLEINFO> list = new List<PLAYERROLEINFO>();
    public int id;
    public int id_achievement;		//成就key
    public int mat;                 // material
    public int pic;                 // pic

    public int up_point;                 // Average point added per level up
    public int max_point;                 // Maximum value
    public int id_weapon;               // Attack target ++ value

    public int mp;                    // Magic start value
    public int mp_recover;            // Magic recovery +
    public int skill;                 // Skill control

    public bool skill_run;            // Run in skill
    public int skill_cd;              // Skill gauge
    public int skill_mp;              // Skill usage magic value

    public int unlock_term;           // Unlock term
    public int unlock_value;          // unlock value
    public int unlock_count;          // Accomplish N times

    public int special_ability;
    public int special_value;

    public PLAYERSOUNDINFO[] soundinfo;
    public virtual void Assign(PLAYERROLEINFO src)
    {
        id = src.id;
        id_achievement = src.id_achievement;
        mat = src.mat;
        pic = src.pic;
        up_point = src.up_point;
        max_point = src.max_point;

        id_weapon = src.id_weapon;

        mp = src.mp;
        mp_recover = src.mp_recover;
        skill = src.skill;

        skill_run = src.skill_run;
        skill_cd = src.skill_cd;
        skill_mp = src.skill_mp;

        unlock_term = src.unlock_term;
        unlock_value = src.unlock_value;
        unlock_count = src.unlock_count;

        special_ability = src.special_ability;
        special_value = src.special_value;

        // Builds fresh sound entries sized to src, so the copy does not share the array or its
        // elements with src.
        soundinfo = new PLAYERSOUNDINFO[src.soundinfo.Length];
        for (int i = 0; i < soundinfo.Length; i++)
        {
            soundinfo[i] = new PLAYERSOUNDINFO();
            this.soundinfo[i].Assign(src.soundinfo[i]);
        }
    }

    // 讀取 參數
    public static void Read()
    {
        // Unlike the role and table readers above, this skips the load entirely if the list
        // already has entries, so a second call will not pick up changed data.
        if (list.Count > 0) return;

        string[] txts = TxtReader.Read("GameText/common/", "PlayerData", (TxtReader.ReaderType)MyGameSetting.Read_Type);

        for (int i = 0; i < txts.Length; i++)
        {
            if (txts[i].Length <= 0)
                break;

            string[] texts = txts[i].Split(","[0]);
            PLAYERROLEINFO info = new PLAYERROLEINFO();
            int idx = 0;

            info.id = int.Parse(texts[idx++]);
            // These two logs print the id and the raw next column before it is parsed as
            // id_achievement.
            Debug.Log(info.id);
            Debug.Log(texts[idx]);
            info.id_achievement = int.Parse(texts[idx++]);
            info.mat = int.Parse(texts[idx++]);
            info.pic = int.Parse(texts[idx++]);
            info.up_point = int.Parse(texts[idx++]);
            info.max_point = int.Parse(texts[idx++]);
            info.id_weapon = int.Parse(texts[idx++]);

            info.mp = int.Parse(texts[idx++]);
            info.mp_recover = int.Parse(texts[idx++]);
            info.skill = int.Parse(texts[idx++]);
            // Only the value 1 turns this on; any other number gives false.
            info.skill_run = int.Parse(texts[idx++]) == 1 ? true : false;
            info.skill_cd = int.Parse(texts[idx++]);
            info.skill_mp = int.Parse(texts[idx++]);

            info.unlock_term = int.Parse(texts[idx++]);
            info.unlock_value = int.Parse(texts[idx++]);
            info.unlock_count = int.Parse(texts[idx++]);

            info.special_ability = int.Parse(texts[idx++]);
            info.special_value = int.Parse(texts[idx++]);

            // Every row must end with exactly three pairs, heap_value then name, which makes 24
            // columns in all; fewer columns throw IndexOutOfRangeException.
            int cnt = 3;
            info.soundinfo = new PLAYERSOUNDINFO[cnt];
            for (int j = 0; j < cnt; j++)
            {
                info.soundinfo[j] = new PLAYERSOUNDINFO();
                info.soundinfo[j].heap_value = int.Parse(texts[idx++]);
                info.soundinfo[j].name = texts[idx++];
            }

            // Add to list
            list.Add(info);
        }
    }

    public static PLAYERROLEINFO GetData(int id)
    {
        foreach (PLAYERROLEINFO info in list)
        {
            if (info.id == id)
                return info;
        }
        Debug.LogError("*PLAYERROLEINFO GetData error : " + id + " doesn't exist");
        return null;
    }

    /// <summary>
    /// Indexes by position in the list, not by id; a negative idx passes the check and throws.
    /// </summary>
    public static PLAYERROLEINFO GetData_index(int idx)
    {
        return (idx < list.Count ? list[idx] : null);
    }

    /// <summary>
    /// Returns the list position of the first role with this id, or -1 when none matches.
    /// </summary>
    public static int GetIdx(int id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
                return i;
        }
        return -1;
    }
}

[Serializable]
public class ENEMYROLEINFO
{
    [NonSerialized]
    public static List<ENEMYROLEINFO> list = new List<ENEMYROLEINFO>();
    public int id;
    /// <summary>
    /// The Chinese notes say: size; whether it actively chases; delay before first finding or
    /// re-targeting; display style (0 faces right, 1 faces the player); sounds; chance of the NPC
    /// making a sound; spawn effect and its duration; trace type (1 skip obstacles, 2 stall); trace
    /// rate; move offset; and the usable AI modes (1 charge, 2 turn back off walls).
    /// </summary>
    public float size;			    // 大小
    public bool focus;			    // true = 會主動追蹤
    public float trace_delay;		// 第一次找到目標或re-target 所需的時間
    public int showtype;                // 顯示樣式0:朝右 1:面向主角
    public string[] sound_name;		// 聲音
    public int sound_probability;	// NPC產生聲音的機率
    public string effect_create;	// 產生時的特效
    public int effect_frame;		// 特效持續的時間
    public int trace_type;		    // 1 = 略過障礙 2 = 停滯
    public float trace_rate;		// 追蹤率
    public float moveShift;         //移動偏移
    public bool canBack; // can back
    public int[] ai;		// 可採取的AI (目前 1 = 衝撞  2 = 撞牆折返)

    /// <summary>
    /// Clones both arrays so the copy owns them; a null sound_name or ai in src throws
    /// NullReferenceException.
    /// </summary>
    public virtual void Assign(ENEMYROLEINFO src)
    {
        id = src.id;
        size = src.size;
        focus = src.focus;
        trace_delay = src.trace_delay;
        showtype = src.showtype;
        sound_name = (string[])src.sound_name.Clone();
        sound_probability = src.sound_probability;
        effect_create = src.effect_create;
        effect_frame = src.effect_frame;
        trace_type = src.trace_type;
        trace_rate = src.trace_rate;
        moveShift = src.moveShift;
        canBack = src.canBack;
        ai = (int[])src.ai.Clone();
    }

    public static void Read()
    {
        // Same once-only guard as the player table: an already filled list is never reloaded.
        if (list.Count > 0) return;

        string[] txts = TxtReader.Read("GameText/common/", "EnemyData", (TxtReader.ReaderType)MyGameSetting.Read_Type);

        for (int i = 0; i < txts.Length; i++)
        {
            if (txts[i].Length <= 0)
                break;

            string[] texts = txts[i].Split(","[0]);
            ENEMYROLEINFO info = new ENEMYROLEINFO();
            int idx = 0;

            info.id = int.Parse(texts[idx++]);
            info.size = float.Parse(texts[idx++], CultureInfo.InvariantCulture);
            // Only the exact text "0" gives false; any other text, including an empty column,
            // gives true. canBack follows the same rule.
            info.focus = texts[idx++] == "0" ? false : true;
            info.trace_delay = float.Parse(texts[idx++], CultureInfo.InvariantCulture);

            info.showtype = int.Parse(texts[idx++]);
            // Splitting an empty column yields one empty name, so sound_name always has at least
            // one element.
            string[] sn = texts[idx++].Split(";"[0]);
            info.sound_name = new string[sn.Length];
            for (int j = 0; j < sn.Length; j++)
                info.sound_name[j] = sn[j];
            info.sound_probability = int.Parse(texts[idx++]);

            info.effect_create = texts[idx++];
            info.effect_frame = int.Parse(texts[idx++]);
            info.trace_type = int.Parse(texts[idx++]);
            info.trace_rate = float.Parse(texts[idx++], CultureInfo.InvariantCulture);
            info.moveShift = float.Parse(texts[idx++], CultureInfo.InvariantCulture);
            info.canBack = texts[idx++] == "0" ? false : true;

            // The ai column is ';'-joined like the sound names, but each part must parse as an int
            // or the load stops.
            string[] ai = texts[idx++].Split(";"[0]);
            info.ai = new int[ai.Length];
            for (int j = 0; j < ai.Length; j++)
                info.ai[j] = int.Parse(ai[j]);

            list.Add(info);
        }
    }

    /// <summary>
    /// Returns the first matching enemy; a missing id logs an error and returns null.
    /// </summary>
    public static ENEMYROLEINFO GetData(int id)
    {
        foreach (ENEMYROLEINFO info in list)
        {
            if (info.id == id)
                return info;
        }
        Debug.LogError("*ENEMYROLEINFO GetData error : " + id + " doesn't exist");
        return null;
    }
}
