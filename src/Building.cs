/*
 * Drives one clickable building slot in the build menu. init loads a prefab, finds its child
 * widgets, parents the panel and then calls refresh, which re-runs the type and status setters now
 * that the widgets exist. The type setter places the slot on a grid and picks its build speed. The
 * status setter swaps the sprite, slider, button and OK badge. Update advances buildingProgress
 * while the slot is building and calls builded at 1, which broadcasts the event and enables the
 * next buildings in the chain. A click calls build, which asks the castle to build only when the
 * slot is enabled.
 */
using UnityEngine;

public class Building : MyBuildingUnitBtn {
	
	public GameObject prefeb;
	public UISprite okSp;
	public float progress;
	/// <summary>
	/// Progress added per second of play, scaled by Cheat.GAME_SPEED; the type setter chooses it,
	/// and it stays 0 until that setter runs with sp present.
	/// </summary>
	float buildingSpeed;
	
	public bool isBuilded;
	
	/// <summary>
	/// Shared by all buildings: each init hands its panel the current value and then increments it.
	/// </summary>
	public static int DEPTH = 1;
	
	BuildingStatus _status;
	public BuildingStatus status{
		get{
			return _status;
		}
		set{
			_status = value;
			//如果调用set status 时候还没有Start,sp为空，就直接返回
			if(sp == null) return;
			switch(_status){
			case BuildingStatus.disable:
				//置灰
				sp.spriteName = type + "_disabled";
				slider.gameObject.SetActive(false);
				btn.enabled = false;
				break;
			case BuildingStatus.enable:
				//亮起
				sp.spriteName = type.ToString();
				slider.gameObject.SetActive(false);
				btn.enabled = true;
				okSp.enabled = false;
				
				basicPanel.depth = DepthCfg.BUILDING;
				
				// Every newly enabled building except barracks pops in: the sprite starts at 3x
				// scale on depth int.MaxValue and eases to 1x over 0.5 s, then refreshDepth
				// restores the normal stacking.
				if(type != BuildingType.barracks){
					sp.depth = int.MaxValue;
					sp.gameObject.transform.localScale = new Vector3(3f,3f,3f);
					TweenScale ts = TweenScale.Begin(sp.gameObject,0.5f,new Vector3(1f,1f,1f));
					ts.method = UITweener.Method.EaseIn;
					EventDelegate.Add(ts.onFinished,refreshDepth);
				}
				
				break;
			case BuildingStatus.building:
				sp.spriteName = type.ToString();
				slider.gameObject.SetActive(true);
				btn.enabled = false;
				
				// Sets the bar to buildingProgress as soon as building begins rather than waiting
				// for the next Update.
				slider.value = buildingProgress;
				break;
			case BuildingStatus.builded:
				sp.spriteName = type.ToString();
				okSp.enabled = true;

				// Restores the fixed stacking, which also replaces the int.MaxValue sprite depth
				// left by the enable pop-in if its tween is still running.
				refreshDepth();

				slider.gameObject.SetActive(false);
				btn.enabled = false;
				
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Fixed stacking inside a slot: sprite 0, price 1, name 2, both badges 3, and the panel itself
	/// 10.
	/// </summary>
	void refreshDepth(){
		sp.depth = 0;
		priceLb.depth = 1;
		label.depth = 2;
		
		okSp.depth = 3;
		goldSp.depth = 3;
		
		basicPanel.depth = 10;
	}
	
	public float buildingProgress;
	
	BuildingType _type;
	
	public BuildingType type{
		get{
			return _type;
		}
		set{
			// Slots sit on a grid: row one holds barracks, mill, blacksmith and church; row two,
			// 100 lower, holds magicRoom, arrowTower, stable, canonRoom and pub. Example: pub
			// lands at x = -605 + 4*80 = -285, y = -163 - 100 = -263.
			int space = 80;
			int rowSpacing = 100;
			
			int originX = -605;
			int originY = -163;

			_type = value;
			// Before init has found sp, only _type is stored; position, speed and label are
			// applied later when refresh re-runs this setter.
			if(sp && sp.transform){
				switch(_type){
				case BuildingType.barracks:
					basicPanel.transform.localPosition = new Vector3(originX,originY);
					buildingSpeed = SpeedCfg.BARRACKS_BUILD_SPEED;
					break;
				case BuildingType.mill:
					basicPanel.transform.localPosition = new Vector3(originX+space,originY);
					buildingSpeed = SpeedCfg.MILL_BUILD_SPEED;
					break;
				case BuildingType.blacksmith:
					basicPanel.transform.localPosition = new Vector3(originX+2*space,originY);
					buildingSpeed = SpeedCfg.BLACKSMITH_BUILD_SPEED;
					break;
				case BuildingType.church:
					basicPanel.transform.localPosition = new Vector3(originX+3*space,originY);
					buildingSpeed = SpeedCfg.CHURCH_BUILD_SPEED;
					break;
				case BuildingType.magicRoom:
					basicPanel.transform.localPosition = new Vector3(originX,originY-rowSpacing);
					buildingSpeed = SpeedCfg.MAGICROOM_BUILD_SPEED;
					break;
				case BuildingType.arrowTower:
					basicPanel.transform.localPosition = new Vector3(originX+space,originY-rowSpacing);
					buildingSpeed = SpeedCfg.ARROWTOWER_BUILD_SPEED;
					break;
				case BuildingType.stable:
					basicPanel.transform.localPosition = new Vector3(originX+2*space,originY-rowSpacing);
					buildingSpeed = SpeedCfg.STABLE_BUILD_SPEED;
					break;
				case BuildingType.canonRoom:
					basicPanel.transform.localPosition = new Vector3(originX+3*space,originY-rowSpacing);
					buildingSpeed = SpeedCfg.CANON_BUILD_SPEED;
					break;
				case BuildingType.pub:
					basicPanel.transform.localPosition = new Vector3(originX+4*space,originY-rowSpacing);
					buildingSpeed = SpeedCfg.PUB_BUILD_SPEED;
					break;
				default:
					break;
				}
				
				label.text = _type.ToString() ;
			}
		}
	}

	void Update(){
		// Pause or game over freezes both build progress and the price label.
		if(Main.getInstance().isPaused) return;
		if(Main.getInstance().isGameOver) return;
		if(status == BuildingStatus.building){
			if(priceLb){
				priceLb.enabled = false;
				goldSp.enabled = false;
			}
			
			// With buildingSpeed 0.1 and GAME_SPEED 1, progress reaches 1 after about 10 seconds.
			buildingProgress += Time.deltaTime * buildingSpeed * Cheat.GAME_SPEED;
			slider.value = buildingProgress;
			if( buildingProgress >= 1.0f){
				

				builded();
				
				
				showMsg(Name.getNameByBulidingType(type) + " has been builded!");
				// Reset after completion; the status is now builded, so no more progress accrues,
				// and a later rebuild (as after arrowTowerCollapsed) starts at zero.
				buildingProgress = 0;
			 }
		}
		
		// The price label follows the status every frame: hidden while building, "OK" without the
		// gold icon once built, and otherwise the price with the gold icon.
		if(priceLb){
			if(status == BuildingStatus.building){
				
				priceLb.enabled = false;
				goldSp.enabled = false;
			}else if(status == BuildingStatus.builded){
				
				priceLb.enabled = true;
				goldSp.enabled = false;
				priceLb.text = "OK";
			}else{
				priceLb.enabled = true;
				goldSp.enabled = true;
				priceLb.text = Price.getPriceByBuildingType(type)+"";
			}
		}
		
	}
	
	public void init(UIPanel parent,BuildingType __type,BuildingStatus __status){
		
		// Backing fields are set directly because the widgets are not found yet; refresh below
		// applies both values through their setters.
		_type = __type;
		_status = __status;
		
		
		prefeb = Resources.Load<GameObject>("others/TotalBuilding");
		ui = (GameObject)GameObject.Instantiate(prefeb);
		
		basicPanel = ui.gameObject.GetComponent<UIPanel>();
		
		sp = ui.transform.FindChild("sp").GetComponent<UISprite>();
		bgSp = ui.transform.FindChild("bgSp").GetComponent<UISprite>();
		slider = ui.transform.FindChild("buildingSlider").GetComponent<UISlider>();
		label = ui.transform.FindChild("Label").GetComponent<UILabel>();
		
		priceLb = ui.transform.FindChild("priceLb").GetComponent<UILabel>();
		
		priceLb.text = Price.getPriceByBuildingType(type)+"";
		
		goldSp = ui.transform.FindChild("goldSp").GetComponent<UISprite>();
		okSp = ui.transform.FindChild("okSp").GetComponent<UISprite>();
		okSp.enabled = false;
		
		btn = ui.GetComponentInChildren<UIButton>();

		
		sp.atlas = Atlas.getInstance().atlas;
		Util.setPanelParent(basicPanel,parent);
		basicPanel.transform.localScale = new Vector3(1f,1f,1f);
		
		slider.value = progress;
		UIEventListener.Get(ui).onClick = build;	
		
		//设置深度值
		basicPanel.depth = DEPTH;
		DEPTH++;
		
		refresh();
		
		// Runs after refresh, so these fixed depths replace the panel depth set from DEPTH and the
		// depths set by the status setter.
		refreshDepth();
		
		// Recorded after refresh, once the type setter has moved the panel to its grid slot.
		basicPanelX = basicPanel.transform.localPosition.x;
		basicPanelY = basicPanel.transform.localPosition.y;
		
		initEvent();
	}
	
	public void refresh(){
		type = _type;
		status = _status;
	}

	public override void build(GameObject button){
		positionBack();
		// In any other status a click only calls positionBack; the castle gets the build request
		// only while the slot is enabled.
		if(status == BuildingStatus.enable){
		  Main.getInstance().myCastleInstance.build(type);
			if(type == BuildingType.barracks)
				GuideInfo.hideStep(1);
		}
	}

	public void builded(){
		Main.getInstance().BroadcastMessage("buildingOk",type);
		status = BuildingStatus.builded;
		
		// Unlock chain: barracks opens blacksmith and mill, and blacksmith opens church and
		// arrowTower. After that, church opens magicRoom, which opens stable, then canonRoom, then
		// pub. Mill, arrowTower and pub open nothing.
		switch(type){
		case BuildingType.barracks:
			Main.getInstance().blackSmith.status = BuildingStatus.enable;
			Main.getInstance().mill.status = BuildingStatus.enable;
			break;
		case BuildingType.blacksmith:
			Main.getInstance().church.status = BuildingStatus.enable;
			Main.getInstance().arrowTower.status = BuildingStatus.enable;
			break;
		case BuildingType.church:
			Main.getInstance().magicRoom.status = BuildingStatus.enable;
			break;
		case BuildingType.magicRoom:
			Main.getInstance().stable.status = BuildingStatus.enable;
			break;
		case BuildingType.stable:
			Main.getInstance().canonRoom.status = BuildingStatus.enable;
			break;
		case BuildingType.canonRoom:
			Main.getInstance().pub.status = BuildingStatus.enable;
			break;
		default:
			break;
		}
		
		
	}
	
	public void showMsg(string s){
		Main.getInstance().showMsg(s);
	}

	public void arrowTowerCollapsed(bool _isEnemy){
		// Only the player's own arrow tower reacts: it clears the castle's flag and drops back to
		// enable with an empty bar so it can be built again.
		if(!_isEnemy){
			if(type == BuildingType.arrowTower){
				Main.getInstance().myCastleInstance.isHaveArrowTower = false;
				status = BuildingStatus.enable;
				slider.value = 0;
			}
		}
	}
}
