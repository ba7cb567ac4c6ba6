using UnityEngine;
using System;

/// <summary>
/// 游戏中用到的常量
/// </summary>
public class MHConstant
{
	// 玩家存档文件
	public static string mPLAYER_INFO_DATAT_PATH { get { return Application.persistentDataPath + "/playerinfo.data"; } }
	// 3DES 加密的密钥（24 字节）和向量（8 字节）
	public static string mENCODE_KEY_STR = "mhrunner3deskey!20141024";
	public static string mENCODE_IV_STR = "mhiv2014";
	// Resources 下的预设路径
	public static string mEFFECT_PREFAB_PATH = "Prefabs/Effect/";
	public static string mWINGS_PREFAB_PATH = "Prefabs/Wings/";
	public static string mWEAPON_SHOW_PREFAB_PATH = "Prefabs/WeaponShow/";
	public static string mUI_ATLAS_PREFAB_PATH = "UI_Atlas_Prefabs/";
	// 友盟统计
	public static string mUMENG_APP_KEY = "mhrunner";
	// 渠道号，启动时从 Android 端读取
	public static string mUMENG_APP_CHANNEL = "1";
	// 游戏服务器和公告地址：设置 GAME_SERVER_URL 指向本机的服务器
	public static string mSERVER_URL = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:18870/";
	public static string mANDROID_NOTICE_URL = mSERVER_URL + "notice.html";
}
