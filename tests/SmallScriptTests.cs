using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SmallScriptTests : SceneTest
{
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	[Fact]
	public void Job34_TutorialTriggerChainStepsAndWeaponArrow()
	{
		Save();
		MainConfig config = Level("multiplayer");
		GameObject hero = config.players[0];
		triggerAction first = Add<triggerAction>("first"), second = Add<triggerAction>("second");
		first.nextObject = second.gameObject;
		second.falseActive = true;
		second.positionObject = hero;
		Engine.Frame();
		Assert.False(second.gameObject.activeSelf);
		Engine.Trigger(first.gameObject, Scenes.Child(hero.transform.parent.gameObject, "arm"));
		Assert.True(first.gameObject.activeSelf);
		Engine.Trigger(first.gameObject, hero);
		Engine.Frame();
		Gone(first);
		Assert.Equal(hero.transform.position, second.transform.position);

		tutorialOne tutorial = Add<tutorialOne>("tutorial");
		GameObject next = new GameObject("next"), dest = new GameObject("dest");
		next.SetActive(false);
		tutorial.nextObject = next;
		tutorial.destObject = dest;
		tutorial.items = new[] { hero };
		tutorial.posX = -6;
		Engine.Frame();
		Assert.False(next.activeSelf);
		hero.transform.position = new Vector3(-7, 0, 0);
		Engine.Frame();
		Engine.Frame();
		Assert.True(next.activeSelf);
		Gone(tutorial);
		Gone(dest);

		TUTORIAL2 steps = Camera.main.gameObject.AddComponent<TUTORIAL2>();
		GameObject weapon = Object.FindObjectOfType<AdditionalStats>().gameObject;
		weaponArrow arrow = Add<weaponArrow>("arrow");
		arrow.weapon = weapon;
		Engine.Frame();
		Assert.Equal((weapon.transform.position, 0), (arrow.transform.position, steps.step));
		Engine.Collide(weapon, hero);
		Engine.Frame();
		Assert.Equal(7, steps.step);
		Gone(arrow);
	}

	[Fact]
	public void Job35_LabelsAndMarkers()
	{
		Save("5");
		Application.systemLanguage = SystemLanguage.ChineseSimplified;
		MainConfig config = Level("story");
		TextMesh victory = Add<TextMesh>("victory"), unknown = Add<TextMesh>("unknown");
		victory.text = "VICTORY";
		unknown.text = "Hello";
		GameObject x3parent = new GameObject("x3parent");
		Add<TextMesh>("x3", x3parent).text = "RECEIVE x3";
		foreach (TextMesh t in new[] { victory, unknown, GameObject.Find("x3").GetComponent<TextMesh>() })
			t.gameObject.AddComponent<translateLanguages>();
		levelTextNum banner = Add<levelTextNum>("banner");
		banner.texts = victory.gameObject;
		banner.texts1 = banner.texts2 = unknown.gameObject;
		SpriteRenderer locked = Add<SpriteRenderer>("b_online");
		locked.tag = "Button";
		locked.gameObject.AddComponent<unlockOnline>().texts = x3parent;
		textOnlineUnlocked unlocked = Add<textOnlineUnlocked>("unlocked");
		unlocked.transform.localPosition = new Vector3(3, 3, 0);
		CheckRewardStat rewardButton = Add<CheckRewardStat>("rewardButton");
		rateIt rate = Add<rateIt>("rate");
		GameObject button = new GameObject("button");
		button.transform.parent = Find("Canvas").transform;
		onRedMarker marker = Add<onRedMarker>("marker", button);
		arrowEnemy arrow = Add<arrowEnemy>("arrow", config.players[1]);
		Engine.Frame();
		Assert.Equal(("关卡 5", "关卡 5"), (victory.text, unknown.text));
		Assert.False(x3parent.activeSelf);
		Assert.Equal(Camera.main.transform, banner.transform.parent);
		Assert.Equal((new Color(0.4f, 0.4f, 0.4f), "Untagged"), (locked.color, locked.tag));
		Assert.Equal(Vector3.zero, unlocked.transform.localPosition);
		Assert.Equal(Vector3.zero, rewardButton.transform.localPosition);
		Assert.False(rate.gameObject.activeSelf);
		Assert.Equal(Find("Canvas").transform, marker.transform.parent);
		Assert.Null(arrow.transform.parent);
		Assert.Equal(new Vector3(50, 50, 50), arrow.transform.position);
		Engine.Run(2.4f);
		Assert.Equal(0f, unlocked.transform.localPosition.y);
		Engine.Run(1f);
		Assert.True(unlocked.transform.localPosition.y < -1f);
		config.players[1].transform.position = new Vector3(40, 0, 0);
		Object.Destroy(button);
		Engine.Frame();
		Assert.Equal(config.players[0].transform.position, arrow.transform.position);
		Assert.NotEqual(Vector3.zero, arrow.transform.eulerAngles);
		Engine.Frame();
		Gone(marker);
		Object.Destroy(config.players[1]);
		Engine.Frame();
		Engine.Frame();
		Gone(arrow);

		PlayerPrefs.SetString("StoryLevel", "11");
		TextMesh plain = Add<TextMesh>("plain");
		plain.text = "VICTORY";
		Add<unlockOnline>("b_online2").texts = plain.gameObject;
		config.StoryMode = false;
		banner = Add<levelTextNum>("banner2");
		Engine.Frame();
		Engine.Frame();
		Gone(plain);
		Gone(banner);

		Application.systemLanguage = SystemLanguage.English;
		TextMesh attack = Add<TextMesh>("attack");
		attack.text = "ATTACK";
		attack.gameObject.AddComponent<translateLanguages>();
		Engine.Frame();
		Assert.Equal("ATTACK", attack.text);
	}

	[Fact]
	public void Job36_Effects()
	{
		ButtonClickEffect click = Add<ButtonClickEffect>("click");
		ButtonZfix pulse = Add<ButtonZfix>("pulse");
		rotateZ spin = Add<rotateZ>("spin");
		rotatePingPongZ swing = Add<rotatePingPongZ>("swing");
		swing.maxTime = 1;
		swing.speed = 100;
		GameObject prefab = Engine.Prefab("cell");
		prefab.AddComponent<UnityEngine.UI.Image>();
		weaponUifiller filler = Add<weaponUifiller>("filler");
		filler.prefab = prefab;
		filler.numberToCreate = 3;
		Engine.Frame(0.1f);
		Assert.Equal(3, System.Linq.Enumerable.Count(System.Linq.Enumerable.Cast<Transform>(filler.transform)));
		Assert.True(pulse.transform.localScale.x < 1f);
		Assert.Equal(0.95f, click.transform.localScale.x, 3);
		Engine.Run(0.9f);
		Assert.Equal(300f, spin.transform.eulerAngles.z, 1);
		Assert.True(swing.transform.eulerAngles.z < -10f);
		Assert.Equal(Vector3.one, click.transform.localScale);
		Gone(click);
		float low = 1, high = 1;
		for (int i = 0; i < 60; i++)
		{
			Engine.Frame(0.05f);
			low = System.Math.Min(low, pulse.transform.localScale.x);
			high = System.Math.Max(high, pulse.transform.localScale.x);
		}
		Assert.InRange(low, 0.95f, 1f);
		Assert.InRange(high, 1.2f, 1.25f);
		Assert.Equal(1f, pulse.transform.localScale.z);
	}

	// A one-request-at-a-time HTTP server on 127.0.0.1 that answers every request with one status
	// and body.
	static int Serve(int status, string body)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task.Run(async () =>
		{
			for (int i = 0; i < 4; i++)
				using (TcpClient client = await listener.AcceptTcpClientAsync())
				{
					var stream = client.GetStream();
					await stream.ReadAsync(new byte[4096]);
					byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
					await stream.WriteAsync(answer);
				}
			listener.Stop();
		});
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	[Fact]
	public void Job37_CheckInternet()
	{
		CheckInternet check = Add<CheckInternet>("net");
		WebRequest.DefaultWebProxy = null;
		string body = new string('a', 70) + "0123456789xyz";
		Assert.Equal(body.Substring(0, 80), check.GetHtmlFromUri("http://127.0.0.1:" + Serve(200, body) + "/"));
		Assert.Equal("hi" + new string('\0', 78), check.GetHtmlFromUri("http://127.0.0.1:" + Serve(200, "hi") + "/"));
		Assert.Equal("", check.GetHtmlFromUri("http://127.0.0.1:" + Serve(404, "missing") + "/"));
		TcpListener unused = new TcpListener(IPAddress.Loopback, 0);
		unused.Start();
		int closed = ((IPEndPoint)unused.LocalEndpoint).Port;
		unused.Stop();
		Assert.Equal("", check.GetHtmlFromUri("http://127.0.0.1:" + closed + "/"));
		try
		{
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Serve(200, "<html>"));
			Engine.Frame();
			Assert.True(check.InternetStatus);
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + closed);
			Engine.Run(49f, 1f);
			Assert.True(check.InternetStatus);
			Engine.Run(2f, 1f);
			Assert.False(check.InternetStatus);
		}
		finally { WebRequest.DefaultWebProxy = null; }
	}
}
