using UnityEngine;
using System.Collections;

/// <summary>
/// 商品与计费点；发放已确认的 360 订单所购商品
/// </summary>
public class MHStoreList
{
	// 计费点
	public enum ItemType
	{
		None = 0,
		Revive = 1,			// "0" 复活
		LuckDrawOnce = 2,	// "1" 抽奖一次
		LuckDrawSix = 3,	// "2" 抽奖六次
		WeaponMax = 4,		// "3" 武器满级
		FirstCharge = 5,	// "4" 首充大礼包
		Character5000 = 6,	// 角色 5000 至 5004 依次
		GoldStore1 = 11,	// 金币商城各项依次
		PropStore1 = 21,	// 道具商城各项依次
	}

	public static ItemType checkItemTypes(string _goodsKey)
	{
		switch (_goodsKey)
		{
		case "0": return ItemType.Revive;
		case "1": return ItemType.LuckDrawOnce;
		case "2": return ItemType.LuckDrawSix;
		case "3": return ItemType.WeaponMax;
		case "4": return ItemType.FirstCharge;
		case "5000": case "5001": case "5002": case "5003": case "5004":
			return ItemType.Character5000 + (int.Parse(_goodsKey) - 5000);
		}
		int _index = indexOf("GoldStore", _goodsKey);
		if (_index >= 0)
			return ItemType.GoldStore1 + _index;
		_index = indexOf("PropStore", _goodsKey);
		if (_index >= 0)
			return ItemType.PropStore1 + _index;
		return ItemType.None;
	}

	private static int indexOf(string _store, string _id)
	{
		ArrayList _list = UIDataControl.getInstance.mStoreInfoNormalTable[_store] as ArrayList;
		for (int i = 0; _list != null && i < _list.Count; i++)
		{
			if (_id.Equals((_list[i] as Hashtable)["Id"].ToString()))
				return i;
		}
		return -1;
	}

	private static Hashtable find(string _store, string _id)
	{
		int _index = indexOf(_store, _id);
		return _index < 0 ? null : (UIDataControl.getInstance.mStoreInfoNormalTable[_store] as ArrayList)[_index] as Hashtable;
	}

	private static string add(string _value, int _number)
	{
		return "" + (int.Parse(_value) + _number);
	}

	// 启动时确认的 360 订单：发放所购商品并存档
	public static void give360Order(string _goodsKey)
	{
		PlayerInfoData _data = PlayerInfoData.getInstance;
		Hashtable _goods;
		switch (checkItemTypes(_goodsKey))
		{
		case ItemType.Revive:
			_data.mPlayerInfoNode.resurrectionCoin = add(_data.mPlayerInfoNode.resurrectionCoin, 1);
			break;
		case ItemType.LuckDrawOnce:
			_data.mPlayerInfoNode.luckDrawCount = add(_data.mPlayerInfoNode.luckDrawCount, 1);
			break;
		case ItemType.LuckDrawSix:
			_data.mPlayerInfoNode.luckDrawCount = add(_data.mPlayerInfoNode.luckDrawCount, 6);
			break;
		case ItemType.WeaponMax:
			(_data.mPlayerInfoNode.characterInfo[_data.mPlayerInfoNode.characterID] as Hashtable)["weaponLv"] = "5";
			break;
		case ItemType.FirstCharge:
			Hashtable _youle = _data.mPlayerInfoNode.characterInfo["5004"] as Hashtable;
			if (_youle["isHad"].ToString().Equals("1"))
			{
				_data.mPlayerInfoNode.gold = add(_data.mPlayerInfoNode.gold, 10000 + 888 + 800);
			}
			else
			{
				_data.mPlayerInfoNode.gold = add(_data.mPlayerInfoNode.gold, 10000 + 888);
				_data.mPlayerInfoNode.youleFragment = add(_data.mPlayerInfoNode.youleFragment, 8);
				if (int.Parse(_data.mPlayerInfoNode.youleFragment) >= 15)
					_youle["isHad"] = "1";
			}
			_data.mPlayerInfoNode.signCardCount = add(_data.mPlayerInfoNode.signCardCount, 2);
			if (Random.Range(0, 100) < 50)
				_data.mPlayerInfoNode.angelWings = add(_data.mPlayerInfoNode.angelWings, 3);
			else
				_data.mPlayerInfoNode.devilWings = add(_data.mPlayerInfoNode.devilWings, 3);
			_data.mPlayerInfoNode.resurrectionCoin = add(_data.mPlayerInfoNode.resurrectionCoin, 2);
			_data.mPlayerInfoNode.buyFirstCharge = "1";
			break;
		case ItemType.None:
			Debug.LogError("give360Order: unknown goods " + _goodsKey);
			return;
		default:
			if ((_goods = find("GoldStore", _goodsKey)) != null)
			{
				UIInfo.GoldStoreItemNode _gold = new UIInfo.GoldStoreItemNode(_goods);
				_data.mPlayerInfoNode.gold = add(_data.mPlayerInfoNode.gold, int.Parse(_gold.Number));
				_data.mPlayerInfoNode.luckDrawCount = add(_data.mPlayerInfoNode.luckDrawCount, int.Parse(_gold.CardTime));
			}
			else if ((_goods = find("PropStore", _goodsKey)) != null)
			{
				UIInfo.PropStoreNode _prop = new UIInfo.PropStoreNode(_goods);
				if (_prop.Id.Equals("4001"))
				{
					(_data.mPlayerInfoNode.store[_prop.Id] as Hashtable)["CanBuy"] = "0";
					_data.mPlayerInfoNode.doubleCoin = "2";
				}
				else if (_prop.Id.Equals("4007"))
					_data.mPlayerInfoNode.angelWings = add(_data.mPlayerInfoNode.angelWings, int.Parse(_prop.Number));
				else if (_prop.Id.Equals("4008"))
					_data.mPlayerInfoNode.devilWings = add(_data.mPlayerInfoNode.devilWings, int.Parse(_prop.Number));
				else
					_data.mPlayerInfoNode.resurrectionCoin = add(_data.mPlayerInfoNode.resurrectionCoin, int.Parse(_prop.Number));
			}
			else
			{
				(_data.mPlayerInfoNode.characterInfo[_goodsKey] as Hashtable)["isHad"] = "1";
			}
			break;
		}
		_data.savePlayerInfo();
	}
}
