/*
 * Settings window that mirrors three toggles into Main's shared sysConfig, stored as 1 or 0, and
 * applies them. refreshSound first pushes the stored flags into the toggles and then calls each
 * turn method, which reads the toggle back and applies it. That order matters, because the turn
 * methods overwrite sysConfig from the toggles. The BACK button closes the window and the MENU
 * button reloads the start scene.
 */
using UnityEngine;

public class ConfigWindow : MyWindow
{
    public UIToggle bgSoundCB;
    public UIToggle effectSoundCB;
    public UIToggle effectCB;
    void Update()
    {
        // The three labels are rewritten on every frame while the component is enabled.
        if (enabled)
        {
            basicPanel.transform.FindChild("bgSoundLb").GetComponent<UILabel>().text = "BG Sound   ";
            basicPanel.transform.FindChild("effectSoundLb").GetComponent<UILabel>().text = "Effect Sound   ";
            basicPanel.transform.FindChild("effectLb").GetComponent<UILabel>().text = "Effect   ";
        }
    }
    void Start()
    {
        initBtn();

        UIEventListener.Get(preBtn.ui).onClick = executePre;
        UIEventListener.Get(nextBtn.ui).onClick = executeNext;

        preBtn.basicPanel.depth = DepthCfg.CONFIG_WINDOW +1;
        nextBtn.basicPanel.depth = DepthCfg.CONFIG_WINDOW + 2;

        preBtn.label.text = "MENU";
        nextBtn.label.text = "BACK";

        Util.setPanelParent(bgTexture.GetComponent<UIPanel>(),basicPanel);
    }

    public void refreshSound()
    {
        bgSoundCB.value = Main.getInstance().sysConfig.isBgOn == 1;
        effectSoundCB.value = Main.getInstance().sysConfig.isEffectSoundOn == 1;
        effectCB.value = Main.getInstance().sysConfig.isEffectOn == 1;

        turnBGSound();
        turnEffectSound();
        turnEffect();
    }

    public override void executeNext(GameObject button)
    {
        nextBtn.positionBack();
        closeWindow();
    }

    public override void executePre(GameObject button)
    {
        preBtn.positionBack();
        Application.LoadLevel("GameStart");
    }

    public void turnBGSound()
    {
        Main.getInstance().sysConfig.isBgOn = bgSoundCB.value ? 1 : 0;
        // Background music is muted through the volume setting, not by stopping the source, so
        // switching it back on only needs volume 1.
        if (Main.getInstance().sysConfig.isBgOn == 1)
        {
            Main.getInstance().curBGSound.volume = 1;
        }
        else
        {
            Main.getInstance().curBGSound.volume = 0;
        }
        
    }

    public void turnEffectSound()
    {
        Main.getInstance().sysConfig.isEffectSoundOn = effectSoundCB.value ? 1 : 0;
    }

    public void turnEffect()
    {
        Main.getInstance().sysConfig.isEffectOn = effectCB.value ? 1 : 0;

        // Main is asked to refresh right after the flag changes, so the new effect setting is read
        // at once.
        Main.getInstance().refreshPS();
    }

}
