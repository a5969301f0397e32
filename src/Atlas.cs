/*
 * Provides one shared UI atlas, loaded lazily from the others/main prefab in Resources on first
 * access and cached afterwards.
 */
using UnityEngine;
public class Atlas : MonoBehaviour
{
    private UIAtlas _atlas;

    public static Atlas instance;

    //静态工厂方法
    public static Atlas getInstance()
    {
        if (instance == null)
        {
            instance = new Atlas();
        }
        return instance;
    }

    //属性  
    public UIAtlas atlas
    {
        get
        {
            //单例模式  
            if (_atlas == null)
            {
                _atlas = (Resources.Load("others/main", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
            }
            return _atlas;
        }
    }
}
