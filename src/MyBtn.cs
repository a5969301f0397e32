/*
 * An empty MonoBehaviour that has only an empty public constructor.
 */
using UnityEngine;

public class MyBtn:MonoBehaviour
{
	public MyBtn()
	{
		
	}
}
