/*
 * Plain data for one mastery table row, filled by MasteryManager from the CSV.
 */
using UnityEngine;

public class Mastery
{
    public int id; // 精通的唯一ID
    public string descKey; // 精通的描述
    public int level = 1; // 当前精通列表人物等级
    public int masteryType = 1; //精通类型
    public int effectPerLevel = 1; // 精通每级加成
    public int minEffectLevel = 1;
    public int maxEffectLevel = 1;
    public float scorePerLevel = 1;
}
