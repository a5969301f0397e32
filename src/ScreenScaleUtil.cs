/*
 * Builds a GUI matrix that maps an 800 by 480 design layout onto the real screen and centers it,
 * either fitting the layout whole or filling the screen. Setting ScreenSize or ScaleType rebuilds
 * the cached matrix and rate only when the value changes, while Update always rebuilds them.
 * BeginScreenScale saves GUI.matrix and multiplies the scale in, and EndScreenScale restores it,
 * so the two are paired around drawing code.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 屏幕适配类
/// </summary>
public static class ScreenScaleUtil
{
	//屏幕转化矩阵
    private static Matrix4x4 scaleMatrix = Matrix4x4.identity;
    public static Matrix4x4 ScaleMatrix
    {
        get { return scaleMatrix; }
    }
	//适配类型
    private static ScreenScaleType scaleType = ScreenScaleType.None;
    public static ScreenScaleType ScaleType
    {
        get { return scaleType; }
        set
        {
            if (value != scaleType)
            {
                scaleType = value;
                scaleMatrix = GetScreenScaleMatrix(screenSize, scaleType, out scaleRate);
            }
        }
    }
    //screenSize: GUI的分辨率
    private static Vector2 screenSize = new Vector2(800, 480);
    public static Vector2 ScreenSize
    {
        get { return screenSize; }
        set
        {
            if (value != screenSize)
            {
                screenSize = value;
                scaleMatrix = GetScreenScaleMatrix(screenSize, scaleType, out scaleRate);
            }
        }
    }
    private static float scaleRate = 1;
    public static float ScaleRate
    {
        get { return scaleRate; }
    }

    /// <summary>
    /// Setting the property, not the field, makes the setter build the first Fit matrix, because
    /// Fit differs from the initial None.
    /// </summary>
    static ScreenScaleUtil()
    {
        ScaleType = ScreenScaleType.Fit;
    }

    public static void Update()
    {
        scaleMatrix = GetScreenScaleMatrix(screenSize, scaleType, out scaleRate);
    }

    public static Matrix4x4 GetScreenScaleMatrix(Vector2 screenSize, ScreenScaleType scaleType)
    {
        float scaleRate = 1;
        return GetScreenScaleMatrix(screenSize, scaleType, out scaleRate);
    }

    public static Matrix4x4 GetScreenScaleMatrix(Vector2 screenSize, ScreenScaleType scaleType, out float rate)
    {
        rate = 1;
        if (scaleType == ScreenScaleType.None)
        {
            return Matrix4x4.identity;
        }
        else
        {
            //与设定的分辨率宽高比相比较
            if ((float)Screen.width / Screen.height < screenSize.x / screenSize.y)
            {
                //如果需要横向填满屏幕
                if (scaleType == ScreenScaleType.Fit)
                {
                    // Here the screen is narrower than the design aspect. Fit scales by width so
                    // the whole layout fits: 1024 by 768 gives rate 1.28 and a vertical offset of
                    // (768 − 614.4) / 2 = 76.8. Full scales by height instead, giving 1.6 and an x
                    // offset of −128, which pushes the sides off screen.
                    rate = Screen.width / screenSize.x;
                }
                //如果需要纵向填满屏幕
                else if (scaleType == ScreenScaleType.Full)
                {
                    rate = Screen.height / screenSize.y;
                }
            }
            else
            {
                if (scaleType == ScreenScaleType.Fit)
                {
                    rate = Screen.height / screenSize.y;
                }
                else if (scaleType == ScreenScaleType.Full)
                {
                    rate = Screen.width / screenSize.x;
                }
            }
            Vector3 offset = new Vector3((Screen.width - screenSize.x * rate) / 2, (Screen.height - screenSize.y * rate) / 2);
            return Matrix4x4.TRS(offset, Quaternion.identity, new Vector3(rate, rate, 1));
        }
    }

    private static List<Matrix4x4> lstMats = new List<Matrix4x4>();

    public static void BeginScreenScale()
    {
        // Only one level is kept: a second Begin before End returns without touching GUI.matrix,
        // so the list never holds more than one matrix.
        if (lstMats.Count > 0)
            return;

        lstMats.Add(GUI.matrix);

        GUI.matrix *= ScaleMatrix;
    }

    public static void BeginScreenScale(ScreenScaleType scaleType)
    {
        if (lstMats.Count > 0)
            return;

        lstMats.Add(GUI.matrix);

        // Uses the given type for this call only; the stored ScaleType and ScaleMatrix are left
        // unchanged.
        GUI.matrix *= GetScreenScaleMatrix(screenSize, scaleType);
    }

    public static void EndScreenScale()
    {
        // An End without a matching Begin does nothing.
        if (lstMats.Count <= 0)
            return;

        GUI.matrix = lstMats[lstMats.Count - 1];

        lstMats.RemoveAt(lstMats.Count - 1);
    }
}
