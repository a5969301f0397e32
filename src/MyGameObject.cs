/*
 * Computes a sprite depth from a chain of parent MyGameObject components. depthLevel is 10 with no
 * parent and one less than the parent's level for each step down. FixedUpdate writes myDepth to
 * the attached UISprite on every physics step.
 */
using UnityEngine;

public class MyGameObject:MonoBehaviour
{
	
	
	private UISprite _parentSp;
	private int _depthId;
	
	
	
	public int depthLevel
	{
		get
		{
			if(_parentSp)
			{
				
				return _parentSp.GetComponent<MyGameObject>().depthLevel - 1;
			}
			else
			{
				return 10;
			}
		}
	}
	
	public int parentDepthId
	{
		get
		{
			if(_parentSp)
			{
				return _parentSp.GetComponent<MyGameObject>().depthId;
				
			}
			else
			{
				return 1;
			}
		}
	}
	
	public UISprite parentSp
	{
		set
		{
			_parentSp = value;
			print("设置父级sp成功！ _parentSp = " + _parentSp);
		}
		get
		{
			return _parentSp;
		}
	}
	
	
	public int depthId
	{
		set
		{
			_depthId = value;
		}
		get
		{
			return _depthId;
		}
	}
	
	public int myDepth
	{
		get
		{
			if(_parentSp == null)
			{
				print("没有父级的sp！");
				return 0;
			}
			// This multiplies 100 raised to the parent's depthLevel by the parent's depthId, then
			// adds this object's own depthId.
			return (int)(Mathf.Pow(100, _parentSp.GetComponent<MyGameObject>().depthLevel)) 
							* this.parentDepthId + depthId;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void FixedUpdate()
	{
		UISprite sp = transform.GetComponent<UISprite>();
		if(sp)
		{
			sp.depth = myDepth;
			print("sp.depth = " + sp.depth);
		}
	}
}
