/*
 * Drives one unit-training button. init builds the button from a prefab, places it in a two-row
 * grid by unit type and starts it locked unless the unlock cheat is on. buildingOk unlocks the
 * button when the matching building completes. build buys the unit through the castle and moves
 * the button into training. Update then advances the progress bar each frame until the unit is
 * sent to the scene. The type and status setters both call refresh, which swaps sprites and
 * toggles the slider and button for the current state. Update clears the castle's per-type
 * training flags when a unit finishes, and getUnitNumByType reads those flags for the hero limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitBtn : MyBuildingUnitBtn
{
		public UILabel numLb;
		/// <summary>
		/// Shared by every instance and increased once per init, so each new button's panel draws
		/// one depth step above the previous one. This class never resets it.
		/// </summary>
		public static int CUR_DEPTH = DepthCfg.UNITBTN_CONTAINER;//创建新的按钮时，CUR_DEPTH为创建新面板时的基础系数

		/// <summary>
		/// Holds the most recent scale tween started by enable.
		/// </summary>
		private TweenScale ts;

		private UnitType _type;
		public UnitType type {
				get {
						return _type;
				}
				// Setting the type calls refresh at once. During init this runs before any widget
				// exists, which is why refresh null-checks each widget.
				set {
						_type = value;
						refresh ();
				}
		}

		private TrainingStatus _status;
		public TrainingStatus status {
				get {
						return _status;
				}
				// The transition check reads the old _status, so it must run before the field is
				// overwritten. Moving from training back to enable does not play the pop.
				set {
						//当训练状态由不可用转为可用时，调用闪烁动画
						if (_status == TrainingStatus.disable && value == TrainingStatus.enable) {
								enable ();
						}
						_status = value;
						refresh ();
				}
		}

		private Castle castle {
				// This getter asks Main for the castle on every access instead of caching it.
				get {
						return Main.getInstance ().myCastleInstance;
				}
		}

		void Update ()
		{
				// While paused or after game over nothing here runs, so training progress and the
				// count label both freeze.
				if (Main.getInstance ().isPaused) {
						return;
				}
				if (Main.getInstance ().isGameOver) {
						return;
				}

				// The count label is hidden when the castle has zero units of this type and shows
				// the number otherwise.
				int num = Main.getInstance ().myCastleInstance.getNumByUnitType (type);
				if (num == 0) {
						numLb.gameObject.SetActive (false);
				} else {
						numLb.gameObject.SetActive (true);
						numLb.text = num.ToString ();
				}



				if (status == TrainingStatus.training) {//当状态为训练中时，进度条及训练进度值进行更新
						// The price and gold icon are hidden while training and shown again in
						// every other state.
						if (priceLb) {
								//公用的不显示金币提示
								priceLb.enabled = false;
								goldSp.enabled = false;
						}
						// Progress grows by train speed times game speed per second. With a speed
						// of 0.2 and GAME_SPEED 1, a unit takes 5 seconds. A type whose speed is 0
						// never finishes.
						progress += Time.deltaTime * getTrainSpeed () * Cheat.GAME_SPEED;
						// On completion, progress resets before status becomes enable, so the
						// setter's refresh hides an empty bar. No pop plays because the previous
						// status is training, not disable.
						if (progress >= 1) {
								progress = 0;
								status = TrainingStatus.enable;
								Main.getInstance ().showMsg (Name.getNameByUnitType (type) + " has been trained!");
								castle.SendUnitToScene (type);
								// Clears this type's training flag so the hero count in
								// getUnitNumByType stops counting a unit in training. Types
								// without a case, such as arrowTower, have no flag.
								switch (type) {
								case UnitType.footman:
										castle.isBuildingFootMan = false;
										break;
								case UnitType.bowman:
										castle.isBuildingBowMan = false;
										break;
								case UnitType.prayer:
										castle.isBuildingPrayer = false;
										break;
								case UnitType.magician:
										castle.isBuildingMagician = false;
										break;
								case UnitType.knight:
										castle.isBuildingKnight = false;
										break;
								case UnitType.canon:
										castle.isBuildingCanon = false;
										break;

										
								case UnitType.robinhood:
										castle.isBuildingRobinhood = false;
										break;
								case UnitType.lancelot:
										castle.isBuildingLancelot = false;
										break;
								case UnitType.archmage:
										castle.isBuildingArchmage = false;
										break;
					
								}					
						}
						// Written every frame while training, including the reset value 0 on the
						// completion frame.
						slider.value = progress;
				} else {
						if (priceLb) {
								//公用的不显示金币提示
								priceLb.enabled = true;
								goldSp.enabled = true;
						}
				}
				
		}
		#region 不同种类士兵训练时间不同
		/// <summary>
		/// Returns the per-second training rate for this type. Any unlisted type, such as
		/// arrowTower, gets 0.
		/// </summary>
		private float getTrainSpeed ()
		{
				switch (type) {
				case UnitType.footman:
						return SpeedCfg.FOOTMAN_BUILD_SPEED;
				case UnitType.bowman:
						return SpeedCfg.BOWMAN_BUILD_SPEED;
				case UnitType.prayer:
						return SpeedCfg.PRAYER_BUILD_SPEED;
				case UnitType.magician:
						return SpeedCfg.MAGICIAN_BUILD_SPEED;
				case UnitType.knight:
						return SpeedCfg.KNIGHT_BUILD_SPEED;
				case UnitType.canon:
						return SpeedCfg.CANON_BUILD_SPEED;


				case UnitType.robinhood:
						return SpeedCfg.ROBINHOOD_BUILD_SPEED;					
				case UnitType.lancelot:
						return SpeedCfg.LANCELOT_BUILD_SPEED;						
				case UnitType.archmage:
						return SpeedCfg.ARCHMAGE_BUILD_SPEED;					

				}
				return 0;
		}
		#endregion

		/// <summary>
		/// Must run before the button is used, because Update, build and refresh rely on the
		/// widgets it finds by child name in the prefab. If a named child is absent, FindChild
		/// returns null and the following GetComponent call throws.
		/// </summary>
		public void init (UIPanel parent, UnitType _type)
		{
				// Assigning type here triggers refresh before the widgets exist; refresh's null
				// checks let it return without doing anything.
				type = _type;

				prefeb = Resources.Load<GameObject> ("others/totalUnitBtn");
				ui = Object.Instantiate (prefeb) as GameObject;	
				basicPanel = ui.transform.GetComponent<UIPanel> ();
				// Takes the next shared depth, then advances it for the next button.
				basicPanel.depth = CUR_DEPTH;
				CUR_DEPTH++;

				sp = ui.transform.FindChild ("iconSp").GetComponent<UISprite> ();
				bgSp = ui.transform.FindChild ("bgSp").GetComponent<UISprite> ();
				slider = ui.GetComponentInChildren<UISlider> ();
				label = ui.transform.FindChild ("Label").GetComponent<UILabel> ();
				priceLb = ui.transform.FindChild ("priceLb").GetComponent<UILabel> ();
				priceLb.text = Price.getPriceByUnitType (type) + "";
				numLb = ui.transform.FindChild ("numLb").GetComponent<UILabel> ();
				// A fixed depth of 100 keeps the count label drawn above the panel's other
				// widgets.
				numLb.depth = 100;
				goldSp = ui.transform.FindChild ("goldSp").GetComponent<UISprite> ();
				btn = ui.GetComponentInChildren<UIButton> ();

				sp.atlas = Atlas.getInstance ().atlas;

				Util.setPanelParent (basicPanel, parent);
				basicPanel.transform.localScale = new Vector3 (1, 1, 1);

				// Buttons sit in a grid of 80 by 100 cells anchored at (580, -190). Footman,
				// bowman, prayer and magician fill the top row leftwards. Knight, canon, lancelot,
				// archmage and robinhood fill the row below, so robinhood lands at (260, -290).
				// Types without a case keep the prefab's position.
				int _w = 80;
				int _h = 100;
				int _x = 580;
				int _y = -190;

				switch (type) {
				case UnitType.footman:
						basicPanel.transform.localPosition = new Vector3 (_x, _y);
						break;
				case UnitType.bowman:
						basicPanel.transform.localPosition = new Vector3 (_x - _w, _y);
						break;								
				case UnitType.prayer:
						basicPanel.transform.localPosition = new Vector3 (_x - 2 * _w, _y);
						break;		
				case UnitType.magician:
						basicPanel.transform.localPosition = new Vector3 (_x - 3 * _w, _y);
						break;		
				case UnitType.knight:
						basicPanel.transform.localPosition = new Vector3 (_x, _y - _h);
						break;
				case UnitType.canon:
						basicPanel.transform.localPosition = new Vector3 (_x - _w, _y - _h);
						break;

				case UnitType.lancelot:
						basicPanel.transform.localPosition = new Vector3 (_x - 2 * _w, _y - _h);
						break;					
				case UnitType.archmage:
						basicPanel.transform.localPosition = new Vector3 (_x - 3 * _w, _y - _h);
						break;
				case UnitType.robinhood:
						basicPanel.transform.localPosition = new Vector3 (_x - 4 * _w, _y - _h);
						break;					

				}

				slider.value = progress;
				// Saves the final placed position into the inherited basicPanelX and basicPanelY
				// fields.
				basicPanelX = basicPanel.transform.localPosition.x;
				basicPanelY = basicPanel.transform.localPosition.y;	

				initEvent ();

				// Setting disable here plays no pop, because _status already holds its default,
				// disable. With the unlock cheat, the following enable does play the pop.
				status = TrainingStatus.disable;			

				if (Cheat.IS_ALL_UNIT_UNLOCKED) {
						status = TrainingStatus.enable;
				}
				refresh ();
		}

		//Build
		public override void build (GameObject button)
		{

				// positionBack runs on every press, including presses that end up doing nothing.
				positionBack ();
				// Only an enabled button can start training. While training, refresh also disables
				// the button itself.
				if (status == TrainingStatus.enable) {
						if (type == UnitType.footman) {
								GuideInfo.hideStep (2);
						}

						// Heroes are limited to one, and the count includes a hero currently in
						// training. For example, no archmage on the field plus one in training
						// gives 1, so a second purchase is refused.
						if (isHero && (getUnitNumByType(type,castle.units)>=1)) {
								Debug.LogError ("You already have " + type.ToString ().ToUpper() + "!");
								Main.getInstance ().showMsg ("You already have " + type.ToString ().ToUpper () + "!");
								return;
						}
						//消费成功才会训练
						if (Main.getInstance ().myCastleInstance.BuyUnit (type)) {					
								status = TrainingStatus.training;
						}
						
				}
		}

		//是否是哈利波特那种只能训练1个的兵种
		private bool isHero {

				get {
						// True only for archmage, lancelot and robinhood, the three types the pub
						// unlocks.
						if (type == UnitType.archmage || type == UnitType.lancelot || type == UnitType.robinhood) {
								return true;
						}
						return false;
				}
		}

		//4种情况
		//1、当前场面上有指定兵种，兵营训练中为false，返回1
		//2、当前场面上有指定兵种，兵营训练中为true，返回2，
		//3、当前场面上没有指定兵种，兵营训练中为false，返回0，
		//4、当前场面上没有指定兵种，兵营训练中为true，返回1

		private int getUnitNumByType (UnitType type, List<Unit> units)
		{
				// Starts from the units of this type in the given list, then adds one if the
				// castle flags that type as in training. Types without a case, such as arrowTower,
				// return the plain count.
				int num = Util.getExistUnitNumByType (type, units);

				switch (type) {
				case UnitType.footman:
						if (castle.isBuildingFootMan) {
								num++;
						}
						break;
				case UnitType.bowman:
						if (castle.isBuildingBowMan) {
								num++;
						}
						break;
				case UnitType.prayer:
						if (castle.isBuildingPrayer) {
								num++;
						}
						break;
				case UnitType.magician:
						if (castle.isBuildingMagician) {
								num++;
						}
						break;
				case UnitType.knight:
						if (castle.isBuildingKnight) {
								num++;
						}
						break;
				case UnitType.canon:
						if (castle.isBuildingCanon) {
								num++;
						}
						break;

				case UnitType.robinhood:
						if (castle.isBuildingRobinhood) {
								num++;
						}
						break;
				case UnitType.lancelot:
						if (castle.isBuildingLancelot) {
								num++;
						}
						break;
				case UnitType.archmage:
						if (castle.isBuildingArchmage) {
								num++;
						}
						break;
				}
				return num;
		}

		//当可用时，士兵ICON弹一弹，ICON为三倍大小，显示0.5秒，回复1倍大小
		private void enable ()
		{
				// Both depths rise by 10 and nothing here lowers them, so each unlock lifts this
				// button further.
				basicPanel.depth += 10;//比普通的UI要靠前
				sp.depth += 10;
				sp.gameObject.transform.localScale = new Vector3 (3, 3, 3);
				ts = TweenScale.Begin (sp.gameObject, 0.5f, new Vector3 (1, 1, 1));
				// EaseIn starts the shrink slowly and speeds it up towards the end.
				ts.method = UITweener.Method.EaseIn;
		}

		public void refresh ()
		{
				// Each widget group is null-checked because refresh can run from the type setter
				// before init has built the UI.
				if (sp != null) {
						if (status == TrainingStatus.disable) {
								// Sprite names join the enum name with a suffix, so footman gives
								// footman_icon01 or footman_icon01_disabled. Enum names and atlas
								// sprite names must therefore match.
								sp.spriteName = _type + "_icon01_disabled";	//士兵ICON
								bgSp.spriteName = "btnBg_01_disabled";	//按钮ICON
						} else {
								sp.spriteName = _type + "_icon01";
								bgSp.spriteName = "btnBg_01";
						}
				}
					
				if (btn != null) {//进度条的显示，ICON置灰
						// Only training shows the slider, and only enable leaves the button
						// clickable.
						switch (_status) {
						case TrainingStatus.disable:
								slider.gameObject.SetActive (false);
								btn.enabled = false;
								break;
						case TrainingStatus.enable:
								slider.gameObject.SetActive (false);
								btn.enabled = true;
								break;
						case TrainingStatus.training:
								slider.gameObject.SetActive (true);
								btn.enabled = false;

								break;

						}
				}	

				if (label != null) {
						// Shows the raw enum name, not the display name that Update uses in its
						// message.
						label.text = _type.ToString ();
				}
		}

		//建筑升级成功回调函数
		public void buildingOk (BuildingType type)
		{
				// Each building unlocks one unit type, except pub, which unlocks all three heroes.
				// Mill, arrowTower and none unlock nothing. The pop plays only if this button was
				// still disabled.
				switch (type) {
				case BuildingType.barracks:
						if (this.type == UnitType.footman) {
								status = TrainingStatus.enable;
						}
						break;
						
				case BuildingType.blacksmith:
						if (this.type == UnitType.bowman) {
								status = TrainingStatus.enable;
						}
						break;

				case BuildingType.church:
						if (this.type == UnitType.prayer) {
								status = TrainingStatus.enable;
						}
						break;
						
				case BuildingType.magicRoom:
						if (this.type == UnitType.magician) {
								status = TrainingStatus.enable;
						}
						break;
						
				case BuildingType.stable:
						if (this.type == UnitType.knight) {
								status = TrainingStatus.enable;
						}
						break;
						
				case BuildingType.canonRoom:
						if (this.type == UnitType.canon) {
								status = TrainingStatus.enable;
						}
						break;
						
				case BuildingType.pub:
						if (this.type == UnitType.robinhood || this.type == UnitType.lancelot || this.type == UnitType.archmage) {
								status = TrainingStatus.enable;
						}
						break;
				}
		}
}
