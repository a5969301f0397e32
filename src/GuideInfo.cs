/*
 * Step-by-step tutorial overlay. Other code calls the static showStep and hideStep, which forward
 * to the GuideInfo on Main's guidePanel. A step is shown only if it is higher than the stored
 * GuideStep, and each shown step is written back to sysConfig, so a step does not repeat while
 * that value is kept. While a step is active the game stays paused and the overlay fades in. After
 * it is hidden the overlay fades out and deactivates its panel. Hiding step 5 schedules step 6 two
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuideInfo : MonoBehaviour
{
    /// <summary>
    /// 背景
    /// </summary>
    public UIPanel basicPanel;
    /// <summary>
    /// 箭头
    /// </summary>
    public UISprite arrowSp;
    public UISprite sp;

    public UISprite bgSp;
    public UILabel label;
    public UILabel titleLb;
    /// <summary>
    /// 当前步骤
    /// </summary>
    private int curStep;
    /// <summary>
    /// 是否显示
    /// </summary>
    private bool isActive;
    /// <summary>
    /// Value 1 moves sp right and up and -1 moves it back; showAndMoveArrow flips it at x 0 and x
    /// 50.
    /// </summary>
    private int moveDir = 1;
    void Start()
    {
        // Resuming from the stored step keeps steps that were already shown from showing again.
        curStep = Main.getInstance().sysConfig.GuideStep;
        sp.alpha = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            // The pause is reapplied every frame while a step is active, so it holds until
            // _hideStep clears isActive.
            Main.getInstance().isPaused = true;
            if (sp.alpha < 1)
            {
                // Fades in at 1 alpha per second, about one second to full. The label, title and
                // background copy sp's alpha below.
                sp.alpha += 1 * Time.deltaTime;
            }
        }
        else
        {
            if (sp.alpha > 0)
            {
                sp.alpha -= 1 * Time.deltaTime;
            }
            // Deactivating the panel also stops this Update, so the overlay comes back only when
            // _showStep reactivates it.
            if (sp.alpha <= 0)
            {
                basicPanel.transform.gameObject.SetActive(false);
            }
        }
        label.alpha = sp.alpha;
        titleLb.alpha = sp.alpha;
    bgSp.alpha = sp.alpha;
        if (sp.alpha > 0)
        {
            showAndMoveArrow();
        }
    }

    /// <summary>
    /// 显示并移动箭头
    /// </summary>
    private void showAndMoveArrow()
    {
        // Position and depth are reset on every frame the overlay is visible.
        basicPanel.transform.localPosition = new Vector3(-640, 360, 0);
        basicPanel.depth = DepthCfg.GUIDE_WINDOW;

        Debug.LogError("moveDir = " + moveDir);
       
        // Moves sp by the same amount on x and y at 100 units per second. Reversing below x 0 and
        // above x 50 makes it bob along a short diagonal.
        float deltaX = moveDir * 100 * Time.deltaTime;
        float dX = sp.transform.localPosition.x;
        float dY = sp.transform.localPosition.y;
        sp.transform.localPosition = new Vector3(dX +deltaX, dY + deltaX, 0);
        if (sp.transform.localPosition.x < 0)
        {
            moveDir = 1;
        }
        else if (sp.transform.localPosition.x > 50)
        {
            moveDir = -1;
        }
    }
    /// <summary>
    /// 显示对应的指引步骤
    /// </summary>
    /// <param name="step"></param>
    public static void showStep(int step)
    {
        Main.getInstance().guidePanel.GetComponent<GuideInfo>()._showStep(step);

    }

    /// <summary>
    /// 隐藏对应的指引步骤
    /// </summary>
    /// <param name="step"></param>
    public static void hideStep(int step)
    {
        Main.getInstance().guidePanel.GetComponent<GuideInfo>()._hideStep(step);
    }

    public void _hideStep(int step)
    {
        // Only the current step can be hidden. Any other step number is ignored and the game stays
        // paused.
        if (step == curStep)
        {
            isActive = false;
            Main.getInstance().isPaused = false;
            if (step == 5)
            {
                // Step 6 is chained off step 5 with a two-second delay.
                showStepDelay(6);
            }
        }
    }
    public void showStepDelay(int step)
    {
        // Runs on Main, which stays active: the guide panel deactivates itself after its fade-out,
        // which would stop the delay.
        Main.getInstance().StartCoroutine(showStepDelay2(step));
    }
    IEnumerator showStepDelay2(int step)
    {
        yield return new WaitForSeconds(2f);
        _showStep(step);
    }
    public void _showStep(int step)
    {
        // Steps only move forward. A repeated or lower step is ignored, but skipping ahead, for
        // example from 2 to 4, is allowed.
        if (step <= curStep)
        {
            return;
        }
        isActive = true;
        basicPanel.transform.gameObject.SetActive(true);
        curStep = step;
        // Progress is written to sysConfig as soon as a step is shown, not when it is hidden.
        Main.getInstance().sysConfig.GuideStep = curStep;
        moveDir = 1;
        // The bobbing motion restarts from the origin for each new step.
        sp.transform.localPosition = new Vector3(0, 0, 0);
        // Each case places the arrow, mirrors it with x scale -1 where needed, and sets the text.
        // A step outside 1 to 6 still activates the overlay with the previous arrow and text.
        switch (curStep)
        {
            case 1:
                arrowSp.transform.localPosition = new Vector3(14, -335, 0);
                arrowSp.transform.localScale = new Vector3(1,1,1);
                label.text = "Step  1 : Build  a  Barracks.";
                break;
            case 2:
                arrowSp.transform.localPosition = new Vector3(1267, -335, 0);
                arrowSp.transform.localScale = new Vector3(-1, 1, 1);
                label.text = "Step  2 : Train  a  Footman.";
                break;
            case 3:
                arrowSp.transform.localPosition = new Vector3(1236, -209, 0);
                arrowSp.transform.localScale = new Vector3(-1, 1, 1);
                label.text = "Step  3:  Now  you  can  attack  the  enemy!";
                break;
            case 4:
                arrowSp.transform.localPosition = new Vector3(1107, -249, 0);
                arrowSp.transform.localScale = new Vector3(-1, 1, 1);
                label.text = "Press  here  to  go  back.";
                break;
            case 5:
                arrowSp.transform.localPosition = new Vector3(0, -257, 0);
                arrowSp.transform.localScale = new Vector3(1, 1, 1);
                label.text = "You  need  fix  your  castle.";
                break;
            case 6:
                arrowSp.transform.localPosition = new Vector3(667, -435, 0);
                arrowSp.transform.localScale = new Vector3(1, 1, 1);
                label.text = "You  can  speed  up  this  game  by  press  here.";
                break;
        }
    }
}
