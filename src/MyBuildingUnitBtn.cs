/*
 * Base component for building and recruit buttons. initEvent wires the NGUI events of ui to a
 * press nudge, a drag-out restore and the virtual build click. Subclasses must set ui, basicPanel
 * and the rest position before calling initEvent.
 */
using UnityEngine;
/// <summary>
/// 用于构建建筑 和 招募兵种 的抽象类
/// </summary>
public class MyBuildingUnitBtn:MonoBehaviour
{
	public GameObject prefeb = null;
	public UIPanel basicPanel = null;
	public GameObject ui = null;
	
	protected float basicPanelX;
	protected float basicPanelY;
	
	public UIButton btn = null;	//用于building时显示按钮是否被点击
	public UISprite sp = null;
	public UISprite bgSp = null;//值显示该按钮是否可用
	public UISlider slider = null;
	public UILabel label = null;
	public UILabel priceLb = null;
	public UISprite goldSp = null;
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	public float progress = 0f;//进度
	
	/// <summary>
	/// This moves the panel back to its rest position and plays the button effect sound.
	/// </summary>
	protected void positionBack()
	{
		this.basicPanel.transform.localPosition = new Vector3(basicPanelX, basicPanelY, 0);
		Main.getInstance().playEffectSound("button");
	}
	
	protected void onDragOut(GameObject button)
	{
		positionBack();
	}
	
	protected void onPress(GameObject button, bool b)
	{
		// The panel only nudges 3 right and 3 down while btn is enabled.
		if(b && this.btn.enabled)
		{
			this.basicPanel.transform.localPosition = new Vector3(basicPanelX+3, basicPanelY - 3, 0);
		}
	}
	
	public void onHover(GameObject button, bool b)
	{
		
	}
	
	public virtual void build(GameObject button)
	{
		
	}
	
	
	protected void initEvent()
	{
		// Assigning with = replaces any handler already set on that listener.
		UIEventListener.Get(ui).onClick = build;
		UIEventListener.Get(ui).onPress = onPress;
		UIEventListener.Get(ui).onHover = onHover;
		UIEventListener.Get(ui).onDragOut = onDragOut;
	}
}
