/*
 * Shows one buff icon on a unit and applies its effect while less than CastCfg.DELAY_TIME has
 * passed since startTime. Curse deals damage and slows the unit, and fireball deals damage. The
 * icon fades in the buff's last second. On expiry, a one-shot cleanup resets the icon, calls
 * disableCast and restores the unit's multipliers or cure flags. refreshPosition puts the icon in
 * the slot given by its index in unit.enabledCastUIs, 13 units apart.
 */
using UnityEngine;



public class CastUI : MonoBehaviour {
	
	public CastType castType;
	public Unit unit;
	public UISprite sp;
	
	/// <summary>
	/// int.MinValue keeps isBuffing false until a real start time is set.
	/// </summary>
	public float startTime = int.MinValue;
	
	bool isActived;
	
	//与Ani Sp的偏移量一定要相同！
	public static int castIconStartX = 13;
	
	/// <summary>
	/// Reading this marks isActived while the buff is live, which lets Update run its cleanup only
	/// once after expiry.
	/// </summary>
	public bool isBuffing{
		get{
			if(Time.time - startTime > CastCfg.DELAY_TIME){
				return false;
			}
			isActived = true;
			return true;
		}
	}
	
	

	int[] castUI_Xs = {
		castIconStartX,
		castIconStartX+13,
		castIconStartX+26,
		castIconStartX+39,
		castIconStartX+52,
	};
	
	void Update(){
		if(Main.getInstance().isPaused) return;
		// The fade covers the final second: with DELAY_TIME 5 it starts 4 s after startTime.
		if(isBuffing && Time.time - startTime > CastCfg.DELAY_TIME-1){
			sp.alpha -= Time.deltaTime * Cheat.GAME_SPEED;
		}
		
		if(isBuffing){
			if(castType == CastType.curse){
				unit.beBuffDemage(CastCfg.CURSE_DEMAGE*Time.deltaTime * Cheat.GAME_SPEED);
				
				// With CURSE_LOW 2, both multipliers are 0.5 while cursed.
				unit.attackSpeedBeiShu = 1f/CastCfg.CURSE_LOW;
				unit.moveSpeedBeiShu = 1f/CastCfg.CURSE_LOW;
			}else if(castType == CastType.fireball){
				unit.beBuffDemage(CastCfg.FIREBALL_DEMAGE*Time.deltaTime * Cheat.GAME_SPEED);
			}
		}
		
		if(!isBuffing && isActived){
			isActived = false;
			sp.alpha = 1;
			
			unit.disableCast(castType);
			
			
			sp.transform.localPosition = new Vector3(castUI_Xs[3],sp.transform.localPosition.y);
			sp.gameObject.SetActive(false);
			
			if(castType == CastType.curse){
				unit.attackSpeedBeiShu = 1f;
				unit.moveSpeedBeiShu = 1f;
			}else if(castType == CastType.cure){
				unit.isCureAniSpActived = false;
				unit.cureAniSpAlphaDir = 1;
			}
		}
	}
	
	
	public void refreshPosition(){
		for(int i=0;i<unit.enabledCastUIs.Count;i++){
			if(this == unit.enabledCastUIs[i]){
				sp.transform.localPosition = new Vector3(castUI_Xs[i],sp.transform.localPosition.y);
				sp.gameObject.SetActive(true);
			}
		}
	}
}
