/*
 * Start-menu controller that creates three MyUIBtn components at runtime for START, ABOUT and
 * QUIT, lays them out in a column and wires their clicks. START loads the DoubleCastle scene,
 * ABOUT shows the credit panel, and QUIT exits the application.
 */
using UnityEngine;

public class GameStartInfo : MonoBehaviour
{
    public UIPanel basicPanel;
	public MyUIBtn startBtn;
	public MyUIBtn creditBtn;
    public MyUIBtn quitBtn;

    public UIPanel creditPanel;

    // Use this for initialization
    void Start()
    {
        // The buttons are added to this GameObject and read back with GetComponents. btns[0..2]
        // map to the three new buttons only if no MyUIBtn was attached to the object before.
        for (int i = 0; i < 3; i++)
		{
			this.gameObject.AddComponent<MyUIBtn>();
		}
        MyUIBtn[] btns = gameObject.GetComponents<MyUIBtn>();
        startBtn = btns[0];
        creditBtn = btns[1];
        quitBtn = btns[2];

		// All three share one sprite and x position, stacked 120 apart on y (0, -120, -240).
		startBtn.init(basicPanel,string.Empty, 155f,0,"BtnGameStart");
		creditBtn.init(basicPanel,string.Empty, 155f, -120f, "BtnGameStart");
        quitBtn.init(basicPanel, string.Empty, 155f, -240f, "BtnGameStart");


        startBtn.sp.width = 512;
        startBtn.sp.height = 128;
        creditBtn.sp.width = 512;
        creditBtn.sp.height = 128;
        quitBtn.sp.width = 512;
        quitBtn.sp.height = 128;


        // Each button panel sits one to three levels above the menu panel, and the labels below
        // are set 14 to 16 above it.
        startBtn.basicPanel.depth = basicPanel.depth + 1;
        creditBtn.basicPanel.depth = basicPanel.depth + 2;
        quitBtn.basicPanel.depth = basicPanel.depth + 3;

        UIEventListener.Get(startBtn.ui).onClick = play;
        UIEventListener.Get(creditBtn.ui).onClick = showCredit;
        UIEventListener.Get(quitBtn.ui).onClick = quitGame;

        startBtn.label.text = "START";
        creditBtn.label.text = "ABOUT";
        quitBtn.label.text = "QUIT";


        startBtn.label.gameObject.SetActive(true);
        creditBtn.label.gameObject.SetActive(true);
        quitBtn.label.gameObject.SetActive(true);
        startBtn.label.depth = basicPanel.depth +14;
        creditBtn.label.depth = basicPanel.depth + 15;
        quitBtn.label.depth = basicPanel.depth + 16;
    }

    public void play(GameObject button)
    {
        startBtn.positionBack();
        Application.LoadLevel("DoubleCastle");
    }
    private void showCredit(GameObject button)
    {
        creditBtn.positionBack();
        creditPanel.gameObject.SetActive(true);
        // The panel is placed at (-640, 360), the same position hideCredit resets it to.
        creditPanel.transform.localPosition = new Vector3(-640, 360, 0);
        
    }
    private void hideCredit(GameObject button)
    {
        creditPanel.gameObject.SetActive(false);
        creditPanel.transform.localPosition = new Vector3(-640, 360, 0);

    }

    private void quitGame(GameObject button)
    {
        quitBtn.positionBack();
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
