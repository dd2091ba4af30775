using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the scene that the example builds, frame by frame, clicking its buttons and reading what
/// the player would see.
/// </summary>
public class GameTests {

	// A 32nd of a second is exact in binary, so the timers count down without rounding.
	const float frameTime = 1f / 32f;
	const int answerWait = 41;	// frames from a click to the next question: the 1.2 s wait, then one to show it

	public GameTests() {
		Scene.Build();
		Step(1);
	}

	static void Step(int frames) {
		for (int i = 0; i < frames; i++) {
			Engine.Frame(frameTime);
		}
	}

	static void Seconds(float seconds) {
		Step((int)Math.Round(seconds / frameTime));
	}

	// Shown: active in the hierarchy and not shrunk to 0.01.
	static bool Seen(string name) {
		GameObject obj = GameObject.Find(name);
		return obj != null && obj.transform.localScale.x > 0.01f;
	}

	static string Label(string name) {
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	static string SpriteOf(string name) {
		return GameObject.Find(name).GetComponent<Image>().sprite.name;
	}

	static void Click(string name) {
		GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
	}

	static Quiz quiz {
		get { return UnityEngine.Object.FindObjectOfType<Quiz>(); }
	}

	static int rightCount {
		get { return UnityEngine.Object.FindObjectOfType<StatusManager>().getPlayerAnsResult(); }
	}

	static string Printed(Action action) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	static void StartGame() {
		Click("startButton");
		Step(1);
		Click("enemyMsgButton");
		Step(1);
	}

	// Clicks the right choice, or the one after it, once the question has been shown for the
	// frames given, then waits until the next question shows.
	static void Answer(bool right, int framesShown = 1) {
		Step(framesShown - 1);
		Click("4button" + (quiz.AnswerNo() - (right ? 1 : 0)) % 4);
		Step(answerWait);
	}

	static void PlayGame(int right) {
		StartGame();
		for (int i = 0; i < 100; i++) {
			Answer(i < right);
		}
	}

	[Fact]
	public void LaunchShowsTheTitleAlone() {
		Assert.Equal("title", SpriteOf("startPanel"));
		Assert.True(Seen("startButton"));
		Assert.False(Seen("Panel") || Seen("EnemyMsgPanel") || Seen("player") || Seen("enemy"));
		Assert.Contains("INLINE_SPOT_ID", IMobileSdkAdsUnityPlugin.registered);
		Assert.False(IMobileSdkAdsUnityPlugin.bannerVisible.Last());
	}

	[Fact]
	public void StartButtonBringsTheEnemysMessageThenTheFullScreenAd() {
		Click("startButton");
		Assert.False(Seen("startPanel"));
		Assert.True(Seen("enemyMsg") && Seen("enemyMsgButton"));
		Assert.True(IMobileSdkAdsUnityPlugin.bannerVisible.Last());
		Assert.DoesNotContain("全画面広告", Printed(() => Seconds(1.4f)));
		Assert.Contains("全画面広告", Printed(() => Seconds(0.2f)));
	}

	[Fact]
	public void EnemysMessageButtonStartsAGame() {
		StartGame();
		Assert.False(Seen("EnemyMsgPanel"));
		Assert.True(Seen("player") && Seen("enemy"));
		Assert.Equal("[1/100]", Label("questNo"));
		string question = Label("QLabel");
		Assert.Contains(new QuizDataBase().QuisData, row => row.Split(',')[2] + "＝？" == question);
		string[] choices = Enumerable.Range(0, 4).Select(i => GameObject.Find("4button" + i).transform.FindChild("Text").GetComponent<Text>().text).ToArray();
		Assert.Equal(4, choices.Distinct().Count());
		string[] numbers = question.Normalize(NormalizationForm.FormKC).TrimEnd('=', '?').Split('―');
		Assert.Equal(int.Parse(numbers[0]) - int.Parse(numbers[1]), int.Parse(choices[quiz.AnswerNo() - 1].Normalize(NormalizationForm.FormKC)));
	}
}
