using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part on the console: builds the scene, runs its frames in real time, shows the
/// screen each time it changes, and turns a typed number into a click on that button. It stands
/// for the Android phone that the game is made for, so a typed esc is the back key.
/// </summary>
public static class Program {

	public static void Main() {
		bool running = true;
		Application.platform = RuntimePlatform.Android;
		Application.quitting += () => running = false;

		ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) {
				typed.Enqueue(line.Trim());
			}
		});
		reader.IsBackground = true;
		reader.Start();

		Scene.Build();
		List<Button> buttons = new List<Button>();
		string shown = null;
		Stopwatch clock = Stopwatch.StartNew();
		while (running) {
			Input.held.Clear();
			string line;
			while (typed.TryDequeue(out line)) {
				int number;
				if (line == "esc") {
					Input.held.Add(KeyCode.Escape);
				} else if (int.TryParse(line, out number) && number >= 1 && number <= buttons.Count) {
					buttons[number - 1].onClick.Invoke();
				}
			}
			float deltaTime = (float)clock.Elapsed.TotalSeconds;
			clock.Restart();
			Engine.Frame(deltaTime);

			buttons = new List<Button>();
			StringBuilder screen = new StringBuilder();
			foreach (GameObject obj in Engine.objects.Where(obj => obj.transform.parent == null).ToArray()) {
				Show(obj.transform, "", screen, buttons);
			}
			if (screen.ToString() != shown) {
				shown = screen.ToString();
				Console.WriteLine("――――――――――――――――――――");
				Console.Write(shown);
				Console.WriteLine("番号でボタンを押す、esc で終わる");
			}
			Thread.Sleep(33);
		}
	}

	// Writes what can be seen of this object and of its children, from the top of the screen
	// down: an object shows while it is active and neither it nor a parent is shrunk to 0.01.
	static void Show(Transform transform, string indent, StringBuilder screen, List<Button> buttons) {
		GameObject obj = transform.gameObject;
		if (!obj.activeInHierarchy || transform.localScale.x <= 0.01f) {
			return;
		}
		Text text = obj.GetComponent<Text>();
		Image image = obj.GetComponent<Image>();
		SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
		Button button = obj.GetComponent<Button>();
		string line = null;
		if (text != null) {
			line = obj.name + ": " + text.text.Replace("\n", "\n" + indent + "  ");
		} else if (image != null && image.sprite != null) {
			line = obj.name + " <" + image.sprite.name + ">";
		} else if (sprite != null && sprite.sprite != null) {
			line = obj.name + " <" + sprite.sprite.name + ">";
		}
		if (button != null) {
			buttons.Add(button);
			line = "[" + buttons.Count + "] " + (line ?? obj.name);
		}
		if (line != null) {
			screen.Append(indent + line + "\n");
			indent += "  ";
		}
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) {
			children.Add(transform.GetChild(i));
		}
		foreach (Transform child in children.OrderByDescending(child => child.localPosition.y)) {
			Show(child, indent, screen, buttons);
		}
	}
}
