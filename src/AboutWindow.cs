/*
 * Shows the about text in a window. Its back button closes the window and its start button loads
 * the DoubleCastle scene.
 */
using UnityEngine;

public class AboutWindow : MyWindow
{
    public UILabel infoLb;
	void Update () {
	
	}

	void Start () {
        initBtn();
        UIEventListener.Get(preBtn.ui).onClick = executePre;
        UIEventListener.Get(nextBtn.ui).onClick = executeNext;
        // Depths just above the config window keep both buttons drawn over it.
        preBtn.basicPanel.depth = DepthCfg.CONFIG_WINDOW + 1;
        nextBtn.basicPanel.depth = DepthCfg.CONFIG_WINDOW + 2;
        preBtn.label.text = "BACK";
        nextBtn.label.text = "START";
        Util.setPanelParent(bgTexture.GetComponent<UIPanel>(), basicPanel);

        infoLb.text = AboutInfo.txt;
	}
    public override void executeNext(GameObject button)
    {
        nextBtn.positionBack();
        Application.LoadLevel("DoubleCastle");
    }
    public override void executePre(GameObject button)
    {
        preBtn.positionBack();
        closeWindow();
    }
}
