/*
 * Holds the runner's state for one run: run speed, timed boost, vacuum and shield, magic points,
 * and weapon stats. It also holds the attack component chosen by character and the skill
 * components of wings bound to that character. GameController drives it. startRun sets everything
 * up from the data tables, GameController reads getRunVelocity and the effect flags each frame,
 * and it calls die on a fatal hit. Update only counts the timers down. die leads to IsDead one
 * second later, and Resurrect undoes that. Reset returns the player to the lobby state and puts
 * the bound wings back on the idle character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 跑酷中的玩家：跑动、冲刺、吸金、护盾、魔力、武器攻击、死亡与复活；
/// 开局装备角色的攻击和所绑定翅膀的技能，死亡或回到大厅时卸下
/// </summary>
public class GamePlayer : MonoBehaviour
{
	public static GamePlayer SharedInstance;

	public enum AnimType
	{
		kRun,
		kAttack,
		kDeath,
	}

	// 角色 5000 至 5004 的攻击
	private static readonly string[] mAttackBehaviourNames = { "MeiQiAttackBehaviour", "MeiXueAttackBehaviour", "BeiBeiAttackBehaviour", "XiaoLanAttackBehaviour", "YouLeBehaviour" };

	// 选择角色和排行榜界面的摄像机
	public GameObject mChooseCamera;
	public GameObject mRankCamera;
	// 大厅里待机的角色，翅膀挂在 mWingRoot 下
	public IdlePlayer mIdlePlayer;
	public PlayerFx playerFx;
	public Animation AnimateObject;

	[HideInInspector]
	public Weapon mWeapon = new Weapon();
	[HideInInspector]
	public MPSystem mMPSystem = new MPSystem();
	// 跑道上镜头内最近的障碍，攻击的目标
	[HideInInspector]
	public Obstacle mInCameraNearestObstacle;
	// 当前阶段的跑速（米/秒），冲刺时加倍
	[HideInInspector]
	public float mRunSpeed;

	/// <summary>
	/// True while boosting, which doubles speed and breaks reached obstacles. It is cleared when
	/// the boost timer runs out.
	/// </summary>
	[HideInInspector]
	public bool mIsStartBoost;
	/// <summary>
	/// A one-time save spent by GameController: a fatal hit becomes a boost instead.
	/// </summary>
	[HideInInspector]
	public bool mIsDeathBoost;
	/// <summary>
	/// A one-time save: a fatal hit only removes the obstacle.
	/// </summary>
	[HideInInspector]
	public bool mIsOffsetDeath;
	[HideInInspector]
	public bool mIsUsePowerProp;

	public bool mIsYouleAttack { get; set; }
	public bool HasSuperBoost { get; set; }
	public bool NoStumble { get; set; }
	public int CoinCountTotal { get; set; }
	public bool IsDead { get; set; }
	/// <summary>
	/// True for the second between die and onDead; GameController stops movement during it.
	/// </summary>
	public bool Dying { get; private set; }

	private float mBoostTimeLeft;
	private float mVacuumTimeLeft;
	private float mPoofTimeLeft;
	/// <summary>
	/// Starting at -1000 means the first attack never waits for a cooldown.
	/// </summary>
	private float mLastAttackTime = -1000f;
	private AttackBehaviour mAttackBehaviour;
	private List<SkillBase> mSkills = new List<SkillBase>();

	public Transform CachedTransform
	{
		get { return transform; }
	}

	// 冲刺只剩最后一秒或已结束
	public bool boostEnding
	{
		// Also true when no boost runs at all, since 0 < 1.
		get { return mBoostTimeLeft < 1f; }
	}

	public bool HasVacuum
	{
		get { return mVacuumTimeLeft > 0f; }
	}

	// 护盾结束时正好为 0
	public float PoofTimeLeft
	{
		get { return mPoofTimeLeft; }
	}

	void Awake()
	{
		SharedInstance = this;
	}

	void Update()
	{
		float _dt = Time.deltaTime;
		if (mBoostTimeLeft > 0f)
		{
			mBoostTimeLeft -= _dt;
			// When the boost ends, both boost flags are cleared together. Vacuum and shield timers
			// just stop at zero.
			if (mBoostTimeLeft <= 0f)
			{
				mBoostTimeLeft = 0f;
				mIsStartBoost = false;
				HasSuperBoost = false;
			}
		}
		mVacuumTimeLeft = Mathf.Max(0f, mVacuumTimeLeft - _dt);
		mPoofTimeLeft = Mathf.Max(0f, mPoofTimeLeft - _dt);
	}

	public float getRunVelocity()
	{
		// For example, 20 m/s becomes 40 m/s while boosting.
		return mIsStartBoost ? mRunSpeed * 2f : mRunSpeed;
	}

	public void StartBoost(float _time)
	{
		mIsStartBoost = true;
		// A new boost keeps the longer of the two times rather than adding them. For example, 2 s
		// left plus a 5 s pickup gives 5 s.
		mBoostTimeLeft = Mathf.Max(mBoostTimeLeft, _time);
	}

	public void StartBoostWithTime(float _time)
	{
		StartBoost(_time);
	}

	public void StartVacuum(float _time)
	{
		// Same longer-time rule as StartBoost; the same holds for StartPoof.
		mVacuumTimeLeft = Mathf.Max(mVacuumTimeLeft, _time);
	}

	public void StartPoof(float _time)
	{
		mPoofTimeLeft = Mathf.Max(mPoofTimeLeft, _time);
	}

	public void addMP(float _mp)
	{
		mMPSystem.addMP(_mp);
	}

	public void doPlayAnimation(AnimType _animType, bool _isLoop, bool _isQueued, float _fadeLength, bool _isCrossFade, PlayMode _playMode)
	{
		if (AnimateObject == null)
			return;
		// Maps the three kinds onto fixed clip names, sets looping, then cross-fades to the clip.
		string _clip = _animType == AnimType.kAttack ? "Attack01" : _animType == AnimType.kDeath ? "Death01" : "Run01";
		AnimateObject[_clip].wrapMode = _isLoop ? WrapMode.Loop : WrapMode.Once;
		AnimateObject.CrossFade(_clip, _fadeLength, _playMode);
	}

	// 攻击交给装备的攻击行为；两次攻击至少相隔武器的冷却时间
	public void attackStart()
	{
		if (mAttackBehaviour == null)
			return;
		// Time still left in the cooldown. For example, with CD 0.5, last attack at 10.0 and a
		// call at 10.2, the wait is 0.3: the attack is scheduled for 10.5 and the mark moves to
		// 10.5. A second early call then queues at 11.0.
		float _wait = mLastAttackTime + mWeapon.mAttackCD - Time.time;
		if (_wait > 0f)
		{
			mLastAttackTime += mWeapon.mAttackCD;
			Invoke("doAttackStart", _wait);
		}
		else
		{
			mLastAttackTime = Time.time;
			mAttackBehaviour.attackStart();
		}
	}

	private void doAttackStart()
	{
		// A scheduled attack does nothing if clearState has already removed the behaviour.
		if (mAttackBehaviour != null)
			mAttackBehaviour.attackStart();
	}

	public void attacking()
	{
		if (mAttackBehaviour != null)
			mAttackBehaviour.attacking();
	}

	public void attackEnd()
	{
		if (mAttackBehaviour != null)
			mAttackBehaviour.attackEnd();
	}

	// 开局：按角色和武器等级准备，装上攻击和翅膀技能（在 MHUIInGameView.resetView 之后）
	public void startRun()
	{
		// Clearing first removes the last run's attack component, so replays do not stack
		// components.
		clearState();
		string _characterID = PlayerInfoData.getInstance.mPlayerInfoNode.characterID;
		UIInfo.CharacterInfoNode _character = new UIInfo.CharacterInfoNode(UIDataControl.getInstance.mCharacterInfoTable[_characterID] as Hashtable);
		Hashtable _weapon = UIDataControl.getInstance.mWeaponTable[_character.WeaponID] as Hashtable;
		// The stored weapon level picks the weapon row's "Level" entry; for example, weaponLv 3
		// reads Level3.
		string _level = (PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo[_characterID] as Hashtable)["weaponLv"].ToString();
		UIInfo.WeaponInfoNode _weaponInfo = new UIInfo.WeaponInfoNode(_weapon["Level" + _level] as Hashtable);
		mWeapon.mLevel = int.Parse(_level);
		mWeapon.mAttackCD = float.Parse(_weaponInfo.Cd, System.Globalization.CultureInfo.InvariantCulture);
		mWeapon.mEnemyScoreAdd = int.Parse(_weaponInfo.EnemyScore);
		mWeapon.mEnemyMPAdd = float.Parse(_weaponInfo.EnemyMP);
		mMPSystem.mMaxMP = float.Parse(_character.MP);
		mMPSystem.mMP = 0f;

		MHUIInGameView _inGameView = GameController.SharedInstance.mInGameView;
		_inGameView.mUseBar = 0;
		_inGameView.setBar();

		// Character IDs 5000–5004 index the attack names; any other ID throws here.
		mAttackBehaviour = gameObject.AddComponent(mAttackBehaviourNames[int.Parse(_characterID) - 5000]) as AttackBehaviour;
		// 武器的子弹预设
		((AttackIntervalBehaviour)mAttackBehaviour).mBulletPreFab = MHResourceCache.getInstance.load(MHConstant.mEFFECT_PREFAB_PATH + _weapon["Name"]) as GameObject;
		equipSkills();
		doPlayAnimation(AnimType.kRun, true, false, 0.2f, true, PlayMode.StopAll);
	}

	// 所绑定翅膀的每个技能：按 json_wing_skill 的 ComponentName 加上组件，initWithNode 后 useSkill
	private void equipSkills()
	{
		string _characterID = PlayerInfoData.getInstance.mPlayerInfoNode.characterID;
		foreach (object _item in UIDataControl.getInstance.mNightSkyKitArray)
		{
			UIInfo.NightSkyKitNode _wing = new UIInfo.NightSkyKitNode(_item as Hashtable);
			Hashtable _playerWing = PlayerInfoData.getInstance.mPlayerInfoNode.wings[_wing.Id] as Hashtable;
			// Skips wings the player lacks, wings bound to another character and wings with no
			// effects.
			if (_playerWing == null || !new UIInfo.PlayerWingsNode(_playerWing).BindingId.Equals(_characterID) || _wing.Effect == null)
				continue;
			foreach (object _id in _wing.Effect)
			{
				// Each effect ID keys the wing-skill table, and that row's ComponentName picks the
				// component type added here.
				UIInfo.WingSkillNode _node = new UIInfo.WingSkillNode(UIDataControl.getInstance.mWingSkillTable[_id.ToString()] as Hashtable);
				SkillBase _skill = gameObject.AddComponent(_node.ComponentName) as SkillBase;
				_skill.initWithNode(_node);
				_skill.useSkill();
				mSkills.Add(_skill);
			}
		}
	}

	private void unEquipSkills()
	{
		foreach (SkillBase _skill in mSkills)
		{
			_skill.unEquipSkill();
			// Each skill is told to unequip before its component is destroyed.
			Destroy(_skill);
		}
		mSkills.Clear();
	}

	// 撞上障碍：倒下一秒后死亡，技能卸下
	public void die()
	{
		Dying = true;
		doPlayAnimation(AnimType.kDeath, false, false, 0.2f, true, PlayMode.StopAll);
		// onDead runs one second later. clearState's CancelInvoke cancels it if a new run or Reset
		// comes first.
		Invoke("onDead", 1f);
	}

	private void onDead()
	{
		Dying = false;
		IsDead = true;
		// Skills come off at death, and Resurrect puts them back. The attack component stays.
		unEquipSkills();
	}

	// 把前方近处的障碍清掉，玩家在原地继续
	public bool MovePlayerToNextSafeSpot()
	{
		float _z = CachedTransform.position.z;
		foreach (Obstacle _obstacle in GameController.SharedInstance.mObstacles.ToArray())
		{
			// Removes every obstacle less than 30 m beyond the player's z, including ones already
			// passed.
			if (_obstacle && _obstacle.getTransform.position.z < _z + 30f)
				_obstacle.remove();
		}
		return true;
	}

	public void Resurrect()
	{
		IsDead = false;
		Dying = false;
		// Puts back the wing skills that onDead removed.
		equipSkills();
		doPlayAnimation(AnimType.kRun, true, false, 0.2f, true, PlayMode.StopAll);
	}

	// 回到大厅或换角色：卸下技能和攻击，待机角色换上所绑定的翅膀
	public void Reset()
	{
		unEquipSkills();
		clearState();
		CachedTransform.position = Vector3.zero;

		if (mIdlePlayer != null)
		{
			// Existing wing models are removed before the bound ones are added again.
			for (int i = 0; i < mIdlePlayer.mWingRoot.transform.childCount; i++)
				Destroy(mIdlePlayer.mWingRoot.transform.GetChild(i).gameObject);
			foreach (object _item in UIDataControl.getInstance.mNightSkyKitArray)
			{
				UIInfo.NightSkyKitNode _wing = new UIInfo.NightSkyKitNode(_item as Hashtable);
				Hashtable _playerWing = PlayerInfoData.getInstance.mPlayerInfoNode.wings[_wing.Id] as Hashtable;
				// Adds a model for every owned wing bound to the current character.
				if (_playerWing != null && _playerWing["BindingId"].ToString().Equals(PlayerInfoData.getInstance.mPlayerInfoNode.characterID))
					MHWidget.addChildWithPrefab(mIdlePlayer.mWingRoot, MHWidget.Instantiate(MHConstant.mWINGS_PREFAB_PATH + _wing.sourceName));
			}
		}
	}

	// 卸下上一局的攻击，重玩时不叠加
	private void clearState()
	{
		// Cancels all pending Invoke calls on this component, both scheduled attacks and onDead.
		CancelInvoke();
		if (mAttackBehaviour != null)
		{
			Destroy(mAttackBehaviour);
			mAttackBehaviour = null;
		}
		IsDead = false;
		Dying = false;
		mIsStartBoost = false;
		HasSuperBoost = false;
		NoStumble = false;
		mIsDeathBoost = false;
		mIsOffsetDeath = false;
		mIsUsePowerProp = false;
		mIsYouleAttack = false;
		mBoostTimeLeft = 0f;
		mVacuumTimeLeft = 0f;
		mPoofTimeLeft = 0f;
		// The run's coin total starts again from zero.
		CoinCountTotal = 0;
		mInCameraNearestObstacle = null;
		mLastAttackTime = -1000f;
	}
}
