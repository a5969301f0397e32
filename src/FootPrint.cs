/*
 * A fading footprint sprite dropped at a unit's position. init picks a horse, canon or man sprite,
 * parents the panel under the given container, and offsets and mirrors it by dir. Update then
 * lowers the alpha on each unpaused frame and destroys the object once the alpha reaches zero.
 */
using UnityEngine;

//脚印


public class FootPrint : UnitBasic
{
    public FootPrintType type;
    public UISprite sp;
    public int id;  
    
    /// <summary>
    /// Starts at 3 and falls by 0.2 per second times Cheat.GAME_SPEED, so the print is removed
    /// after 15 seconds at speed 1.
    /// </summary>
    private float myAlpha = 3;




	// Use this for initialization
	void Start () {
	}

    public void init(UIPanel parent,UnitType _type,Unit unit,int footPrintId,int dir)
    {
        id = footPrintId;
        // The sprite type comes from _type, while the offsets below read unit.type.
        if (_type == UnitType.knight || _type == UnitType.lancelot)
        {
            type = FootPrintType.horse;
        }
        else if (_type == UnitType.canon)
        {
            type = FootPrintType.canon;
        }
        else
        {
            type = FootPrintType.man;
        }

        basicPanel = GetComponent<UIPanel>();
        sp = transform.FindChild("sp").GetComponent<UISprite>();
        sp.spriteName = type + "FootPrint";

        Util.setPanelParent(basicPanel, parent);
        basicPanel.transform.localPosition = unit.transform.localPosition;
        basicPanel.depth = DepthCfg.UNIT_CONTAINER;

        float deltaX = 0;
        float deltaY = 0;
        float deltaZ = 0;

        // dir acts as a multiplier: it signs the x offset here and the x scale below, which
        // mirrors the print.
        if (unit.type == UnitType.canon)
        {
            deltaZ = 15;
            deltaX = 25 * dir;
        }
        else
        {
            deltaZ = 20;
            deltaX = -3 * dir;
        }

        if (unit.type == UnitType.canon)
        {
            // A cannon track starts nearly transparent, at full scale, shifted 25*dir sideways and
            // 15 up.
            basicPanel.alpha = 0.05f;
            basicPanel.transform.localScale = new Vector3(1 * dir, 1, 1);
            basicPanel.transform.localPosition = new Vector3(basicPanel.transform.localPosition.x + deltaX, basicPanel.transform.localPosition.y + deltaZ);

        }
        else
        {
            basicPanel.transform.localScale = new Vector3(0.5f * dir, 0.5f, 0.5f);
            // Prints alternate by id. Even ids rise an extra 7 with no sideways shift, and odd ids
            // shift by -3*dir, which staggers the trail.
            if (id % 2 == 0)
            {
                basicPanel.transform.localPosition = new Vector3(basicPanel.transform.localPosition.x, basicPanel.transform.localPosition.y + 7 + deltaZ);
            }
            else
            {
                basicPanel.transform.localPosition = new Vector3(basicPanel.transform.localPosition.x + deltaX, basicPanel.transform.localPosition.y + deltaZ);
            }
        }
    }

	
	// Update is called once per frame
	void Update () {
        if (Main.getInstance().isPaused)
        {
            return;
        }
        if (basicPanel != null)
        {
            myAlpha -= Time.deltaTime * Cheat.GAME_SPEED *0.2f;
            sp.alpha = myAlpha;
            if (sp.alpha <= 0)
            {
                Destroy(gameObject);
            }
        }
	}
}
