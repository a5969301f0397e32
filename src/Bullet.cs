/*
 * Moves a projectile from an attacker toward a target panel and fades it out. init wires the
 * sprite and parent and names it with an id cycling 1..99. tween starts the flight and calls
 * remove when it ends. Update calls remove early if the target is gone or the bullet has passed
 * the target's x. remove stops the tween, drops the bullet from Main's list and starts a fade that
 * ends in destruction.
 */
using UnityEngine;

public class Bullet : UnitBasic{
	
	public UISprite sp;
	
	public BulletType type;
	
	bool isDead;
	
	public bool isEnemy;
	
	
	UIPanel targetBasicPanel;
	UIPanel attackerBasicPanel;
	
	TweenPosition tp;

	/// <summary>
	/// 1 for player bullets and -1 for enemy ones, matching the x direction each travels.
	/// </summary>
	public int forwardDir{
		get{
			int rst = 1;
			if(isEnemy){
				rst = -1;
			}
			return rst;
		}
	}
	
	void Update(){
		if(Main.getInstance() == null){
			return;
		}
		if(Main.getInstance().isPaused) return;
		if(Main.getInstance().isGameOver) return;
		// After remove, the bullet fades at 3 alpha per second (about 1/3 s from full) and is
		// destroyed with its sprite and panel once alpha reaches 0.
		if(sp && sp.alpha<=0){
			Destroy(sp.gameObject);
			Destroy(basicPanel.gameObject);
			Destroy(gameObject);
			return;
		}
		
		if(targetBasicPanel == null){
			//target销毁的时候移除
			remove();
		}else{
			if(basicPanel && !isDead){
				bool isArrived = false;
				// Enemy bullets fly toward smaller x and the player's toward larger x; passing the
				// target's x counts as arrival even while the tween is still running.
				if(isEnemy){
					if(basicPanel.transform.localPosition.x < targetBasicPanel.transform.localPosition.x){
						isArrived = true;
					}
				}else{
					if(basicPanel.transform.localPosition.x > targetBasicPanel.transform.localPosition.x){
						isArrived = true;
					}
				}
				
				if(isArrived){
					remove();
				}
			}
			
			if(attackerBasicPanel && targetBasicPanel){
				// Keeps the bullet drawn above both the attacker and the target.
				basicPanel.depth = Mathf.Max(new int[]{attackerBasicPanel.depth,targetBasicPanel.depth})+1;
			}
		}
		

		
		//消失开始
		if(isDead){
			sp.alpha -= 3.0f * Time.deltaTime;
		}
	}
	
	public void init(UIPanel parent,BulletType _type ,UIPanel _targetBasicPanel,UIPanel _attackerBasicPanel){
		targetBasicPanel = _targetBasicPanel;
		attackerBasicPanel = _attackerBasicPanel;
		
		type = _type;
		
		basicPanel = GetComponent<UIPanel>();
		sp = transform.FindChild("sp").GetComponent<UISprite>();
		
		sp.spriteName = type + "_fly01_"+PngSizeCfg.BULLET;
		
		Util.setPanelParent(basicPanel,parent);
		
		Unit.bulletID++;
		
		// Names cycle from Bullet_1 to Bullet_99.
		if(Unit.bulletID >= 100){
			Unit.bulletID = 1;
		}
		gameObject.name = "Bullet_"+Unit.bulletID;
	}
	
	float getFlySpeed(){
		switch(type){
		case BulletType.arrow:
			return SpeedCfg.ARROW_FLY_SPEED;
		case BulletType.fireBall:
			return SpeedCfg.FIREBALL_FLY_SPEED;
		case BulletType.canonBall:
			return SpeedCfg.CANONBALL_FLY_SPEED;
		case BulletType.towerArrow:
			return SpeedCfg.ARROW_T_FLY_SPEED;
		case BulletType.iceArrow:
			return SpeedCfg.ICEARROW_FLY_SPEED;
		case BulletType.curseArrow:
			return SpeedCfg.CURSEARROW_FLY_SPEED;
		case BulletType.arrowRobinhood:
			return SpeedCfg.ARROW_ROBINHOOD_FLY_SPEED;
		case BulletType.fireBallArchmage:
			return SpeedCfg.FIREBALL_ARCHMAGE_FLY_SPEED;
		default:
			Debug.LogError("出错了！返回速度为0！");
			return 0f;
		}
	}
	
	public void tween(Vector3 endP){
		// Duration is the distance from Util.getAbsDistanceXY divided by (fly speed × GAME_SPEED);
		// e.g. 300 units at speed 600 with GAME_SPEED 1 takes 0.5 s.
		float time = Util.getAbsDistanceXY(basicPanel.transform.localPosition,endP)/(getFlySpeed() * Cheat.GAME_SPEED);
		tp = TweenPosition.Begin(basicPanel.gameObject,time,endP);
		EventDelegate.Add(tp.onFinished,remove);
	}
	
	/// <summary>
	/// Runs every frame while the target is gone, and again from the tween's finish; each call just
	/// repeats the same stop, removal and dead flag.
	/// </summary>
	void remove(){
		tp.enabled = false;
		
		Main.getInstance().removeBulletFromList(this); 
		
		isDead = true;
	}
}
