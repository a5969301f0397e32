/*
 * Difficulty selection window. The three select handlers move a check sprite to the chosen row and
 * store RANK as 1, 2 or 4 in the shared config. The back and next buttons close the window and
 * either load the GameStart scene or start the game.
 */
using UnityEngine;

public class RankWindow : MyWindow {
	
	public UISprite easySp;
	public UISprite normalSp;
	public UISprite hardSp;
	public UISprite gouSp;
	void Start(){
		initBtn();
		UIEventListener.Get(preBtn.ui).onClick=executePre;
		UIEventListener.Get(nextBtn.ui).onClick=executeNext;
		// The window sits below the back button, and the back button below the next button, so
		// both buttons draw over the panel.
		basicPanel.depth=DepthCfg.RANK_WINDOW;
		preBtn.basicPanel.depth=DepthCfg.RANK_WINDOW+1;
		nextBtn.basicPanel.depth=DepthCfg.RANK_WINDOW+2;
		preBtn.label.text="BACK";
		nextBtn.label.text="NEXT";
	}
	public override void executeNext (GameObject button)
	{
		nextBtn.positionBack();
		closeWindow ();
		Main.getInstance().isRankWindowShowing=false;
		Main.getInstance().gameStart();
	}
	public override void executePre (GameObject button)
	{
		preBtn.positionBack();
		closeWindow();
		Main.getInstance().isRankWindowShowing=false;
		Application.LoadLevel("GameStart");
	}

	public void selectEasy(GameObject b){
		gouSp.transform.localPosition=new Vector3(gouSp.transform.localPosition.x,easySp.transform.localPosition.y,0);
		Main.getInstance().sysConfig.RANK=1;
	}

	public void selectNormal(GameObject b){
		gouSp.transform.localPosition=new Vector3(gouSp.transform.localPosition.x,normalSp.transform.localPosition.y,0);
		Main.getInstance().sysConfig.RANK=2;
	}

	public void selectHard(GameObject b){
		gouSp.transform.localPosition=new Vector3(gouSp.transform.localPosition.x,hardSp.transform.localPosition.y,0);
		Main.getInstance().sysConfig.RANK=4;
	}
	
	public void refreshRank(){
		// A stored RANK of 0, which PlayerPrefs returns for a key never saved, becomes 2 before
		// the checks below, so the first showing marks normal. Values other than 1, 2 and 4 leave
		// the check sprite where it is.
		if (Main.getInstance().sysConfig.RANK==0) {
			Main.getInstance().sysConfig.RANK=2;
		}
		if (Main.getInstance().sysConfig.RANK==1) {
			selectEasy(null);
		}
		if (Main.getInstance().sysConfig.RANK==2) {
			selectNormal(null);
		}
		if (Main.getInstance().sysConfig.RANK==4) {
			selectHard(null);
		}
	}
}
