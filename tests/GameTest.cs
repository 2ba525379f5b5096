/*
 * A base class for every test. Its constructor resets Host, the static purchase and internet flags
 * and the scene registry. Dispose then fails any test whose log contains "Error". The helpers wrap
 * Host input and time in the steps the tests repeat. Tests cannot run in parallel because Host,
 * PlayerPrefs and the singletons are static and shared.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes on the engine stand-in, as the program does; no script may log an error.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// The cached URL means the listener starts only once per process.
	/// </summary>
	static string server;

	protected GameTest()
	{
		Host.Reset();
		// These static flags outlive a test, so each test clears them.
		IAP.isInitialized = IAP.m_PurchaseInProgress = IAP.isRestorePurchases = InternetChecker.internetState = false;
		Scenes.Register();
	}

	public void Dispose() => Assert.DoesNotContain(Host.log, l => l.Contains("Error"));

	// A small HTTP server on this machine for InternetChecker to reach.
	protected static string Server()
	{
		if (server != null) return server;
		// Binding port 0 lets the system pick a free port. The probe is stopped so that
		// HttpListener can take that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		server = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
		probe.Stop();
		var http = new HttpListener();
		http.Prefixes.Add(server);
		http.Start();
		new Thread(() =>
		{
			// Answers every request with "ok" for as long as the process runs. The background
			// thread does not keep the process alive.
			while (true)
			{
				var c = http.GetContext();
				c.Response.OutputStream.Write("ok"u8);
				c.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return server;
	}

	protected static void Start(bool online = false)
	{
		// Offline tests point the check at port 9 on loopback rather than the listener, and
		// InternetCheckDecides shows that check reporting false.
		Scenes.Server = online ? Server() : "http://127.0.0.1:9/";
		Host.Load("Start");
	}

	// The Start scene goes on to the Game scene after 3 s.
	protected static void Game(bool online = false) { Start(online); Run(3.1f); }
	/// <summary>
	/// One frame plus 2.1 s gives the reloaded scene time to be ready.
	/// </summary>
	protected static void Reload() { LoadLevelManager.Instance.ReloadLevel(); Host.Frame(); Run(2.1f); }
	/// <summary>
	/// The 2 s wait covers the play label's fade-in. A click before it ends does not start a run.
	/// </summary>
	protected static void Play() { Run(2); Click("PlayBut"); }
	protected static void Die() { Host.Mouse(520, 300); Run(0.1f); Host.Release(); }
	protected static void Pay() => UnityPurchasing.payInTests = true;
	protected static void Run(float seconds) => Host.Run(seconds);
	protected static void Key(KeyCode key) { Host.Key(key); Host.Frame(); }
	protected static GameObject Go(string name) => Host.Find(name);
	/// <summary>
	/// A missing object counts as inactive instead of throwing.
	/// </summary>
	protected static bool Active(string name) => Go(name)?.activeInHierarchy == true;
	protected static void Click(string name) => Go(name).SendMessage("OnClick");
	protected static string Text(string name) => Go(name).GetComponent<UILabel>().text;
	/// <summary>
	/// The count is by substring, so a short text also counts the longer lines that contain it.
	/// </summary>
	protected static int Logged(string text) => Host.log.Count(l => l.Contains(text));
}
