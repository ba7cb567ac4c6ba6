/*
 * Drives both server traffic and the run from Update. Each frame it first advances the
 * one-at-a-time request queue. Then, while a run is active, it moves the player forward and turns
 * whole meters into score. It also grants coins, power-ups and wing pieces at the spacings in
 * BonusItemProtoData. Finally it either shows tutorial hints or spawns and resolves obstacles.
 * OnPlayClickedUI starts a run after the in-game view is reset, and MoveCameraToTemple ends it.
 * handleEndGame sets IsGameOver, so updateRun stays idle until something clears that flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.cysato.game.balala3d.protoc;

/// <summary>
/// 游戏控制
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController SharedInstance = null;

	// 最近一次服务器回复的消息头
	public object mHeader;
	// 登录回复的用户信息
	public UserCommand mUserCommand;

	// 待发的请求，一次发一个
	private Queue<HttpRequest> mHttpRequests = new Queue<HttpRequest>();
	/// <summary>
	/// The request in flight, null when idle. Only one request is outstanding at a time, so
	/// responses are handled in the order the requests were queued.
	/// </summary>
	private HttpRequest mCurrentRequest;

	void Awake()
	{
		SharedInstance = this;
	}

	void Update()
	{
		updateHttpRequest();
		updateRun();
	}

	public void addHttpRequest(HttpRequest _httpRequest)
	{
		mHttpRequests.Enqueue(_httpRequest);
	}

	void updateHttpRequest()
	{
		if (mCurrentRequest != null)
		{
			if (!mCurrentRequest.isDone())
			{
				return;
			}
			// The finished request is cleared before receive runs. A request queued by its handler
			// is therefore sent by the check just below, in the same call.
			HttpRequest done = mCurrentRequest;
			mCurrentRequest = null;
			done.receive();
		}
		if (mHttpRequests.Count > 0)
		{
			// The next request goes out in the same frame the previous one finished.
			mCurrentRequest = mHttpRequests.Dequeue();
			mCurrentRequest.send();
		}
	}

	// ---------------------------------------------------------------- 跑酷
	[HideInInspector]
	public bool IsPaused;
	[HideInInspector]
	public bool IsGameOver;
	[HideInInspector]
	public bool IsHandlingEndGame;
	[HideInInspector]
	public int mReviveCount;
	// 不足一米的距离；满一米记一次分
	[HideInInspector]
	public float mMeterNor;
	public GameObject OzSkyBox;
	[HideInInspector]
	public List<Obstacle> mObstacles = new List<Obstacle>();

	/// <summary>
	/// Meters run in this round. This is also the z position given to the player and the skybox.
	/// </summary>
	public float DistanceTraveled { get; private set; }

	public GamePlayer Player
	{
		get { return GamePlayer.SharedInstance; }
	}

	public MHUIInGameView mInGameView
	{
		get { return MHUIManager.mSharedInstance.mInGameView; }
	}

	// 新手第一局的提示，依次每 30 米一个
	private static readonly Action<MHUISwfLoad>[] mTutorialHints = {
		h => h.loadTutorialJump(), h => h.loadTutorialSlide(), h => h.loadTutorialTurnLeft(), h => h.loadTutorialTurnRight(),
		h => h.loadTutorialLegedLeft(), h => h.loadTutorialLegedRight(), h => h.loadTutorialPress() };
	// 道具效果的时间（秒）
	private const float mBonusTime = 5f;

	/// <summary>
	/// True between OnPlayClickedUI and MoveCameraToTemple; updateRun does nothing otherwise.
	/// </summary>
	private bool mIsRunning;
	/// <summary>
	/// The distance at which each kind of drop last came. Each kind comes again once the gap
	/// reaches its own spacing.
	/// </summary>
	private float mLastCoin, mLastBonus, mLastAngelPiece, mLastDevilPiece;
	private float mNextObstacle;
	/// <summary>
	/// Seconds left of double score; 0 when not active.
	/// </summary>
	private float mScoreDoubleTimeLeft;
	// 新手引导的下一个提示，-1 表示不在引导中
	private int mTutorialStep = -1;

	// 开始一局（游戏界面已 resetView）
	public void OnPlayClickedUI()
	{
		// Removes the previous run's obstacles so they cannot be hit again at the new distances.
		clearObstacles();
		DistanceTraveled = 0f;
		mMeterNor = 0f;
		mLastCoin = mLastBonus = mLastAngelPiece = mLastDevilPiece = 0f;
		// Setting -1 makes updateObstacles place the first obstacle one spacing past the start.
		mNextObstacle = -1f;
		mScoreDoubleTimeLeft = 0f;
		IsPaused = false;
		IsGameOver = false;
		IsHandlingEndGame = false;
		mReviveCount = 0;
		Time.timeScale = 1f;
		mIsRunning = true;
		// Hints show only when no tutorial index is stored (the -1 default). Any stored value,
		// such as the 7 written when the tutorial ends, skips them.
		mTutorialStep = PlayerPrefs.GetInt("bll_tutorial_index", -1) == -1 ? 0 : -1;
		Player.startRun();
		if (GameCamera.SharedInstance != null)
			GameCamera.SharedInstance.startMove(0.5f);
		if (AudioManager.SharedInstance != null)
			AudioManager.SharedInstance.StartGameMusic();
	}

	// 结束这一局，摄像机回到神殿（大厅）
	public void MoveCameraToTemple()
	{
		mIsRunning = false;
		mTutorialStep = -1;
		clearObstacles();
		if (GameCamera.SharedInstance != null)
			GameCamera.SharedInstance.startMove(0.5f);
	}

	private void clearObstacles()
	{
		foreach (Obstacle _obstacle in mObstacles.ToArray())
			_obstacle.remove();
		mObstacles.Clear();
	}

	// 当前阶段：跑过 1000、2000、8000、15000 米后依次进入下一阶段
	private string stage()
	{
		int _meter = mInGameView.mMeter;
		// This reads the in-game view's meter, not DistanceTraveled. For example, 1500 m gives
		// "0002" and 8000 m gives "0004". The string keys the basic-info table.
		return _meter >= 15000 ? "0005" : _meter >= 8000 ? "0004" : _meter >= 2000 ? "0003" : _meter >= 1000 ? "0002" : "0001";
	}

	void updateRun()
	{
		if (!mIsRunning || IsPaused || IsGameOver)
			return;
		GamePlayer _player = Player;
		// IsDead turns true one second after die. During that second Dying stops movement, and
		// only afterwards is the end handled.
		if (_player.IsDead)
		{
			handleEndGame();
			return;
		}
		if (_player.Dying)
			return;

		// Speed and obstacle frequency are read from the current stage's row every frame, so they
		// change as soon as the meter crosses a threshold.
		UIInfo.BasicInfoNode _basicInfo = new UIInfo.BasicInfoNode(UIDataControl.getInstance.mBasicInfoTable[stage()] as Hashtable);
		_player.mRunSpeed = float.Parse(_basicInfo.Speed);
		float _step = _player.getRunVelocity() * Time.deltaTime;
		DistanceTraveled += _step;
		mMeterNor += _step;
		_player.CachedTransform.position = new Vector3(0f, 0f, DistanceTraveled);
		OzSkyBox.transform.position = new Vector3(0f, 0f, DistanceTraveled);
		// This is a loop rather than an if: a frame covering 2.4 m scores twice and carries 0.4 m
		// over.
		while (mMeterNor >= 1f)
		{
			mMeterNor -= 1f;
			mInGameView.setScore(1);
		}

		if (mScoreDoubleTimeLeft > 0f)
		{
			mScoreDoubleTimeLeft -= Time.deltaTime;
			// The multiplier drops back to 1 once the five seconds run out.
			if (mScoreDoubleTimeLeft <= 0f)
				mInGameView.mInGameScoreDouble = 1;
		}

		BonusItemProtoData _bonusData = BonusItemProtoData.SharedInstance;
		// Each kind is checked separately, so one frame can grant several. For example, with a
		// spacing of 50, a coin comes at 50 m and the next at 100 m or later.
		if (DistanceTraveled - mLastCoin >= _bonusData.MinDistanceBetweenCoinRuns)
		{
			mLastCoin = DistanceTraveled;
			collectCoins(1);
		}
		if (DistanceTraveled - mLastBonus >= _bonusData.MinDistanceBetweenBonusItems)
		{
			mLastBonus = DistanceTraveled;
			// Range with integer bounds excludes 6, so this picks one of Boost through Vacuum.
			useBonusItem((BonusItem.BonusItemType)UnityEngine.Random.Range(0, 6));
		}
		if (DistanceTraveled - mLastAngelPiece >= _bonusData.mMinDistanceBetweenAngelWingPiece)
		{
			mLastAngelPiece = DistanceTraveled;
			useBonusItem(BonusItem.BonusItemType.AngelWingPiece);
		}
		if (DistanceTraveled - mLastDevilPiece >= _bonusData.mMinDistanceBetweenDevilWingPiece)
		{
			mLastDevilPiece = DistanceTraveled;
			useBonusItem(BonusItem.BonusItemType.DevilWingPiece);
		}

		if (mTutorialStep >= 0)
			updateTutorial();
		else
			updateObstacles(1000 / (1000 * float.Parse(_basicInfo.EnemyChance, System.Globalization.CultureInfo.InvariantCulture)));
	}

	// 金币：道具双倍、商城永久双倍和新一天的首局双倍相乘
	private void collectCoins(int _count)
	{
		UIInfo.PlayerInfoNode _info = PlayerInfoData.getInstance.mPlayerInfoNode;
		// The multipliers are the item double, the shop double and the first-run double. For
		// example, one coin with all three at 2 gives 1×2×2×2 = 8.
		int _coins = _count * mInGameView.mDoubleCoin * int.Parse(_info.doubleCoin) * (_info.doubleCoinOnce.Equals("2") ? 2 : 1);
		Player.CoinCountTotal += _coins;
		mInGameView.setCoinCount(Player.CoinCountTotal);
		mInGameView.setCoinScore(_coins);
	}

	private void useBonusItem(BonusItem.BonusItemType _type)
	{
		switch (_type)
		{
		case BonusItem.BonusItemType.Boost:
			Player.StartBoost(mBonusTime);
			break;
		case BonusItem.BonusItemType.DrugBundle:
			// Restores a fifth of the character's maximum MP.
			Player.addMP(Player.mMPSystem.mMaxMP * 0.2f);
			break;
		case BonusItem.BonusItemType.MegaCoin:
			collectCoins(10);
			break;
		case BonusItem.BonusItemType.ScoreBonus:
			// A second pickup restarts the five seconds rather than adding to them.
			mInGameView.mInGameScoreDouble = 2;
			mScoreDoubleTimeLeft = mBonusTime;
			break;
		case BonusItem.BonusItemType.Poof:
			Player.StartPoof(mBonusTime);
			break;
		case BonusItem.BonusItemType.Vacuum:
			Player.StartVacuum(mBonusTime);
			break;
		case BonusItem.BonusItemType.AngelWingPiece:
			// Wing piece counts are kept as decimal text in the player info and raised by one.
			PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + 1);
			break;
		case BonusItem.BonusItemType.DevilWingPiece:
			PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) + 1);
			break;
		}
		// Every type, wing pieces included, shows its tip and plays the pickup sound.
		mInGameView.setPropTipsContent(_type);
		if (AudioManager.SharedInstance != null)
			AudioManager.SharedInstance.PlayFX(AudioManager.BllEffects.bll_get_prop);
	}

	// 障碍（json_obstacle 中随机一行）在前方 40 米处出现；镜头内武器等级够得着的最近一个是攻击目标；
	// 跳、滑、左转、右转越过镜头内最近的障碍；撞上时冲刺和护盾撞碎它，抵消死亡和死亡冲刺各救一次，否则死亡
	private void updateObstacles(float _spacing)
	{
		if (mNextObstacle < 0f)
			mNextObstacle = DistanceTraveled + _spacing;
		// Keeps spawning until the next slot lies more than 40 m ahead, so a long frame or a short
		// spacing fills every slot it passes.
		while (DistanceTraveled + 40f >= mNextObstacle)
		{
			ArrayList _rows = new ArrayList(UIDataControl.getInstance.mObstacleTable.Values);
			// Picks one row of the obstacle table at random. The new object gets an Obstacle
			// component with that row's attack level.
			UIInfo.ObstacleNode _node = new UIInfo.ObstacleNode(_rows[UnityEngine.Random.Range(0, _rows.Count)] as Hashtable);
			GameObject _obstacle = new GameObject(_node.Name);
			_obstacle.transform.position = new Vector3(0f, 0f, mNextObstacle);
			_obstacle.AddComponent<Obstacle>().mAttackLevel = int.Parse(_node.AttackLevel);
			mNextObstacle += _spacing;
		}

		GamePlayer _player = Player;
		Obstacle _nearest = null, _next = null;
		foreach (Obstacle _obstacle in mObstacles.ToArray())
		{
			// Broken obstacles are neither targets nor threats.
			if (_obstacle.mIsBroken)
				continue;
			// A positive value means the obstacle is still ahead. Zero or less means the player
			// has reached it.
			float _ahead = _obstacle.getTransform.position.z - DistanceTraveled;
			if (_ahead > 0f)
			{
				if (_next == null || _ahead < _next.getTransform.position.z - DistanceTraveled)
					_next = _obstacle;
				// An obstacle is a target only within 60 m and at or below the weapon level. For
				// example, level 2 can target levels 0–2.
				if (_ahead < 60f && _obstacle.mAttackLevel <= _player.mWeapon.mLevel && (_nearest == null || _ahead < _nearest.getTransform.position.z - DistanceTraveled))
					_nearest = _obstacle;
			}
			else if (_player.mIsStartBoost || _player.PoofTimeLeft > 0f)
			{
				// A reached obstacle is checked in order: a boost or shield breaks it at no cost;
				// otherwise a save flag is spent; otherwise the player dies.
				_obstacle.onAttacked();
			}
			else if (_player.mIsOffsetDeath)
			{
				// A one-time save: the flag is spent and the obstacle removed.
				_player.mIsOffsetDeath = false;
				_obstacle.remove();
			}
			else if (_player.mIsDeathBoost)
			{
				// This save is spent for a five-second boost instead of death.
				_player.mIsDeathBoost = false;
				_player.StartBoost(mBonusTime);
				_obstacle.remove();
			}
			else
			{
				_player.die();
				// Stops checking further obstacles once the player starts dying.
				break;
			}
		}
		// Any arrow key pressed this frame clears the nearest obstacle ahead, whatever its
		// distance. If that obstacle was also the target, the target is dropped.
		if (_next != null && (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow)))
		{
			_next.remove();
			_nearest = _nearest == _next ? null : _nearest;
		}
		// Published every frame, and null when no obstacle qualifies.
		_player.mInCameraNearestObstacle = _nearest;
	}

	private void updateTutorial()
	{
		// Hint n appears at (n+1)·30 m, so the first shows at 30 m and the seventh at 210 m. The
		// tutorial ends at 240 m.
		if (DistanceTraveled < (mTutorialStep + 1) * 30f)
			return;
		// The previous hint is removed first. Destroy is deferred to the end of the frame, so
		// childCount stays valid during the loop.
		for (int i = 0; i < mInGameView.mTutorialObj.transform.childCount; i++)
			Destroy(mInGameView.mTutorialObj.transform.GetChild(i).gameObject);
		if (mTutorialStep < mTutorialHints.Length)
		{
			MHUISwfLoad _hint = MHWidget.addChild<MHUISwfLoad>(mInGameView.mTutorialObj);
			_hint.name = "tutorial";
			mTutorialHints[mTutorialStep](_hint);
			mTutorialStep++;
			return;
		}
		// 引导结束：停下，显示第 7 步
		mTutorialStep = -1;
		// Stores 7 so that later runs skip the hints.
		PlayerPrefs.SetInt("bll_tutorial_index", 7);
		UIManagerOz.SharedInstance.Pause();
		MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step7, Tutorial.TutorialItemStep.ItemStep0);
	}

	// 死亡：打开复活界面
	private void handleEndGame()
	{
		// Both flags stop updateRun until they are cleared. mReviveCount counts each time the
		// revive view opens in this run.
		IsGameOver = true;
		IsHandlingEndGame = true;
		mReviveCount++;
		MHUIManager.mSharedInstance.showReviveView(true);
		MHUIManager.mSharedInstance.mReviveView.initView();
	}
}

