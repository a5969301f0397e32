/*
 * Base window that builds a back button and a forward button in Start and then calls the virtual
 * init. Opening a window pauses Main and closing it resumes Main. Either button closes the window
 * and then calls executePre or executeNext for subclasses to override.
 */
using UnityEngine;

public class MyWindow:MonoBehaviour
{
	public UITexture bgTexture;
	
	protected bool inited = false;
	
	public MyUIBtn nextBtn;
	public MyUIBtn preBtn;

	
	// Use this for initialization
	void Start ()
	{
		initBtn();
		init();
	}
	
	public UIPanel basicPanel;
	
	public void initBtn()
	{
		basicPanel.gameObject.SetActive(false);
		
		// Two MyUIBtn components are added, and GetComponents returns them in order, so index 0
		// becomes preBtn and index 1 becomes nextBtn.
		for(int i = 0; i < 2; i++)
		{
			this.gameObject.AddComponent<MyUIBtn>();
		}
		
		MyUIBtn[] btnArr = this.gameObject.GetComponents<MyUIBtn>();
		
		preBtn = btnArr[0];
		nextBtn = btnArr[1];
		
		preBtn.init(basicPanel, "leftBtn", 255, -640, "BtnNext");
		nextBtn.init(basicPanel, "rightBtn", 1265, -640, "BtnNext");
		
		// The large offsets put both buttons above the window panel, with next above pre.
		preBtn.basicPanel.depth = basicPanel.depth + 1000000;
		nextBtn.basicPanel.depth = basicPanel.depth + 2000000;
		
		// These assignments replace the click handlers set in MyUIBtn.init, so a click no longer
		// calls positionBack.
		UIEventListener.Get(preBtn.ui).onClick = pre;
		UIEventListener.Get(nextBtn.ui).onClick = close;
		this.preBtn.label.gameObject.SetActive(true);
		this.nextBtn.label.gameObject.SetActive(true);
	}
	
	public void openWindow()
	{
		
		basicPanel.gameObject.SetActive(true);
		
		// This assumes a Main exists, unlike closeWindow, which checks for one first.
		Main.getInstance().isPaused = true;
	}
	
	public void closeWindow()
	{
		basicPanel.gameObject.SetActive(false);
		
		// The start menu has no Main to resume.
		if(Main.getInstance() != null)
		{
			Main.getInstance().isPaused = false;
		}
	}
	
	public void pre(GameObject button)
	{
		closeWindow();
		executePre(button);
	}
	
	public void close(GameObject button)
	{
		closeWindow();
		executeNext(button);
	}
	
	virtual protected void init()
	{
	}
	
	virtual public void executePre(GameObject button)
	{
	}
	
	virtual public void executeNext(GameObject button)
	{
	}
}
