using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>MainScene as the start loads it, with the server stand-in on a free port, its data file in the test's folder and a clock of the test's own.</summary>
public abstract class LobbyTest : GameTest
{
	readonly string mDefaultUrl = MHConstant.mSERVER_URL;
	protected GameServer mServer;
	protected DateTime mNow = new DateTime(2026, 3, 2, 9, 0, 0);
	protected MHUIManager mUI { get { return MHUIManager.mSharedInstance; } }

	protected LobbyTest()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		MHConstant.mSERVER_URL = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
		l.Stop();
	}

	protected void StartServer()
	{
		mServer = GameServer.Start(MHConstant.mSERVER_URL, System.IO.Path.Combine(mDataPath, "server.json"));
		mServer.mClock = () => mNow;
	}

	/// <summary>Steps frames until the reply has come (the request runs in the background).</summary>
	protected static void WaitFor(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++) { Engine.Step(Program.FrameTime); Thread.Sleep(10); }
		Assert.True(done());
	}

	/// <summary>MainScene logs in from MHUIManager.Start; the lobby's intro and its popups run out.</summary>
	protected void LoadMainScene()
	{
		StartServer();
		Application.LoadLevel("MainScene");
		WaitFor(() => GameController.SharedInstance.mHeader != null);
		Wait(3f);
	}

	/// <summary>A typed line of the start; what it printed.</summary>
	protected static string Type(string line)
	{
		System.IO.StringWriter output = new System.IO.StringWriter();
		Program.Command(line, output);
		return output.ToString();
	}

	/// <summary>The profile as saved.</summary>
	protected static UIInfo.PlayerInfoNode Saved()
	{
		PlayerInfoData.getInstance.readPlayerInfo();
		return PlayerInfoData.getInstance.mPlayerInfoNode;
	}

	/// <summary>Taps a lobby handler and runs the cutscene out.</summary>
	protected void Open(string handler)
	{
		mUI.mLoginView.SendMessage(handler);
		Wait(3f);
	}

	public override void Dispose()
	{
		if (mServer != null) mServer.Stop();
		MHConstant.mSERVER_URL = mDefaultUrl;
		base.Dispose();
	}
}
