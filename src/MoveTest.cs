using UnityEngine;

public class MoveTest:MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moves one unit per second along local x.
		transform.Translate(new Vector3(1*Time.deltaTime, 0, 0));
	}
}
