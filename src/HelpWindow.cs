/*
 * Help window that shows only a BACK button, which closes the window; the other button's panel is
 * hidden. The background panel is attached under this window's panel.
 */
using UnityEngine;

public class HelpWindow : MyWindow
{
	// Use this for initialization
	void Start () {
        initBtn();
        UIEventListener.Get(nextBtn.ui).onClick = executeNext;

        nextBtn.basicPanel.depth = DepthCfg.CONFIG_WINDOW + 2;
        nextBtn.label.text = "BACK";
        preBtn.basicPanel.gameObject.SetActive(false);

        Util.setPanelParent(bgTexture.GetComponent<UIPanel>(), basicPanel);
	}

    public override void executeNext(GameObject button)
    {
        nextBtn.positionBack();
        closeWindow();
    }

    public override void executePre(GameObject button)
    {
        preBtn.positionBack();
        Application.Quit();
    }
}
