/*
 * Fixed NGUI panel depths, where higher values draw over lower ones. Units and buildings sit
 * lowest, then guide and top info, then the end-game and modal windows from 30000 up.
 */
using UnityEngine;

public class DepthCfg : MonoBehaviour
{
    //建筑缩进9001
    public static int BUILDING = 9001;
    //单位所在的容器缩进9100
    public static int UNIT_CONTAINER = 9100;
    //单位按钮所在的容器缩进9500
    public static int UNITBTN_CONTAINER = 9500;
    //帮助窗口缩进10000
    public static int GUIDE_WINDOW = 10000;
    //头部上方的信息采用20000
    public static int TOP_INFO = 20000;
    //结束窗口采用30000
    public static int YOU_WIN_LOSE = 30000;
    //评分窗口采用30010
    public static int SCORE_INFO = 30010;
    /// <summary>
    /// These sit between YOU_WIN_LOSE (30000) and SCORE_INFO (30010). ConfigWindow puts its buttons
    /// at CONFIG_WINDOW + 1 and + 2.
    /// </summary>
    public static int HELP_WINDOW = 30001;
    public static int CONFIG_WINDOW = 30002;
    public static int RANK_WINDOW = 30003;



}
