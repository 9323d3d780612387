/*
 * Loads game data tables from comma-separated text resources into static lists and looks up
 * records by id. For each table class, a static Read asks TxtReader for the lines of one resource
 * under "GameText/common/", splits every line on commas and parses the fields in a fixed column
 * order into a new record appended to a shared static list. Read must run before the lookups,
 * which do linear scans that return the first match, or null or -1 when nothing matches. Integer
 * columns are parsed as float in the current culture and then truncated, so "3.9" becomes 3. The
 * last few classes are plain serializable records for owned items, weapon levels and per-role star
 * maps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

[Serializable]
public class AIINFO
{
  public int id;
  public float cd;
  public int check_time;
  public float time_value;
  public AITERMINFO[] terminfo;
  public int reply;
  public List<AIACTIONINFO> list_action;
  public AIINFO()
  {
    // Read fills both slots, so a row always carries two terms and its line needs all eight term
    // columns.
    this.terminfo = new AITERMINFO[2];
    this.list_action = new List<AIACTIONINFO>();
  }

  [NonSerialized]
  public static List<AIINFO> list = new List<AIINFO>();
  public static void Read()
  {
    // A filled list means the table is already loaded, so repeat calls neither re-read the
    // resource nor add duplicate rows.
    if (AIINFO.list.Count > 0)
    {
      return;
    }
    string[] array = TxtReader.Read("GameText/common/", "TotalAI", (TxtReader.ReaderType) MyGameSetting.Read_Type);
    for (int i = 0; i < array.Length; i++)
    {
      // The first empty line ends the table, and any lines after it are ignored.
      if (array[i].Length <= 0)
      {
        break;
      }
      // ","[0] is the char ',', so this uses the char overload of Split.
      string[] fields = array[i].Split(","[0]);
      AIINFO ai = new AIINFO();
      int index = 0;
      // Fixed columns in order: id, cd, check_time and time_value, then four columns for each
      // term, then reply, which makes 13 columns before the actions start.
      ai.id = (int)float.Parse(fields[index++]);
      ai.cd = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      ai.check_time = (int)float.Parse(fields[index++]);
      ai.time_value = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      for (int j = 0; j < ai.terminfo.Length; j++)
      {
        ai.terminfo[j] = new AITERMINFO();
        ai.terminfo[j].term_select = (int)float.Parse(fields[index++]);
        ai.terminfo[j].select_area = (int)float.Parse(fields[index++]);
        ai.terminfo[j].symbol = (int)float.Parse(fields[index++]);
        ai.terminfo[j].decide_value = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      }
      ai.reply = (int)float.Parse(fields[index++]);
      // The remaining columns are read as (action, probability, cd) triples until the end of the
      // line or an action of 0. For example, a tail of "5,50,1.5,0,9,9,9" yields one action (5,
      // 50, 1.5), and everything from the 0 onward is skipped. A nonzero action must be followed
      // by both of its other columns, or the indexer throws.
      while (index < fields.Length)
      {
        AIACTIONINFO aiactioninfo = new AIACTIONINFO();
        aiactioninfo.action = (int)float.Parse(fields[index++]);
        if (aiactioninfo.action == 0)
        {
          break;
        }
        aiactioninfo.probability = (int)float.Parse(fields[index++]);
        aiactioninfo.cd = float.Parse(fields[index++], CultureInfo.InvariantCulture);
        ai.list_action.Add(aiactioninfo);
      }
      AIINFO.list.Add(ai);
    }
  }
  /// <summary>
  /// Scans in file order, so if an id appears twice, only its first row is ever returned.
  /// </summary>
  public static AIINFO GetData(int id)
  {
    for (int i = 0; i < AIINFO.list.Count; i++)
    {
      if (AIINFO.list[i].id == id)
      {
        return AIINFO.list[i];
      }
    }
    Debug.LogError("*AIINFO GetData error : " + id + " doesn't exist");
    return null;
  }
}

[Serializable]
public class ENEMYAIINFO
{
  public int id;
  public int priority;
  public int lv;
  public static List<ENEMYAIINFO> Read(int id)
  {
    // The resource name is the id followed by "AI", so id 12 reads "12AI". Every call re-reads the
    // resource and returns a fresh list.
    string[] array = TxtReader.Read("GameText/common/", id + "AI", (TxtReader.ReaderType) MyGameSetting.Read_Type);
    var ai = new List<ENEMYAIINFO>();
    for (int i = 0; i < array.Length; i++)
    {
      if (array[i].Length <= 0)
      {
        break;
      }
      var enemyAi = new ENEMYAIINFO();
      string[] fields = array[i].Split(","[0]);
      // Only the first three columns are used; any extra columns on a line are ignored.
      enemyAi.id = (int)float.Parse(fields[0]);
      enemyAi.priority = (int)float.Parse(fields[1]);
      enemyAi.lv = (int)float.Parse(fields[2]);
      ai.Add(enemyAi);
    }
    return ai;
  }
}

[Serializable]
public class ITEMINFO
{
  public int id;
  public int item_value;
  public string effect_name;
  [NonSerialized]
  public static List<ITEMINFO> list = new List<ITEMINFO>();
  public static void Read()
  {
    if (ITEMINFO.list.Count > 0)
    {
      return;
    }
    string[] array = TxtReader.Read("GameText/common/", "ItemData", (TxtReader.ReaderType) MyGameSetting.Read_Type);
    for (int i = 0; i < array.Length; i++)
    {
      if (array[i].Length <= 0)
      {
        break;
      }
      string[] fields = array[i].Split(","[0]);
      ITEMINFO itemInfo = new ITEMINFO();
      int index = 0;
      itemInfo.id = (int)float.Parse(fields[index++]);
      itemInfo.item_value = (int)float.Parse(fields[index++]);
      // The effect name is kept as the raw field text, with no trimming or parsing.
      itemInfo.effect_name = fields[index++];
      if (itemInfo.id == 1006)
      {
        Debug.Log("itemdata read 1006");
      }
      ITEMINFO.list.Add(itemInfo);
    }
  }
  public static ITEMINFO GetData(int id)
  {
    for (int i = 0; i < ITEMINFO.list.Count; i++)
    {
      if (ITEMINFO.list[i].id == id)
      {
        return ITEMINFO.list[i];
      }
    }
    Debug.LogError("*ITEMINFO GetData error : " + id + " doesn't exist");
    return null;
  }
  /// <summary>
  /// Reverse lookup from a value to the id of the first item that has it. Unlike GetData, it logs
  /// nothing and returns -1 on a miss.
  /// </summary>
  public static int GetID_UseValue(int item_value)
  {
    for (int i = 0; i < ITEMINFO.list.Count; i++)
    {
      if (ITEMINFO.list[i].item_value == item_value)
      {
        return ITEMINFO.list[i].id;
      }
    }
    return -1;
  }
}


[Serializable]
public class CALLINFO
{
  public int id;
  public string sound_name;
  public float call_continue;
  public float trace_rate;
  public int id_bullet;
  [NonSerialized]
  public static List<CALLINFO> list = new List<CALLINFO>();
  public static void Read()
  {
    if (CALLINFO.list.Count > 0)
    {
      return;
    }
    string[] array = TxtReader.Read("GameText/common/", "CallerData", (TxtReader.ReaderType) MyGameSetting.Read_Type);
    for (int i = 0; i < array.Length; i++)
    {
      if (array[i].Length <= 0)
      {
        break;
      }
      string[] fields = array[i].Split(","[0]);
      CALLINFO callinfo = new CALLINFO();
      int index = 0;
      callinfo.id = (int)float.Parse(fields[index++]);
      callinfo.sound_name = fields[index++];
      callinfo.call_continue = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      callinfo.trace_rate = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      callinfo.id_bullet = (int)float.Parse(fields[index++]);
      CALLINFO.list.Add(callinfo);
    }
  }
  public static CALLINFO GetData(int id)
  {
    for (int i = 0; i < CALLINFO.list.Count; i++)
    {
      if (CALLINFO.list[i].id == id)
      {
        return CALLINFO.list[i];
      }
    }
    Debug.LogError("*CALLINFO GetData error : " + id + " doesn't exist");
    return null;
  }
  /// <summary>
  /// Only the upper bound is checked: an index past the end gives null, while a negative index
  /// reaches the list indexer and throws ArgumentOutOfRangeException.
  /// </summary>
  public static CALLINFO GetData_index(int idx)
  {
    if (idx >= CALLINFO.list.Count)
    {
      return null;
    }
    return CALLINFO.list[idx];
  }
  /// <summary>
  /// Returns the list position that GetData_index expects, or -1 after logging an error.
  /// </summary>
  public static int GetDataIdx(int id)
  {
    for (int i = 0; i < CALLINFO.list.Count; i++)
    {
      if (CALLINFO.list[i].id == id)
      {
        return i;
      }
    }
    Debug.LogError("*CALLINFO GetDataIdx error : " + id + " doesn't exist");
    return -1;
  }
}

[Serializable]
public class LITTLECALLINFO
{
  public int id;
  public float speed;
  public float time_continue;
  public int effect;
  [NonSerialized]
  public static List<LITTLECALLINFO> list = new List<LITTLECALLINFO>();
  public static void Read()
  {
    if (LITTLECALLINFO.list.Count > 0)
    {
      return;
    }
    string[] array = TxtReader.Read("GameText/common/", "SmallCallData", (TxtReader.ReaderType) MyGameSetting.Read_Type);
    for (int i = 0; i < array.Length; i++)
    {
      if (array[i].Length <= 0)
      {
        break;
      }
      string[] fields = array[i].Split(","[0]);
      LITTLECALLINFO littlecallinfo = new LITTLECALLINFO();
      int index = 0;
      littlecallinfo.id = (int)float.Parse(fields[index++]);
      littlecallinfo.speed = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      littlecallinfo.time_continue = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      littlecallinfo.effect = (int)float.Parse(fields[index++]);
      LITTLECALLINFO.list.Add(littlecallinfo);
    }
  }
  public static LITTLECALLINFO GetData(int id)
  {
    for (int i = 0; i < LITTLECALLINFO.list.Count; i++)
    {
      if (LITTLECALLINFO.list[i].id == id)
      {
        return LITTLECALLINFO.list[i];
      }
    }
    Debug.LogError("*LITTLECALLINFO GetData error : " + id + " doesn't exist");
    return null;
  }
}

[Serializable]
public class EFFECTINFO
{
  public int id;
  public string pos;
  public bool follow;
  public bool rotate;
  [NonSerialized]
  public static List<EFFECTINFO> list = new List<EFFECTINFO>();
  public static void Read()
  {
    if (EFFECTINFO.list.Count > 0)
    {
      return;
    }
    string[] array = TxtReader.Read("GameText/common/", "EffectData", (TxtReader.ReaderType) MyGameSetting.Read_Type);
    for (int i = 0; i < array.Length; i++)
    {
      if (array[i].Length <= 0)
      {
        break;
      }
      string[] fields = array[i].Split(","[0]);
      EFFECTINFO effectinfo = new EFFECTINFO();
      int index = 0;
      effectinfo.id = (int)float.Parse(fields[index++]);
      effectinfo.pos = fields[index++];
      // A flag is true only when its column truncates to exactly 1, so "2" or "0" both give false.
      effectinfo.follow = ((int)float.Parse(fields[index++]) == 1);
      effectinfo.rotate = ((int)float.Parse(fields[index++]) == 1);
      EFFECTINFO.list.Add(effectinfo);
    }
  }
  public static EFFECTINFO GetData(int id)
  {
    for (int i = 0; i < EFFECTINFO.list.Count; i++)
    {
      if (EFFECTINFO.list[i].id == id)
      {
        return EFFECTINFO.list[i];
      }
    }
    // An id of 0 returns null silently, while any other missing id logs a warning.
    if (id != 0)
    {
      Debug.LogWarning("*EFFECTINFO GetData warning : " + id + " doesn't exist");
    }
    return null;
  }
}

[Serializable]
public class SHOPITEMINFO
{
  public int id;
  public int id_achievement;
  public int mat;
  public int pic;
  public float cd;
  public int max_carry;
  public int one_buy;
  public float price;
  public string create_pos;
  public float pig_baseRate;
  public int pig_killValue;
  public float pig_addRate;
  public float pig_maxRate;
  [NonSerialized]
  public static List<SHOPITEMINFO> list_seed = new List<SHOPITEMINFO>();
  [NonSerialized]
  public static List<SHOPITEMINFO> list_item = new List<SHOPITEMINFO>();
  [NonSerialized]
  public static List<SHOPITEMINFO> list_summon = new List<SHOPITEMINFO>();
  [NonSerialized]
  public static List<SHOPITEMINFO> list_iap = new List<SHOPITEMINFO>();
  /// <summary>
  /// Guards Read instead of a list count, because the rows are spread over four lists and any one
  /// of them may stay empty.
  /// </summary>
  [NonSerialized]
  public static bool bRead;

  public static void Read()
  {
    if (SHOPITEMINFO.bRead)
    {
      return;
    }
    string[] array = TxtReader.Read("GameText/common/", "ShopItemData", (TxtReader.ReaderType) MyGameSetting.Read_Type);
    for (int i = 0; i < array.Length; i++)
    {
      if (array[i].Length <= 0)
      {
        break;
      }
      string[] fields = array[i].Split(","[0]);
      SHOPITEMINFO shopiteminfo = new SHOPITEMINFO();
      int index = 0;
      shopiteminfo.id = (int)float.Parse(fields[index++]);
      shopiteminfo.id_achievement = (int)float.Parse(fields[index++]);
      shopiteminfo.mat = (int)float.Parse(fields[index++]);
      shopiteminfo.pic = (int)float.Parse(fields[index++]);
      shopiteminfo.cd = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      shopiteminfo.max_carry = (int)float.Parse(fields[index++]);
      shopiteminfo.one_buy = (int)float.Parse(fields[index++]);
      shopiteminfo.price = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      shopiteminfo.create_pos = fields[index++];
      shopiteminfo.pig_baseRate = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      shopiteminfo.pig_killValue = (int)float.Parse(fields[index++]);
      shopiteminfo.pig_addRate = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      shopiteminfo.pig_maxRate = float.Parse(fields[index++], CultureInfo.InvariantCulture);
      // Integer division picks the list: 0–999 go to summon, 3000–3999 to seed, 4000–4999 to iap,
      // and every other range (such as 1000–2999 or 5000 and up) goes to item. For example, 3005 /
      // 1000 = 3 puts the row in seed.
      int category = shopiteminfo.id / 1000;
      switch (category)
      {
        case 0:
          SHOPITEMINFO.list_summon.Add(shopiteminfo);
          break;
        case 3:
          SHOPITEMINFO.list_seed.Add(shopiteminfo);
          break;
        case 4:
          SHOPITEMINFO.list_iap.Add(shopiteminfo);
          break;
        default:
          SHOPITEMINFO.list_item.Add(shopiteminfo);
          break;
      }
    }
    // Set only after the whole loop, so a parse exception partway through leaves the flag false
    // while the rows added so far stay in their lists.
    SHOPITEMINFO.bRead = true;
  }
  public static SHOPITEMINFO GetItemData(int id)
  {
    for (int i = 0; i < SHOPITEMINFO.list_item.Count; i++)
    {
      if (SHOPITEMINFO.list_item[i].id == id)
      {
        return SHOPITEMINFO.list_item[i];
      }
    }
    // This miss is logged as a warning, while the other three categories log errors.
    Debug.LogWarning("*SHOPITEMINFO GetItemData error : " + id + " doesn't exist");
    return null;
  }
  public static SHOPITEMINFO GetItemData_index(int idx)
  {
    if (idx >= SHOPITEMINFO.list_item.Count)
    {
      return null;
    }
    return SHOPITEMINFO.list_item[idx];
  }
  public static int GetItemIdx(int id)
  {
    for (int i = 0; i < SHOPITEMINFO.list_item.Count; i++)
    {
      if (SHOPITEMINFO.list_item[i].id == id)
      {
        return i;
      }
    }
    Debug.LogError("*SHOPITEMINFO GetItemIdx error : " + id + " doesn't exist");
    return -1;
  }
  public static SHOPITEMINFO GetSeedData(int id)
  {
    for (int i = 0; i < SHOPITEMINFO.list_seed.Count; i++)
    {
      if (SHOPITEMINFO.list_seed[i].id == id)
      {
        return SHOPITEMINFO.list_seed[i];
      }
    }
    Debug.LogError("*SHOPITEMINFO GetSeedData error : " + id + " doesn't exist");
    return null;
  }
  public static SHOPITEMINFO GetSeedData_index(int idx)
  {
    if (idx >= SHOPITEMINFO.list_seed.Count)
    {
      return null;
    }
    return SHOPITEMINFO.list_seed[idx];
  }
  public static int GetSeedIdx(int id)
  {
    for (int i = 0; i < SHOPITEMINFO.list_seed.Count; i++)
    {
      if (SHOPITEMINFO.list_seed[i].id == id)
      {
        return i;
      }
    }
    Debug.LogError("*SHOPITEMINFO GetSeedIdx error : " + id + " doesn't exist");
    return -1;
  }
  public static SHOPITEMINFO GetSummonData(int id)
  {
    for (int i = 0; i < SHOPITEMINFO.list_summon.Count; i++)
    {
      if (SHOPITEMINFO.list_summon[i].id == id)
      {
        return SHOPITEMINFO.list_summon[i];
      }
    }
    Debug.LogError("*SHOPITEMINFO GetSummonData error : " + id + " doesn't exist");
    return null;
  }
  public static SHOPITEMINFO GetSummonData_index(int idx)
  {
    if (idx >= SHOPITEMINFO.list_summon.Count)
    {
      return null;
    }
    return SHOPITEMINFO.list_summon[idx];
  }
  public static int GetSummonIdx(int id)
  {
    for (int i = 0; i < SHOPITEMINFO.list_summon.Count; i++)
    {
      if (SHOPITEMINFO.list_summon[i].id == id)
      {
        return i;
      }
    }
    Debug.LogError("*SHOPITEMINFO GetSummonIdx error : " + id + " doesn't exist");
    return -1;
  }
  public static SHOPITEMINFO GetIapData(int id)
  {
    for (int i = 0; i < SHOPITEMINFO.list_iap.Count; i++)
    {
      if (SHOPITEMINFO.list_iap[i].id == id)
      {
        return SHOPITEMINFO.list_iap[i];
      }
    }
    Debug.LogError("*SHOPITEMINFO GetIapData error : " + id + " doesn't exist");
    return null;
  }
  public static SHOPITEMINFO GetIapData_index(int idx)
  {
    if (idx >= SHOPITEMINFO.list_iap.Count)
    {
      return null;
    }
    return SHOPITEMINFO.list_iap[idx];
  }
  public static int GetIapIdx(int id)
  {
    for (int i = 0; i < SHOPITEMINFO.list_iap.Count; i++)
    {
      if (SHOPITEMINFO.list_iap[i].id == id)
      {
        return i;
      }
    }
    Debug.LogError("*SHOPITEMINFO GetIapIdx error : " + id + " doesn't exist");
    return -1;
  }
  /// <summary>
  /// Any category other than item, seed or summon falls through to the iap list.
  /// </summary>
  public static SHOPITEMINFO GetData(EM_ITEMCATEGORY category, int id)
  {
    SHOPITEMINFO result = null;
    if (category == EM_ITEMCATEGORY.item)
    {
      result = SHOPITEMINFO.GetItemData(id);
    }
    else if (category == EM_ITEMCATEGORY.seed)
    {
      result = SHOPITEMINFO.GetSeedData(id);
    }
    else if (category == EM_ITEMCATEGORY.summon)
    {
      result = SHOPITEMINFO.GetSummonData(id);
    }
    else
    {
      result = SHOPITEMINFO.GetIapData(id);
    }
    return result;
  }
  /// <summary>
  /// Picks the same list as GetData and returns its highest mat plus one. For example, mats 0, 2
  /// and 1 give 3, and an empty list gives 1.
  /// </summary>
  public static int GetMatCount(EM_ITEMCATEGORY category)
  {
    int maxMat = 0;
    List<SHOPITEMINFO> list = null;
    if (category == EM_ITEMCATEGORY.item)
    {
      list = SHOPITEMINFO.list_item;
    }
    else if (category == EM_ITEMCATEGORY.seed)
    {
      list = SHOPITEMINFO.list_seed;
    }
    else if (category == EM_ITEMCATEGORY.summon)
    {
      list = SHOPITEMINFO.list_summon;
    }
    else
    {
      list = SHOPITEMINFO.list_iap;
    }
    for (int i = 0; i < list.Count; i++)
    {
      if (list[i].mat > maxMat)
      {
        maxMat = list[i].mat;
      }
    }
    return maxMat + 1;
  }
}


[Serializable]
public class CL_SEEDUPINFO
{
  public int id;
  public int collectMaxLv;
  public int[] collectValue;
  public int upMaxLv;
  public float[] reduceRate;
  public int[] upGold;
  [NonSerialized]
  public static List<CL_SEEDUPINFO> list = new List<CL_SEEDUPINFO>();

  /// <summary>
  /// The level is clamped only from above, to the last entry. With upMaxLv 3, a level of 5 reads
  /// upGold[2]. A negative level, or an upMaxLv of 0, indexes before the start and throws.
  /// </summary>
  public virtual int GetGold(int lv)
  {
    lv = Mathf.Min(lv, this.upMaxLv - 1);
    return this.upGold[lv];
  }
  /// <summary>
  /// Levels run from 0 to upMaxLv - 1, so an upgrade is possible only while lv is below that count.
  /// </summary>
  public virtual bool CanUp(int lv)
  {
    return lv < this.upMaxLv;
  }
  public static void Read()
  {
    if (CL_SEEDUPINFO.list.Count > 0)
    {
      return;
    }
    string[] array = TxtReader.Read("GameText/common/", "SeedData", (TxtReader.ReaderType) MyGameSetting.Read_Type);
    for (int i = 0; i < array.Length; i++)
    {
      if (array[i].Length <= 0)
      {
        break;
      }
      string[] fields = array[i].Split(","[0]);
      CL_SEEDUPINFO clseedupinfo = new CL_SEEDUPINFO();
      int index = 0;
      // Example line: "7,2,10,20,3,0.1,100,0.2,200,0.3,300" gives id 7, collect values [10, 20],
      // upMaxLv 3, reduce rates [0.1, 0.2, 0.3] and upGold [100, 200, 300]. The counts in the line
      // must match the number of columns that follow them.
      clseedupinfo.id = (int)float.Parse(fields[index++]);
      clseedupinfo.collectMaxLv = (int)float.Parse(fields[index++]);
      clseedupinfo.collectValue = new int[clseedupinfo.collectMaxLv];
      for (int j = 0; j < clseedupinfo.collectMaxLv; j++)
      {
        clseedupinfo.collectValue[j] = (int)float.Parse(fields[index++]);
      }
      clseedupinfo.upMaxLv = (int)float.Parse(fields[index++]);
      clseedupinfo.reduceRate = new float[clseedupinfo.upMaxLv];
      clseedupinfo.upGold = new int[clseedupinfo.upMaxLv];
      for (int j = 0; j < clseedupinfo.upMaxLv; j++)
      {
        clseedupinfo.reduceRate[j] = float.Parse(fields[index++], CultureInfo.InvariantCulture);
        clseedupinfo.upGold[j] = (int)float.Parse(fields[index++]);
      }
      CL_SEEDUPINFO.list.Add(clseedupinfo);
    }
  }
  public static CL_SEEDUPINFO GetData(int id)
  {
    for (int i = 0; i < CL_SEEDUPINFO.list.Count; i++)
    {
      if (CL_SEEDUPINFO.list[i].id == id)
      {
        return CL_SEEDUPINFO.list[i];
      }
    }
    // An id of 0 returns null without a warning, as in EFFECTINFO.
    if (id != 0)
    {
      Debug.LogWarning("*CL_SEEDUPINFO GetData warning : " + id + " doesn't exist");
    }
    return null;
  }
  /// <summary>
  /// Returns the index of the first upGold entry that the gold does not reach. With upGold [100,
  /// 200, 300], gold 50 gives 0, 150 gives 1, and 250 or 999 both give 2, the last index. An
  /// unknown id gives 0, and an empty upGold gives -1.
  /// </summary>
  public static int GetLv(int id, int gold)
  {
    CL_SEEDUPINFO data = CL_SEEDUPINFO.GetData(id);
    if (data == null)
    {
      return 0;
    }
    for (int i = 0; i < data.upGold.Length; i++)
    {
      if (gold < data.upGold[i])
      {
        return i;
      }
    }
    return data.upGold.Length - 1;
  }
  /// <summary>
  /// Returns -1 for an unknown id, and otherwise uses the clamping instance GetGold.
  /// </summary>
  public static int GetGold(int id, int lv)
  {
    CL_SEEDUPINFO data = CL_SEEDUPINFO.GetData(id);
    if (data == null)
    {
      return -1;
    }
    return data.GetGold(lv);
  }
}

[Serializable]
public class OWNITEM
{
  public int id;
  public int count;
  public int max_carry;
  /// <summary>
  /// Copies all three fields from src into this object, so src must not be null.
  /// </summary>
  public virtual void Assign(OWNITEM src)
  {
    this.id = src.id;
    this.count = src.count;
    this.max_carry = src.max_carry;
  }
}

[Serializable]
public class C_OWN
{
  public int id;
  public int count;
}

[Serializable]
public class CL_WEAPONLV
{
  public int id;
  public int lv;
}

[Serializable]
public class C_ROLESTARPLUS
{
  public int id_role;
  public List<int> list_map;
  public C_ROLESTARPLUS()
  {
    this.list_map = new List<int>();
  }
  /// <summary>
  /// Linear membership test. The list starts empty, so it returns false until maps are added.
  /// </summary>
  public virtual bool IsStarGet(int map)
  {
    for (int i = 0; i < this.list_map.Count; i++)
    {
      if (map == this.list_map[i])
      {
        return true;
      }
    }
    return false;
  }

}
