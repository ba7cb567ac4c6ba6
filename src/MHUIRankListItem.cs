/*
 * Fills one row of the rank list from mRankNode. On its first call, init builds the background,
 * name, score and avatar; on later calls it only updates most of them. The rank badge, by
 * contrast, is destroyed and rebuilt on every call. refresh rewrites the avatar, texts and
 * background but leaves the badge alone. A row is drawn in the own-row style when its user id
 * matches the id stored locally under only_user_id. mRankNode must be set before init or refresh
 * runs.
 */
using UnityEngine;

public class MHUIRankListItem : MHGameObject {
	
	public UISprite mIconSp = null;
	
	public UILabel mNameLab = null;
	
	public UILabel mScoreLab = null;
	
	private UISprite mBgItemSp = null;
	
	private UISprite mRankSp = null;
	
	private UISprite mRankSp2 = null;
	
	public UIInfo.RankNode mRankNode;
	
	/// <summary>
	/// 初始化名次列表（注：每个item都会刷新使用的时候）
	/// </summary>
	public void init(){
		if(mBgItemSp == null){//自动背景
			mBgItemSp = MHSprite.spriteWithTexture(gameObject,MHConstant.mUI_ATLAS_PREFAB_PATH + "mh_ranking_list_ui","other_item");
			mBgItemSp.depth = 0;
			mBgItemSp.name = "BgItemSp";
			mBgItemSp.transform.localPosition = new Vector3(0f,0f,0f);
		}
		string user_id = PlayerPrefs.GetString("only_user_id",string.Empty);
		if(mRankNode.useid.Equals(user_id)){
			mBgItemSp.spriteName = "my_item";
		}else{
			mBgItemSp.spriteName = "other_item";
		}
		
		if(mNameLab == null){//姓名标签
			mNameLab = MHLabel.labelWithSize(gameObject,mRankNode.name,32,UIWidget.Pivot.Left);
			mNameLab.transform.localPosition = new Vector3(-70f,0f,-2f);
		}else{
			mNameLab.text = mRankNode.name;
		}
				
		if(mScoreLab == null){//分数标签
			mScoreLab = MHLabel.labelWithSize(gameObject,mRankNode.score,32,UIWidget.Pivot.Left);
			mScoreLab.transform.localPosition = new Vector3(140f,0f,-2f);
		}else{
			mScoreLab.text = mRankNode.score;
		}		
		
		if(mIconSp == null){//头像精灵
		   // The avatar is created only once, so on later init calls it keeps its first sprite;
		   // refresh sets it from role_id.
		   mIconSp = MHSprite.spriteWithTexture(gameObject,MHConstant.mUI_ATLAS_PREFAB_PATH + "mh_ranking_list_ui",characterIcon(mRankNode.role_id));
		   mIconSp.depth = 2;
		   mIconSp.name = characterIcon(mRankNode.role_id);
		   mIconSp.transform.localPosition = new Vector3(-128f,0f,0f);
		}
		
		// The old badge sprites are destroyed first so that a reused row never keeps a stale
		// second digit, for example after going from rank 47 to rank 5.
		if(mRankSp != null){//先清
			Destroy(mRankSp.gameObject);
			mRankSp = null;
		}
		if(mRankSp2 != null){
			Destroy(mRankSp2.gameObject);
			mRankSp2 = null;
		}
		//排名精灵
		switch(mRankNode.rank)
		{
			case "1":
			  mRankSp = MHSprite.spriteWithTexture(gameObject,MHConstant.mUI_ATLAS_PREFAB_PATH + "mh_ranking_list_ui","rank_1");
			  mRankSp.depth = 1;
			  mRankSp.name = "RankSp_1";
			  mRankSp.transform.localPosition = new Vector3(-200f,0f,0f);
			break;
			case "2":
			  mRankSp = MHSprite.spriteWithTexture(gameObject,MHConstant.mUI_ATLAS_PREFAB_PATH + "mh_ranking_list_ui","rank_2");
			  mRankSp.depth = 1;
			  mRankSp.name = "RankSp_2";
			  mRankSp.transform.localPosition = new Vector3(-200f,0f,0f);
			break;
			case "3":
			  mRankSp = MHSprite.spriteWithTexture(gameObject,MHConstant.mUI_ATLAS_PREFAB_PATH + "mh_ranking_list_ui","rank_3");
			  mRankSp.depth = 1;
			  mRankSp.name = "RankSp_3";
			  mRankSp.transform.localPosition = new Vector3(-200f,0f,0f);
			break;
			default:
			  // Ranks past 3 are parsed as integers, so a non-numeric rank throws. Below 10, the
			  // rank text is used as the sprite name. From 10 to 99, each digit gets its own
			  // sprite, so "47" shows "4" at x -220 and "7" at x -195. Ranks of 100 or more get no
			  // badge.
			  if(int.Parse(mRankNode.rank) < 10){
			 	 mRankSp = MHSprite.spriteWithTexture(gameObject,MHConstant.mUI_ATLAS_PREFAB_PATH + "mh_ranking_list_ui",mRankNode.rank);
				 mRankSp.depth = 1;
				 mRankSp.name = "RankSp_3";
				 mRankSp.transform.localPosition = new Vector3(-200f,0f,0f);
			  }else if(int.Parse(mRankNode.rank) < 100 && int.Parse(mRankNode.rank) >= 10){
			 	 string digitalTens = mRankNode.rank.Substring(0,1);
			 	 string digitalOnes = mRankNode.rank.Substring(1,1);
			 	 mRankSp = MHSprite.spriteWithTexture(gameObject,MHConstant.mUI_ATLAS_PREFAB_PATH + "mh_ranking_list_ui",digitalTens);
				 mRankSp.depth = 1;
				 mRankSp.name = "RankSp_" + digitalTens;
				 mRankSp.transform.localPosition = new Vector3(-220f,0f,0f);
				
				 mRankSp2 = MHSprite.spriteWithTexture(gameObject,MHConstant.mUI_ATLAS_PREFAB_PATH + "mh_ranking_list_ui",digitalOnes);
			  	 mRankSp2.depth = 1;
				 mRankSp2.name = "RankSp_" + digitalOnes;
				 mRankSp2.transform.localPosition = new Vector3(-195f,0f,0f);
			  }
			break;
		}
		
	}
	
	/// <summary>
	/// 刷新
	/// </summary>
	public void refresh(){
		mIconSp.spriteName = characterIcon(mRankNode.role_id);
		mNameLab.text = mRankNode.name;
		mScoreLab.text = mRankNode.score;
		string user_id = PlayerPrefs.GetString("only_user_id",string.Empty);
		if(mRankNode.useid.Equals(user_id)){
			mBgItemSp.spriteName = "my_item";
		}else{
			mBgItemSp.spriteName = "other_item";
		}
	}
	/// <summary>
	/// 角色头像名称根据ID
	/// </summary>
	public string characterIcon(string _id){
		// Maps a role id to its avatar sprite name; any other id, including an empty one, falls
		// back to meiqi_icon.
		string icon = string.Empty;
		switch(_id)
		{
			case "5000":
			  icon = "meiqi_icon";
			break;
			case "5001":
			  icon = "meixue_icon";
			break;
			case "5002":
			  icon = "beibei_icon";
			break;
			case "5003":
			  icon = "xiaolan_icon";
			break;
			case "5004":
			  icon = "youle_icon";  	  
			break;
			default:
			  icon = "meiqi_icon";
			break;
		}	
		return icon;
	}
	
	/// <summary>
	/// 删除
	/// </summary>
	public void destory(){
		// Only the references are cleared. No object is destroyed here, and a later init would
		// build fresh sprites and labels.
		mIconSp = null;
		mNameLab = null;
		mScoreLab = null;
		mBgItemSp = null;
		mRankSp = null;
		mRankSp2 = null;
	}
}
