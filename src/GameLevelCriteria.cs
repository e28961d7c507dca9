/*
 * Met when the last unlocked level minus 209 compares to level by op; PopulateFromJSON reads
 * "level" and "operator".
 */
using UnityEngine;

public class GameLevelCriteria : OperatorCriteria, ICriteria, IJSONEntity
{
    public int level = 0;
    public string op = "=";
    public void Call()
    {
    }

    public bool IsMet()
    {
        return StringOperate(op, GameManager.GetInstance().GetLastUnlockedLevel() - 209, level);
    }        

    public void PopulateFromJSON(JSONWrapper json)
    {
        json.Get("level", ref level);
        json.Get("operator", ref op);
    }
}
