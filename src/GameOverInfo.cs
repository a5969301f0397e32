/*
 * End-of-game window with QUIT and REPLAY buttons that exit the application or reload the start
 * scene. showScore fills the result panel. On a win it shows kills, losses and play time, computes
 * a score from Main's score, the player's gold, the RANK setting and elapsed seconds, and marks
 * and animates a new best score. On a loss it hides the score panel.
 */
using UnityEngine;

public class GameOverInfo : MyWindow
{
    public UISprite sp;
    public UISprite scoreInfoSp;
    public UISprite newRecordSp;
    public UILabel highestScoreLb;
    public UILabel scoreLb;
    public UILabel killedLb;
    public UILabel lostLb;
    public UILabel timeLb;
    private TweenScale ts;
  

	void Start () {
        initBtn();

        UIEventListener.Get(preBtn.ui).onClick = executePre;
        UIEventListener.Get(nextBtn.ui).onClick = executeNext;

        preBtn.basicPanel.depth = DepthCfg.YOU_WIN_LOSE+1;
        nextBtn.basicPanel.depth = DepthCfg.YOU_WIN_LOSE + 2;

        preBtn.label.text = "QUIT";
        nextBtn.label.text = "REPLAY";
	}

    public override void executeNext(GameObject button)
    {
        Debug.LogError("replay!");
        nextBtn.positionBack();
        Application.LoadLevel("GameStart");
    }

    public override void executePre(GameObject button)
    {
        preBtn.positionBack();
        Application.Quit();
    }



   
    /// <summary>
    /// 通过秒 获得时间字符串
    /// </summary>
    /// <param name="sec"></param>
    /// <returns></returns>
    private string getTimeStringBySecond(int sec)
    {
        // Splits seconds into zero-padded h:m:s. For 3725 seconds, s = 5, m = (3720 / 60) % 60 = 2
        // and h = (3725 - 5 - 120) / 3600 = 1, giving "01:02:05". Hours of 100 or more print all
        // their digits.
        int deltaS = sec % 60;
        int deltaM = (sec-deltaS)/60 % 60;
        int deltaH = (sec - deltaS - deltaM*60) /3600;

        string deltaSStr = deltaS.ToString();
        if (deltaS < 10)
        {
            deltaSStr = "0" + deltaSStr;
        }
        string deltaMStr = deltaM.ToString();
        if (deltaM < 10)
        {
            deltaMStr = "0" + deltaMStr;
        }
        string deltaHStr = deltaH.ToString();
        if (deltaH < 10)
        {
            deltaHStr = "0" + deltaHStr;
        }
        return deltaHStr + ":" +deltaMStr + ":" + deltaSStr;
    }


  

    /// <summary>
    /// 显示并计算分数
    /// </summary>
    public void showScore()
    {
       
        // The badge is hidden first so it shows only when this call sets a record.
        newRecordSp.gameObject.SetActive(false);

        if (Main.getInstance().isWin)
        {
            scoreInfoSp.gameObject.SetActive(true);
            killedLb.text = Main.getInstance().myCastleInstance.killedNum.ToString();
            lostLb.text = Main.getInstance().enemyCastleInstance.killedNum.ToString();
            
            int intTime = (int)Main.getInstance().gameLastTime;
            timeLb.text = getTimeStringBySecond(intTime);
            // Score = 10 * trunc(100 * (score + gold) * RANK / seconds). For example, score 500,
            // gold 300, RANK 2 and 400 s give 100 * 800 * 2 / 400 = 400, and 400 times 10 is 4000.
            int score = 10 * (int)(100f*(Main.getInstance().score + Main.getInstance().myCastleInstance.gold) * Main.getInstance().sysConfig.RANK / intTime);
            scoreLb.text = score.ToString();

            // Only a strictly higher score replaces the record. The new value goes into sysConfig
            // in memory and is not written to disk here.
            if (Main.getInstance().sysConfig.highestScore < score)
            {
                Main.getInstance().sysConfig.highestScore = score;
                newRecordSp.gameObject.SetActive(true);
                newRecordSp.GetComponent<UIPanel>().depth = DepthCfg.YOU_WIN_LOSE + 1000;
                // The badge starts at triple size and eases down to normal over 0.5 s, drawn at
                // YOU_WIN_LOSE + 1000 above the other end-game widgets.
                newRecordSp.gameObject.transform.localScale = new Vector3(3, 3, 3);
                ts = TweenScale.Begin(newRecordSp.gameObject, 0.5f, new Vector3(1, 1, 1));
                ts.method = UITweener.Method.EaseIn;
            }


            highestScoreLb.text = Main.getInstance().sysConfig.highestScore.ToString();
            scoreInfoSp.GetComponent<UIPanel>().depth = DepthCfg.SCORE_INFO;
        }
        else
        {
            scoreInfoSp.gameObject.SetActive(false);
        }
    }


}
