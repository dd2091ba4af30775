/*
 * Builds a fresh scene into the Engine's object list and wires the public fields and button
 * listeners, so the behaviours can Awake and Start on the next Engine.Frame. Build clears the
 * engine first. It then makes prefabs under an inactive holder, the manager objects, the world
 * figures and the UI panels, and finally fills in the player's fields. Ui gives an object a
 * RectTransform and a height. Picture adds an Image whose sprite has the object's name, and Figure
 * does the same with a SpriteRenderer.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene in code, as Unity would load it: the objects with the names that
/// the scripts look up, and the public fields set as the inspector would. Art is blank
/// placeholders, each sprite named for what it shows.
/// </summary>
public static class Scene {

	public static void Build() {
		// Reset empties the objects, routines, pending destroys, held keys and clock, so calling
		// Build again starts from nothing instead of adding a second scene beside the first.
		Engine.Reset();

		// The prefabs are kept under one inactive holder, out of the scene.
		GameObject prefabs = new GameObject("prefabs");
		// Every child of this inactive holder is inactive in the hierarchy, so it gets no Awake or
		// Update, and Find, FindObjectOfType and Show all skip it. Copy keeps each object's own
		// active flag, so an Instantiate'd copy, having no parent, is active.
		prefabs.SetActive(false);
		GameObject soulEffect = Figure("soulEffect", prefabs, typeof(SoulEffect), typeof(DelayDestroy));
		GameObject yontakuButton = Ui("yontakuButton", prefabs, 0, typeof(Button));
		Ui("Text", yontakuButton, 0, typeof(Text));

		GameObject manager = new GameObject("GameManager", typeof(GameManager), typeof(Quiz), typeof(StatusManager), typeof(maruPekeMng), typeof(mondaiPart0), typeof(mondaiPart1));
		new GameObject("nextTimer", typeof(nextTimer));

		GameManager game = manager.GetComponent<GameManager>();
		game.backgroundObj = Figure("background", null);
		game.kamiBackObj = Figure("kamiBackground", null);
		game.kamiPerticle = Figure("kamiParticle", prefabs, typeof(DelayDestroy));
		game.kekkaMsg = new Sprite[] { new Sprite("rank0"), new Sprite("rank1"), new Sprite("rank2"), new Sprite("rank3"), new Sprite("rank4") };
		game.enemy = Figure("enemy", null, typeof(Animator), typeof(AudioSource), typeof(enemyControl));
		game.player = Figure("player", null, typeof(Animator), typeof(AudioSource), typeof(playerControl));

		maruPekeMng marks = manager.GetComponent<maruPekeMng>();
		marks.maruPrefab = Figure("maru", prefabs);
		marks.pekePrefab = Figure("peke", prefabs);
		marks.timeoutPrefab = Figure("timeout", prefabs);
		marks.soulEffect = soulEffect;
		marks.happyEffect = Figure("happyEffect", prefabs, typeof(DelayDestroy));

		mondaiPart0 part0 = manager.GetComponent<mondaiPart0>();
		part0.maruButton = Ui("maruButton", prefabs, 0, typeof(Button));
		part0.pekeButton = Ui("pekeButton", prefabs, 0, typeof(Button));
		mondaiPart1 part1 = manager.GetComponent<mondaiPart1>();
		part1.yontakuButton = yontakuButton;
		part1.AkamaruObj = Picture("Akamaru", prefabs, 0);

		GameObject startPanel = Picture("startPanel", null, 0);
		// Picture named this sprite "startPanel"; replacing it makes the title screen show
		// "title".
		startPanel.GetComponent<Image>().sprite = new Sprite("title");
		Clicks(Ui("startButton", startPanel, -100, typeof(Button)), game.startButtonClk);

		GameObject enemyMsgPanel = Ui("EnemyMsgPanel", null, 0, typeof(AudioSource));
		Picture("enemyMsg", enemyMsgPanel, 50);
		Clicks(Ui("enemyMsgButton", enemyMsgPanel, -100, typeof(Button)), game.enemyMsgButtonClk);

		GameObject panel = Ui("Panel", null, 0);
		Ui("questNo", panel, 150, typeof(Text));
		Ui("timerSlider", panel, 120, typeof(Slider), typeof(hpBarTimer));
		Ui("QLabel", panel, 80, typeof(Text));
		GameObject itemPanel = Ui("itemPanel", panel, -230);
		// Show hides anything whose x scale is 0.01 or less, so this panel and its children stay
		// hidden until something scales the panel up.
		itemPanel.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		Ui("itemName", itemPanel, 0, typeof(Text));
		Ui("itemImg", itemPanel, -30, typeof(Image));
		GameObject kekkaPanel = Ui("kekkaPanel", panel, 0, typeof(AudioSource));
		Picture("kekkaMsg", kekkaPanel, 0);
		Clicks(Ui("repeatButton", kekkaPanel, -100, typeof(Button)), game.repeatButtonClk);

		playerControl player = game.player.GetComponent<playerControl>();
		player.getItemPanelObj = itemPanel;
		player.dressBase = Figure("dressBase", game.player);
		// itemName below pairs with this array by index, from item0 with パフューム through to tiara
		// with ティアラ.
		player.itemArray = new GameObject[] { Figure("item0", game.player), Figure("item1", game.player), Figure("item2", game.player), Figure("item3", game.player), Figure("tiara", game.player) };
		player.itemName = new string[] { "パフューム", "ドレス", "ロッド", "プリンセスドレス", "ティアラ" };
		player.pafumes = new Sprite[] { new Sprite("pafume0"), new Sprite("pafume1") };
		player.dresses = new Sprite[] { new Sprite("dress0"), new Sprite("dress1") };
		player.lods = new Sprite[] { new Sprite("lod0"), new Sprite("lod1") };
		player.priDresses = new Sprite[] { new Sprite("priDress0"), new Sprite("priDress1") };
	}

	// A UI object: it carries a RectTransform, at height y on its parent.
	static GameObject Ui(string name, GameObject parent, float y, params Type[] components) {
		// RectTransform goes first. The GameObject constructor then uses it in place of the plain
		// Transform and skips it among the rest, so components[0] is still the transform.
		Type[] types = new Type[components.Length + 1];
		types[0] = typeof(RectTransform);
		components.CopyTo(types, 1);
		GameObject obj = new GameObject(name, types);
		if (parent != null) {
			obj.transform.SetParent(parent.transform, false);
		}
		// Show lists siblings from the highest y down, so enemyMsg at 50 prints above
		// enemyMsgButton at -100.
		obj.transform.localPosition = new Vector3(0f, y, 0f);
		return obj;
	}

	static GameObject Picture(string name, GameObject parent, float y) {
		GameObject obj = Ui(name, parent, y, typeof(Image));
		obj.GetComponent<Image>().sprite = new Sprite(name);
		return obj;
	}

	// An object of the world, shown by a sprite of its name.
	static GameObject Figure(string name, GameObject parent, params Type[] components) {
		GameObject obj = new GameObject(name, components);
		// The sprite takes the object's name, which Show prints in angle brackets, as in "enemy
		// <enemy>".
		obj.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
		if (parent != null) {
			obj.transform.SetParent(parent.transform, false);
		}
		return obj;
	}

	static void Clicks(GameObject button, UnityAction call) {
		// Program numbers buttons in the order Show meets them, so typing that number invokes this
		// listener.
		button.GetComponent<Button>().onClick.AddListener(call);
	}
}
