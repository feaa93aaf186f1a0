using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// A new empty scene and data folder for a test, and what the screen tests share to drive the screens.
// The project holds no prefabs: a screen's own object is made with every part it names (Make), and
// where its code asks for a prefab the test checks the request and drives the logic under it.
static class TestScene
{
	// the first log line of the test's scene
	public static int linesFrom;

	public static string New()
	{
		Engine.Reset();
		string root = Path.Combine(Path.GetTempPath(), "OtoMidiTests", Path.GetRandomFileName());
		Application.SetDataPath(root);
		MasterDataPack.Reset();
		SystemDataPack.Reset();
		shelf = null;
		linesFrom = Debug.Lines.Count;
		return root;
	}

	// a table file as the game keeps it: JSON, encrypted, in the cache folder
	public static void WriteTable(string folder, string file, string json)
	{
		string dir = Path.Combine(Application.temporaryCachePath, folder);
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, file), Utility.textEncryption(json));
	}

	// the main scene without its boot: the Anchor with ObjectManager and a stopped scene_Controller, user 1
	public static GameObject Anchor()
	{
		New();
		GameObject anchor = new GameObject("Anchor");
		anchor.AddComponent<ObjectManager>();
		anchor.AddComponent<scene_Controller>().enabled = false;
		UserData.id = 1;
		return anchor;
	}

	public static bool RunUntil(Func<bool> done) { return Engine.Run(done, 3000, realTime: true); }

	public static bool Asked(string prefab) { return TimesAsked(prefab) > 0; }

	public static int TimesAsked(string prefab) { lock (Resources.Requested) return Resources.Requested.Count(p => p == prefab); }

	public static bool Said(string text) { return Said(linesFrom, text); }

	public static bool Said(int from, string text) { lock (Debug.Lines) return Debug.Lines.Skip(from).Any(l => l.Contains(text)); }

	public static int TimesSaid(string text) { lock (Debug.Lines) return Debug.Lines.Skip(linesFrom).Count(l => l.Contains(text)); }

	// the server paths called since a log line (after the version folder)
	public static List<string> Calls(int from)
	{
		lock (Debug.Lines) return Debug.Lines.Skip(from).Where(l => l.StartsWith("connect ")).Select(l => l.Substring(l.IndexOf("/1/") + 3)).ToList();
	}

	// runs code that goes on until the first prefab the project does not hold
	public static void UpToMissingPrefab(Action action)
	{
		try { action(); }
		catch (Exception e)
		{
			Exception inner = e is TargetInvocationException ? e.InnerException : e;
			if (!(inner is ArgumentException) || !inner.Message.Contains("instantiate is null")) throw;
		}
	}

	public static Dictionary<string, object> Dict(string json) { return MiniJSON.Json.Deserialize(json) as Dictionary<string, object>; }

	public static void AddMusic(int id, int band_id)
	{
		MusicData.musicList[id] = new MusicInfo { id = id, band_id = band_id, title = "Song " + id, jacket_name = "jacket_" + id };
	}

	// a screen as its prefab holds it: each widget, object and part it names (public or serialized), under it
	public static T Make<T>(GameObject parent = null) where T : Component { return Make<T>(typeof(T).Name, parent?.transform); }

	public static T Make<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		T screen = go.AddComponent<T>();
		Wire(screen, 2);
		return screen;
	}

	// where the prefabs a test holds wait, out of the running scene (a new one for each scene)
	static GameObject shelf;

	public static GameObject Shelf()
	{
		if (shelf == null)
		{
			shelf = new GameObject("prefabs");
			shelf.SetActive(false);
		}
		return shelf;
	}

	// a prefab the flow asks for by path, made with every part it names
	public static T Hold<T>(string path) where T : Component
	{
		T prefab = Make<T>(Shelf());
		Resources.Held[path] = prefab.gameObject;
		return prefab;
	}

	// a row of parts, as a screen's array of them
	public static T[] Parts<T>(int count, Transform parent = null) where T : Component
	{
		return Enumerable.Range(0, count).Select(i => Make<T>(typeof(T).Name + i, parent)).ToArray();
	}

	// fills each part a screen names (public or serialized) that it has not: a part's field of its owner's type is left for the owner to give
	public static void Wire(Component screen, int depth, params Type[] owners)
	{
		for (Type t = screen.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(screen) != null || owners.Contains(f.FieldType)) continue;
				Type type = f.FieldType;
				if (!type.IsArray) { f.SetValue(screen, Part(screen, f.Name, type, depth, owners)); continue; }
				Type element = type.GetElementType();
				Array parts = Array.CreateInstance(element, IsPart(element) || element == typeof(AnimationClip) ? 10 : 0);
				for (int i = 0; i < parts.Length; i++) parts.SetValue(Part(screen, f.Name + i, element, depth, owners), i);
				f.SetValue(screen, parts);
			}
	}

	static bool IsPart(Type type)
	{
		return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract);
	}

	static object Part(Component screen, string name, Type type, int depth, Type[] owners)
	{
		if (type == typeof(AnimationClip)) return new AnimationClip { name = name };
		if (!IsPart(type)) return null;
		GameObject child = new GameObject(name);
		child.transform.parent = screen.transform;
		if (type == typeof(GameObject)) return child;
		if (type == typeof(Transform)) return child.transform;
		Component part = child.AddComponent(type);
		if (depth > 0) Wire(part, depth - 1, owners.Append(screen.GetType()).ToArray());
		return part;
	}

	// a private field of a screen or its base
	public static T Field<T>(object target, string name) { return (T)FieldOf(target, name).GetValue(target); }

	public static void SetField(object target, string name, object value) { FieldOf(target, name).SetValue(target, value); }

	static FieldInfo FieldOf(object target, string name)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		throw new ArgumentException(name);
	}

	// the deck page before a play (14_TourStart), with the user's decks empty, and the stage object its start makes, held
	public static void HoldDeckPage()
	{
		Resources.Held.Clear();
		TourStart page = Hold<TourStart>(ReleaseEventTypePageController.PATH_TOUR_ITEMS + "14_TourStart");
		Wire(page.deckController.mySkill, 1);
		BromideMakeCardOne card = Make<BromideMakeCardOne>(Shelf());
		card.myPicture.mainTexture = new Texture2D(1, 1);
		page.deckController.deckPrefab = Make<BromideMakeDeckOne>(Shelf()).gameObject;
		page.deckController.deckPrefab.GetComponent<BromideMakeDeckOne>().cardPrefab = card.gameObject;
		DeckData.deckList = new List<DeckInfo>();
		Hold<quest_StartOtoGame>("Prefabs/D_ConnectObjects/00_StageData");
	}

	// ---------------------------------------------------------------
	// The release events
	// ---------------------------------------------------------------

	public const string EVENT_PATH = "Prefabs/2_TourEventItem/ReleaseEvent/";

	public static readonly EventBannerInfo Banner = new EventBannerInfo { event_id = 5 };

	// what an event type's pages tell the screen
	public class Messenger : IReleaseEventTypePageMessage
	{
		public readonly List<string> got = new List<string>();
		public void OnMoveFriendScene() { got.Add("friend"); }
		public void OnEventTypePageExit() { got.Add("exit"); }
		public void OnEventEnded() { got.Add("ended"); }
		public void OnMoveGachaPage(EventTypeInfo.EVENT_TYPE in_eventType, int in_areaId) { got.Add("gacha"); }
	}

	// the main scene with the user's hearts and soundoll, songs 101 and 102 and their band 1
	public static GameObject EventScene()
	{
		GameObject anchor = Anchor();
		UserData.stamina = 25;
		UserData.stamina_max = 30;
		UserData.soundoll = 1000;
		AddMusic(101, 1);
		AddMusic(102, 1);
		BandInfo band = new BandInfo();
		band.setBandOne(new Dictionary<string, object> { { "band_id", 1 }, { "band_name", "Band 1" }, { "attr_id", 2 } });
		BandData.bandList[1] = band;
		return anchor;
	}

	// a stage of the event type played from the stage data object, a booster bought; the log line it starts at
	public static int PlayEventStage(EventInfo info, int type, StageInfoBase.STAGE_TYPE stageType, string mode, bool boss)
	{
		SelectStageData.event_id = 5;
		SelectStageData.eventInfo = info;
		info.boosterSelectList[3] = new EventBoosterShopInfo { shop_item_id = 3 };
		SelectStageData.isBossStage = boss;
		SelectStageData.area_mode = mode;
		SelectStageData.stage_mode = mode;
		int from = Debug.Lines.Count;
		ReleaseEventStageInfo stage = new ReleaseEventStageInfo { id = 111, stage_type = stageType, event_type = (EventTypeInfo.EVENT_TYPE)type };
		new GameObject("00_StageData").AddComponent<quest_StartOtoGame>().setActive(BandData.bandList[1], stage, null, null, false);
		return from;
	}

	// the event as the stand-in server's EventManager/topOpen gives it
	public static EventInfo ReadEvent()
	{
		EventInfo info = null;
		new GameObject("top").AddComponent<GetReleaseEventTopOpen>().GetEventTopOpen(Banner, e => info = e, false);
		Assert.True(RunUntil(() => info != null));
		return info;
	}
}

// what a screen is told through SendMessage by the objects it hands itself to
public class Receiver : MonoBehaviour
{
	public readonly List<string> got = new List<string>();
	public object last;
	void Note(string name, object value) { got.Add(name); last = value; }
	void setReturnStr(string s) { Note("setReturnStr", s); }
	void setReturnFriendCnt(int n) { Note("setReturnFriendCnt", n); }
	void UpdateActionReturn(object v) { Note("UpdateActionReturn", v); }
	void TransferIdMatched(string id) { Note("TransferIdMatched", id); }
	void EndHeartCheck() { Note("EndHeartCheck", null); }
	void getBannerInfo(TitleBannerInfo[] banners) { Note("getBannerInfo", banners); }
	void setChallenge(ChallengeInfo[] list) { Note("setChallenge", list); }
	void receiveMailEnd(MailInfo mail) { Note("receiveMailEnd", mail); }
	void receivedMissData() { Note("receivedMissData", null); }
	void end_Onedari_NG() { Note("end_Onedari_NG", null); }
	void successedDeviceToken() { Note("successedDeviceToken", null); }
	void setAllCharaList(CharaInfo[] charas) { Note("setAllCharaList", charas); }
	void EndGetExtraStage() { Note("EndGetExtraStage", null); }
	void execShowStory(int id) { Note("execShowStory", id); }
	void endSetMapObject() { Note("endSetMapObject", null); }
	void musicCheckEnd() { Note("musicCheckEnd", null); }
	void onPushBuy(ShopItemInfo item) { Note("onPushBuy", item); }
	void EndMovieEvent() { Note("EndMovieEvent", null); }
	void endResultEffects() { Note("endResultEffects", null); }
}
