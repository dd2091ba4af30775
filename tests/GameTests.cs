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

	// Answers the first questions given right and the others wrong; GameManager shows the
	// result one frame after Quiz gives it the rank.
	static void PlayGame(int right, int framesShown = 1) {
		StartGame();
		for (int i = 0; i < 100; i++) {
			Answer(i < right, framesShown);
		}
		Step(1);
	}

	[Fact]
	public void LaunchShowsTheTitleAlone() {
		Assert.Equal("title", SpriteOf("startPanel"));
		Assert.True(Seen("startButton"));
		Assert.False(Seen("Panel") || Seen("EnemyMsgPanel") || Seen("player") || Seen("enemy"));
		Assert.Contains("INLINE_SPOT_ID", IMobileSdkAdsUnityPlugin.registered);
		Assert.False(IMobileSdkAdsUnityPlugin.bannerVisible.Last());
		// No rank is given before a game is played.
		Sprite result = Engine.objects.Find(obj => obj.name == "kekkaMsg").GetComponent<Image>().sprite;
		Assert.DoesNotContain(result, UnityEngine.Object.FindObjectOfType<GameManager>().kekkaMsg);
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

	[Fact]
	public void AnswersShowTheirMarkAndMoveOnAfterTheWait() {
		StartGame();
		int right = quiz.AnswerNo() - 1;
		Click("4button" + right);
		Assert.True(Seen("maruSprite") && !Seen("pekeSprite"));
		Assert.True(Seen("Akamaru"));
		Assert.Equal(GameObject.Find("4button" + right).transform.localPosition.y, GameObject.Find("Akamaru").transform.localPosition.y);
		Assert.Equal(1, rightCount);
		Step(answerWait - 3);
		Assert.Equal("[1/100]", Label("questNo"));
		Step(3);
		Assert.Equal("[2/100]", Label("questNo"));
		Assert.False(Seen("maruSprite") || Seen("Akamaru"));

		Click("4button" + quiz.AnswerNo() % 4);
		Assert.True(Seen("pekeSprite") && !Seen("maruSprite"));
		Assert.Equal(1, rightCount);
		Step(answerWait);
		Assert.Equal("[3/100]", Label("questNo"));
	}

	[Fact]
	public void NoAnswerFor10SecondsTimesOut() {
		StartGame();
		Seconds(9.5f);
		Assert.False(Seen("timeoutSprite"));
		Seconds(0.6f);
		Assert.True(Seen("timeoutSprite"));
		Assert.Equal(0, rightCount);
		Step(answerWait);
		Assert.Equal("[2/100]", Label("questNo"));
	}

	[Fact]
	public void AWholeGameRightEndsWithTheTopRank() {
		PlayGame(100, 32);
		Assert.Equal("[100/100]", Label("questNo"));
		Assert.Equal("------♪ 100点 ♪------\n100問中100問正解\nかかった時間:1分40秒", Label("QLabel"));
		Assert.Equal("rank4", SpriteOf("kekkaMsg"));
		Assert.True(Seen("kamiBackground") && Seen("repeatButton"));
		Assert.Contains("全画面広告", Printed(() => Seconds(2.1f)));
	}

	[Fact]
	public void RepeatStartsAgainFromTheFirstQuestion() {
		PlayGame(100);
		Click("repeatButton");
		Step(1);
		Assert.Equal("[1/100]", Label("questNo"));
		Assert.Equal(0, rightCount);
		Assert.False(Seen("kekkaPanel") || Seen("kamiBackground"));
	}

	[Fact]
	public void BackKeyQuitsOnAndroidAlone() {
		bool quit = false;
		Action quitting = () => quit = true;
		Application.quitting += quitting;
		try {
			Input.held.Add(KeyCode.Escape);
			Step(1);
			Assert.False(quit);
			Application.platform = RuntimePlatform.Android;
			Step(1);
			Assert.True(quit);
		} finally {
			Application.quitting -= quitting;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
	}

	[Fact]
	public void RanksFollowTheCountOfRightAnswers() {
		int[][] ranks = { new[] { 30, 0 }, new[] { 31, 1 }, new[] { 50, 1 }, new[] { 51, 2 }, new[] { 80, 2 }, new[] { 81, 3 }, new[] { 99, 3 } };
		foreach (int[] rank in ranks) {
			Scene.Build();
			Step(1);
			PlayGame(rank[0]);
			Assert.StartsWith("------♪ " + rank[0] + "点 ♪------\n100問中" + rank[0] + "問正解", Label("QLabel"));
			Assert.Equal("rank" + rank[1], SpriteOf("kekkaMsg"));
			Assert.False(Seen("kamiBackground"));
		}
	}

	// Levels rise at 11, 31, 51, 81 and 100 right of 100; each new level puts its item on the
	// player and shows it on the item panel, which has shrunk away again by the next new level.
	[Fact]
	public void ItemsAreWonAtEachLevel() {
		int[] levelAt = { 11, 31, 51, 81, 100 };
		StartGame();
		playerControl player = GameObject.Find("player").GetComponent<playerControl>();
		string[] items = player.itemArray.Select(item => item.name).ToArray();
		int right = 0;
		for (int level = 0; level < levelAt.Length; level++) {
			while (right < levelAt[level] - 1) {
				Answer(true);
				right++;
			}
			Assert.False(Seen("itemPanel"));
			Assert.False(Seen(items[level]));
			Answer(true);
			right++;
			Assert.True(Seen("itemPanel"));
			Assert.Equal(player.itemName[level], Label("itemName"));
			Assert.Same(GameObject.Find(items[level]).GetComponent<SpriteRenderer>().sprite, GameObject.Find("itemImg").GetComponent<Image>().sprite);
			Assert.True(Seen(items[level]));
			Assert.Equal(level == 0, Seen("dressBase"));
			if (level == 2 || level == 3) {
				Assert.False(Seen(items[level - 2]));
			}
		}
	}

	[Fact]
	public void GameTimeAddsTheWhole10SecondsOfATimeoutAndTheTimeOfAnAnswer() {
		StartGame();
		Answer(true, 16);
		Seconds(10f);
		Assert.Equal(10.5f, UnityEngine.Object.FindObjectOfType<hpBarTimer>().GetGameTime());
	}
}
