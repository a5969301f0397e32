/*
 * Creates a clickable UI button from a prefab under a parent panel. Pressing nudges it, and a
 * click or drag-out puts it back in place.
 */
using UnityEngine;

public class MyUIBtn:MonoBehaviour
{
	
	
	public GameObject prefeb = null;
	public UIPanel basicPanel = null;
	public GameObject ui = null;
	
	protected float basicPanelX;
	protected float basicPanelY;
	
	public UIButton btn = null;	//用于building时显示按钮是否被点击
	public UISprite sp = null;
	public UILabel label = null;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	/// <summary>
	/// init loads "others/" plus prefebName, instantiates it, and finds the "sp" and "Label"
	/// children; the label starts hidden. It parents the panel, sets scale 1 and the given
	/// position, and stores that position as the rest point before wiring the events.
	/// </summary>
	public void init(UIPanel parent, string spriteName, float _x, float _y, string prefebName)
	{
		this.prefeb = Resources.Load<GameObject>("others/" + prefebName);
		this.ui = GameObject.Instantiate(this.prefeb) as GameObject;
		this.basicPanel = this.ui.gameObject.GetComponent<UIPanel>();
		this.sp = this.ui.transform.FindChild("sp").GetComponent<UISprite>();
		this.label = this.ui.transform.FindChild("Label").GetComponent<UILabel>();
		this.label.gameObject.SetActive(false);
		this.btn = ui.GetComponentInChildren<UIButton>();
		this.sp.atlas = Atlas.getInstance().atlas;
		
		// An empty spriteName keeps the sprite that the prefab already has.
		if(spriteName != string.Empty)
		{
			this.sp.spriteName = spriteName;
		}
		
		Util.setPanelParent(basicPanel, parent);
		this.basicPanel.transform.localScale = new Vector3(1,1,1);
		this.basicPanel.transform.localPosition = new Vector3(_x,_y, 0);
		this.basicPanelX = this.basicPanel.transform.localPosition.x;
		this.basicPanelY = this.basicPanel.transform.localPosition.y;
		initEvent();
	}
	
	public void positionBack()
	{
		this.basicPanel.transform.localPosition = new Vector3(basicPanelX, basicPanelY, 0);
	}
	
	protected void onDragOut(GameObject button)
	{
		positionBack();
	}
	
	protected void onPress(GameObject button, bool b)
	{
		// Unlike MyBuildingUnitBtn, the nudge applies whether or not the button is enabled.
		if(b)
		{
			this.basicPanel.transform.localPosition = new Vector3(basicPanelX+3, basicPanelY - 3, 0);
		}
	}
	
	public void onHover(GameObject button, bool b)
	{
	}
	
	protected void initEvent()
	{
		// The default click only restores the position; MyWindow replaces this handler with its
		// own.
		UIEventListener.Get(ui).onClick = excute;
		UIEventListener.Get(ui).onPress = onPress;
		UIEventListener.Get(ui).onHover = onHover;
		UIEventListener.Get(ui).onDragOut = onDragOut;
	}
	
	public void excute(GameObject button)
	{
		positionBack();
	}
}
