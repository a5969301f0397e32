/*
 * Turns accumulated experience into a level and into progress within that level, using the
 * LEVEL_EXPS thresholds. LEVEL_BEISHU holds one multiplier per level index.
 */
using UnityEngine;

public class ExpCfg : MonoBehaviour
{
    public static float KILL_EXP = 200;//杀死单位得到经验
    public static float[] LEVEL_EXPS = { 0, 0,600 ,1500, 2700 };//升级经验数组
    public static float[] LEVEL_BEISHU = { 1 ,1.1f, 1.2f, 1.3f, 1.4f };//升级倍数

    /// <summary>
    /// 通过经验获得等级
    /// </summary>
    /// <param name="exp"></param>
    /// <returns></returns>
    public static int getLevleByExp(float exp)
    {
        // Scans from the top and returns the first index the experience strictly exceeds. For
        // example, 1600 gives level 3, exactly 600 gives 1, and 0 or less falls through to 1.
        for (int i = LEVEL_EXPS.Length - 1; i >= 0; i--)
        {
            if (exp  > LEVEL_EXPS[i])
            {
                return i;
            }
        }
        return 1;
    }

    /// <summary>
    /// 获得当前等级升级经验的百分比(0-1.0)
    /// </summary>
    /// <param name="level">当前lv</param>
    /// <param name="exp">总经验</param>
    public static float getCurLevelRatio(int level, float exp)
    {
        // The top level, 4, reports full progress because there is no next threshold to divide by.
        if (level == LEVEL_EXPS.Length - 1)
        {
            return 1.0f;
        }
        float deltaExp = exp - LEVEL_EXPS[level];
        if (deltaExp < 0)
        {
            
            Debug.LogError("经验值计算有误!");
            return 0;
        }
        // Example: level 2 with 1050 exp gives (1050 - 600) / (1500 - 600) = 0.5.
        float ratio = deltaExp / (LEVEL_EXPS[level + 1] - LEVEL_EXPS[level]);
        return ratio;
    }
}
