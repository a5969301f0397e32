using UnityEngine;
/// <summary>
/// 作战中的场景
/// </summary>
public class Scene : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
