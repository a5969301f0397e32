/*
 * Shows a paged info panel with one building type per page. Start adds two MyUIBtn components as
 * page-up and page-down buttons and draws the first page. pageUp and pageDown move pageIndex
 * within 1..9 with wrap-around. showCurPage maps the index into typeArr and fills the name, price,
 * building sprite, produced-unit sprites and prerequisite sprite and name.
 */
using UnityEngine;

public class BuildingInfo : MonoBehaviour {
	/*
	 * 左右两个箭头编号
	 * 把所有建筑排列成一列
	 */
	
	public UIPanel basicPanel;
	public UILabel buildingNameLb;
	public BuildingType type;//遍历所有建筑类型
	public UISprite buildingSp;
	public UISprite needBuildingSp;
	public UISprite productSp1;
	public UISprite productSp2;
	public UISprite productSp3;
	
	public MyUIBtn preBtn;
	public MyUIBtn nextBtn;
	
	public UILabel priceLb;
	public UILabel needBuildingNameLb;
	
	/// <summary>
	/// This is page order, not build-grid order; pageIndex 1 maps to typeArr[0].
	/// </summary>
	public BuildingType[] typeArr = {BuildingType.barracks,BuildingType.blacksmith,BuildingType.church,
		BuildingType.mill,BuildingType.arrowTower,BuildingType.magicRoom,BuildingType.stable,BuildingType.canonRoom,BuildingType.pub};
	
	/// <summary>
	/// 1-based and kept in 1..pageNum; pageNum matches the nine entries of typeArr.
	/// </summary>
	int pageIndex = 1;
	int pageNum = 9;
	
	// Use this for initialization
	void Start () {
		for(int i=0;i<2;i++){
			gameObject.AddComponent<MyUIBtn>();
		}
		// The first of the two added buttons becomes page-up and the second page-down, drawn one
		// and two depths above basicPanel.
		MyUIBtn[] btns = gameObject.GetComponents<MyUIBtn>();
		preBtn = btns[0];
		nextBtn = btns[1];
		
		preBtn.init(basicPanel,"pageUpBtn",-33,-200,"BtnPage");
		nextBtn.init(basicPanel,"pageDownBtn",917,-200,"BtnPage");
		preBtn.basicPanel.depth = basicPanel.depth + 1;
		nextBtn.basicPanel.depth = basicPanel.depth + 2;
		UIEventListener.Get(preBtn.ui).onClick = pageUp;
		UIEventListener.Get(nextBtn.ui).onClick = pageDown;
		
		//使用图片代替文字做提示
		preBtn.label.gameObject.SetActive(false);
		nextBtn.label.gameObject.SetActive(false);
		
		showCurPage();
	}
	
	void pageUp(GameObject button){
		
		preBtn.positionBack();
		
		//index决定显示的建筑类型
		pageIndex--;
		// Wraps: going back from page 1 lands on page 9 (pub).
		if(pageIndex<1){
			pageIndex = pageNum;
		}
		showCurPage();
	}
	
	void pageDown(GameObject button){
		nextBtn.positionBack();
		
		pageIndex++;
		// Wraps: going forward from page 9 returns to page 1 (barracks).
		if(pageIndex>pageNum){
			pageIndex = 1;
		}
		showCurPage();
	}
	
	//显示当前page信息 建筑图片
	//建筑名称
	//生产的兵 1/2/3
	//升级需要的建筑
	void showCurPage(){
		type = typeArr[pageIndex-1];
		
		priceLb.text = Price.getPriceByBuildingType(type) + "";
		buildingNameLb.text = Name.getNameByBulidingType(type);
		
		// All three product slots and the prerequisite name are blanked first, so each case fills
		// only what it uses. Single products go in the middle slot, and only pub fills all three.
		productSp1.spriteName = "";
		productSp2.spriteName = "";
		productSp3.spriteName = "";
		
		buildingSp.spriteName = type.ToString();
		
		
		needBuildingNameLb.text = "";

		
		//针对不同的兵营 修改完善productsp
		switch(type){
		case BuildingType.barracks:
			productSp2.spriteName = "footman_walk01";
			// Barracks has no prerequisite, so its sprite is cleared here; every other case
			// overwrites it.
			needBuildingSp.spriteName = "";
			break;
		case BuildingType.blacksmith:
			productSp2.spriteName = "bowman_walk01";
			needBuildingSp.spriteName = BuildingType.barracks.ToString();
			needBuildingNameLb.text = ""+BuildingType.barracks.ToString().ToUpper();
			break;
		case BuildingType.church:
			productSp2.spriteName = "prayer_walk01";
			needBuildingSp.spriteName = BuildingType.blacksmith.ToString();
			needBuildingNameLb.text = ""+BuildingType.blacksmith.ToString().ToUpper();
			break;
		case BuildingType.stable:
			productSp2.spriteName = "knight_walk01";
			needBuildingSp.spriteName = BuildingType.magicRoom.ToString();
			needBuildingNameLb.text = ""+BuildingType.magicRoom.ToString().ToUpper();
			break;
		case BuildingType.canonRoom:
			productSp2.spriteName = "canon_walk01";
			needBuildingSp.spriteName = BuildingType.stable.ToString();
			needBuildingNameLb.text = ""+BuildingType.stable.ToString().ToUpper();
			break;
		case BuildingType.mill:
			productSp2.spriteName = "goldNum03";
			needBuildingSp.spriteName = BuildingType.blacksmith.ToString();
			needBuildingNameLb.text = ""+BuildingType.blacksmith.ToString().ToUpper();
			break;
		case BuildingType.magicRoom:
			productSp2.spriteName = "magician_walk01";
			needBuildingSp.spriteName = BuildingType.church.ToString();
			needBuildingNameLb.text = ""+BuildingType.church.ToString().ToUpper();
			break;
		case BuildingType.arrowTower:
			// ArrowTower shows no product, only its prerequisite.
			needBuildingSp.spriteName = BuildingType.mill.ToString();
			needBuildingNameLb.text = ""+BuildingType.mill.ToString().ToUpper();
			break;
		case BuildingType.pub:
			productSp1.spriteName = "lancelot_walk01";
			productSp2.spriteName = "robinhood_walk01";
			productSp3.spriteName = "archmage_walk01";
			needBuildingSp.spriteName = BuildingType.stable.ToString();
			needBuildingNameLb.text = ""+BuildingType.stable.ToString().ToUpper();
			break;
		default:
			break;
		}
	}
}
