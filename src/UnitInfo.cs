/*
 * Shows a paged unit encyclopedia. Start adds two paging buttons to this object and shows page 1.
 * pageUp and pageDown wrap through typeArr's nine types, and showCurPage fills the skill icons and
 * stat sliders for the current type. Each frame, Update advances a walk-then-attack sprite loop
 * and refreshes the name label.
 */
using UnityEngine;

public class UnitInfo : MonoBehaviour
{
		public UIPanel basicPanel;
		//基本信息
		public UILabel unitNameLb;//角色名
		public UnitType type;
		public UISprite unitSp;//图片
		public MyUIBtn preBtn;//前翻
		public MyUIBtn nextBtn;//后翻
		//基本属性
		public UISlider attackSlider;
		public UISlider defendSlider;
		public UISlider attackSpeedSlider;
		public UISlider moveSpeedSlider;
		public UISlider attackRangeSlider;

		//战斗技能	
		public UISprite skillSp1;
		public UISprite skillSp2;
		public UISprite skillSp3;
		public UILabel skillTitleLb;

		//数据
		//定义按UnitType的顺序维持的数组

		public UnitType[] typeArr = new UnitType[] { UnitType.footman, UnitType.bowman, UnitType.prayer, UnitType.magician, UnitType.knight, UnitType.canon, UnitType.robinhood, UnitType.lancelot, UnitType.archmage };
		/// <summary>
		/// pageIndex is 1-based and wraps between 1 and pageNum, so pageNum must equal typeArr's
		/// length.
		/// </summary>
		private int pageIndex = 1;
		private int pageNum = 9;
		//攻击系数
		private float attackStepSpeed;//多少步/秒，方便调控
		private float lastAttackStepTime;//角色上次的步调时间
		private int attackStepId = 1;
		private int attackStepNum = 3;

		#region 获取战力、速度等的系数概念
		/// <summary>
		/// Each value is the type's stat divided by the configured maximum. For example, 30 over 60
		/// sets the slider to 0.5.
		/// </summary>
		public float attackPowerValue {
				get {
						float value = PowerCfg.getAttackPowerByType (type) / PowerCfg.MAX_ATTACK_POWER;
						return value;
				}
		}
		public float defendPowerValue {
				get {
						float value = PowerCfg.getDefendPowerByType (type) / PowerCfg.MAX_DEFEND_POWER;
						return value;
				}
		}
		public float moveSpeedValue {
				get {
						float value = SpeedCfg.getMoveSpeedXByType (type) / SpeedCfg.MAX_MOVE_SPEEDX;
						return value;
				}
		}
		public float attackSpeedValue {
				get {
						float value = SpeedCfg.getAttackSpeedByType (type) / SpeedCfg.MAX_ATTACK_SPEED;
						return value;
				}
		}
		public float attackRangeValue {
				get {
						float value = Config.getAttackRangeByUnitType (type) / Config.UNIT_MAX_ATTACK_RANGE;
						return value;
				}
		}
		#endregion
		void Start ()
		{
				attackStepSpeed = 5f;

				// GetComponents returns every MyUIBtn on this object. Indices 0 and 1 are the new
				// pair only when the object had none before.
				for (int i = 0; i < 2; i++) {
						gameObject.AddComponent<MyUIBtn> ();
				}

				//布局
				MyUIBtn[] btn = gameObject.GetComponents<MyUIBtn> ();

				preBtn = btn [0];
				nextBtn = btn [1];

				preBtn.init (basicPanel, "pageUpBtn", -33, -200, "BtnPage");
				nextBtn.init (basicPanel, "pageDownBtn", 917, -200, "BtnPage");

				//设置级别
				preBtn.basicPanel.depth = basicPanel.depth + 1;
				nextBtn.basicPanel.depth = basicPanel.depth + 2;

				UIEventListener.Get (preBtn.ui).onClick = pageUp;
				UIEventListener.Get (nextBtn.ui).onClick = pageDown;

				//隐藏文字
				preBtn.label.gameObject.SetActive (false);
				nextBtn.label.gameObject.SetActive (false);

				//初始化
				showCurPage ();

		}

		private void pageUp (GameObject button)
		{
				preBtn.positionBack ();
				pageIndex--;
				// Going back from page 1 lands on page 9, and going forward from 9 in pageDown
				// lands on 1.
				if (pageIndex < 1) {
						pageIndex = pageNum;
				}
				showCurPage ();
		}
		private void pageDown (GameObject button)
		{
				nextBtn.positionBack ();
				pageIndex++;
				if (pageIndex > pageNum) {
						pageIndex = 1;
				}
				showCurPage ();
		}

		/// <summary>
		/// 显示当前页的详细信息，将基本信息重赋值，技能列表绑定
		/// </summary>
		private void showCurPage ()
		{
				// The array index is pageIndex minus one. Resetting the step to 1 starts the new
				// unit on its walk frames.
				type = typeArr [pageIndex - 1];
				//攻击循环1
				attackStepId = 1;
				//技能需要做特殊赋值
				skillTitleLb.enabled = false;
				// Skills are cleared first so a page without skills shows nothing left over from
				// the previous page.
				skillSp1.spriteName = string.Empty;
				skillSp2.spriteName = string.Empty;
				skillSp3.spriteName = string.Empty;
				if (type == UnitType.prayer) {
						skillTitleLb.enabled = true;
						skillSp1.spriteName = "cureAni";
				} else if (type == UnitType.magician) {
						skillTitleLb.enabled = true;
						skillSp1.spriteName = "cast_fireball";
				}
				if (type == UnitType.archmage) {
						skillTitleLb.enabled = true;
						skillSp1.spriteName = "cast_curse";
						skillSp2.spriteName = "cast_freeze";
				}

				attackSlider.value = attackPowerValue;
				defendSlider.value = defendPowerValue;
				moveSpeedSlider.value = moveSpeedValue;
				attackSpeedSlider.value = attackSpeedValue;
				attackRangeSlider.value = attackRangeValue;
		}

		void Update ()
		{
				attackStep ();
				unitNameLb.text = Name.getNameByUnitType (type);
		}

		public void attackStep ()
		{
				// arrowTower gets no animation; it is also absent from typeArr.
				if (type != UnitType.arrowTower) {
						if (Time.time - lastAttackStepTime > 1f / attackStepSpeed) {
								lastAttackStepTime = Time.time;
								attackStepId++;
								//4~6攻击，其余迈步
								if (attackStepId > 3 && attackStepId <= (attackStepNum + 3)) {
										unitSp.spriteName = type + "_attack0" + (attackStepId - 3);
								} else {
										unitSp.spriteName = type + "_walk0" + ((attackStepId - 1) % (3) + 1);
								}
								//1~9
								if (attackStepId > 9) {
										attackStepId = 1;
								}
						}
				}
		}
}
