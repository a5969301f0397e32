using UnityEngine;
using System.Collections.Generic;

public  class  Util :MonoBehaviour  {


		/// <summary>
		/// 获取2个实体之间的绝对水平坐标距离
		/// </summary>
		/// <returns>The unit distance x.</returns>
		/// <param name="u1">U1.</param>
		/// <param name="u2">U2.</param>
		public static  float  getUnitDistanceX (Unit u1, Unit u2)
		{
				if (u1 == null || u2 == null) {
						return 0;
				}

				float  dis = 0;
				float  d = u1.basicPanel.transform.localPosition.x - u2.basicPanel.transform.localPosition.x;
				float  w = u1.unitWidth / 2f  + u2.unitWidth / 2f ;


				// Gap between the two unit edges, keeping the sign of d; overlap gives 0. E.g.
				// centres 100 apart, widths 40 and 40, gives 60.
				if (Mathf.Abs (d) > w) {
						//d<0 (d+w),d>0 (d-w)
						if (d < 0) {
								dis = d + w;
						} else {
								dis = d - w;
						}
				}
				else {
						dis = 0;
				}

		
				return dis;
		}

		/// <summary>
		/// 获取2个实体之间的水平绝对值距离
		/// </summary>
		/// <returns>The unit abs distance x.</returns>
		/// <param name="u1">U1.</param>
		/// <param name="u2">U2.</param>
		public static  float  getUnitAbsDistanceX (Unit u1, Unit u2)
		{		
				return Mathf.Abs (getUnitDistanceX (u1, u2));
		}

		public static  float  getAbsDistanceXY (Unit u1, Unit u2)
		{
		
				// Uses local positions, so both panels need the same parent for the distance to
				// mean anything.
				return getAbsDistanceXY (u1.basicPanel.transform.localPosition, u2.basicPanel.transform.localPosition);
		}

		public static  float  getAbsDistanceXY (Vector3 v1, Vector3 v2)
		{
				float  x = v1.x - v2.x;
				float  y = v1.y - v2.y;
		
				return Mathf.Sqrt (x * x + y * y);
		}

		/// <summary>
		/// 设置标签父容器
		/// </summary>
		/// <param name="son"></param>
		/// <param name="_parent"></param>
		public static void setParent(UILabel son,UISprite _parent){
				if (son != null && _parent != null) {
						son.transform.parent = _parent.transform;
				} else {
			
				}
		}

		/// <summary>
		/// 设置父容器
		/// </summary>
		/// <param name="son">Son.</param>
		/// <param name="_parent">Parent.</param>
		public static void setParent(UISprite son,UIPanel _parent){
				if (son != null && _parent != null) {
						son.transform.parent = _parent.transform;
				} else {

				}
		}

		/// <summary>
		/// 设置实体父容器
		/// </summary>
		/// <param name="son">Son.</param>
		/// <param name="_parent">Parent.</param>
		public static void setPanelParent(UIPanel son,UIPanel _parent){
				if (son != null && _parent != null) {
						son.transform.parent = _parent.transform;
				} else {
					
				}
		}

		/// <summary>
		/// 设置图片位置
		/// </summary>
		/// <param name="son">Son.</param>
		/// <param name="p">Position.</param>
		public static void setLocalPosition(UISprite son,Vector3 p){
				if (son != null) {
						son.transform.localPosition = p;
				} else {
					
				}
		}

		/// <summary>
		/// 根据两位点确定夹角（沿水平方向）
		/// </summary>
		/// <returns>The to angle.</returns>
		/// <param name="AOrigin">A origin.</param>
		/// <param name="APoint">A point.</param>
		public static float PointToAngle(Vector2 AOrigin, Vector2 APoint)
		{
				if (APoint.x == AOrigin.x) {
						if (APoint.y > AOrigin.y) {
								return Mathf.PI / 2;
						}else{
								return Mathf.PI * 3 / 2;
						}
		
				}if (APoint.y == AOrigin.y) {
						if (APoint.x > AOrigin.x) {
								return 0;
						}else{
								return Mathf.PI;
						}
				}
				// Atan covers only ±π/2, so the quadrant tests below add π or 2π.
				float Angle = Mathf.Atan ((AOrigin.y - APoint.y) / (AOrigin.x - APoint.x));
				
				if (APoint.x < AOrigin.x && APoint.y > AOrigin.y) {
						return Angle + Mathf.PI; 
				} else if (APoint.x < AOrigin.x && APoint.y < AOrigin.y) {
						return Angle + Mathf.PI; 
				} else if (APoint.x > AOrigin.x && APoint.y < AOrigin.y) {
						return Angle + Mathf.PI * 2; 
				}else{
						return Angle;
				}
		}

		/// <summary>
		/// 获取当前存在指定兵种的数量
		/// </summary>
		/// <returns>The exist unit number by type.</returns>
		/// <param name="type">Type.</param>
		/// <param name="units">Units.</param>
		public static int getExistUnitNumByType (UnitType type,List<Unit> units)
		{
				int num = 0;
				for (int i = 0; i < units.Count; i++) {
						if (units [i].type == type) {
								num++;
						}
				}
				return num;
		}

		/// <summary>
		/// 根据比例值设置血条颜色：绿0.8~1，黄0.5~0.8，红0~0.5
		/// </summary>
		/// <param name="lifeSlider">Life slider.</param>
		public static void setLifeSliderColor (UISlider lifeSlider)
		{
				UISprite bloodSp = (lifeSlider.transform.FindChild ("Foreground")).GetComponent<UISprite> ();
				if (!bloodSp.enabled) {
						bloodSp.enabled = true;
				}

				if (lifeSlider.value >= 0.8f) {
						bloodSp.color = Color.green;
				} else if (lifeSlider.value < 0.8f && lifeSlider.value > 0.5f) {
						bloodSp.color = Color.yellow;
				} else if (lifeSlider.value <= 0.5f) {
						bloodSp.color = Color.red;
				}
		}
}
