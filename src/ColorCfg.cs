/*
 * Holds the side colours as static fields and returns the unit or life-slider colour for a side,
 * picked by isEnemy, with red for the friendly side and blue for the enemy.
 */
using UnityEngine;

/// <summary>
/// 颜色配置
/// </summary>
public class ColorCfg : MonoBehaviour {

    /// <summary>
    /// 友方颜色
    /// </summary>
    public static Color FRIEND_COLOR = Color.red;

    /// <summary>
    /// 敌方颜色
    /// </summary>
    public static Color ENEMY_COLOR = Color.blue;

    /// <summary>
    /// 友方血槽颜色
    /// </summary>
    public static Color FRIEND_SLIDER_COLOR = Color.Lerp(Color.red, Color.black, 0.5f);

    /// <summary>
    /// 敌方血槽颜色
    /// </summary>
    public static Color ENEMY_SLIDER_COLOR = Color.Lerp(Color.blue, Color.black, 0.5f);

    public static Color getColor(bool isEnemy)
    {
        if (isEnemy)
        {
            return ENEMY_COLOR;
        }

        return FRIEND_COLOR;
    }

    /// <summary>
    /// Slider colours are each side's colour blended halfway to black by Color.Lerp with t 0.5, so
    /// red (1,0,0) becomes (0.5,0,0).
    /// </summary>
    public static Color getSliderColor(bool isEnemy)
    {
        if (isEnemy)
        {
            return ENEMY_SLIDER_COLOR;
        }

        return FRIEND_SLIDER_COLOR;
    }
}
