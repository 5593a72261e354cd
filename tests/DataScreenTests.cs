/*
 * Builds the quiz, fact-list and star-card scenes in code, lets a frame run, then drives them with
 * UI clicks or direct calls and checks texts, sprites and which panels show. QuestionPanel builds
 * both the question prefab and the scene's first question, so every question has the same title,
 * marks and three toggled options. The fact-list scene is registered once and loaded twice, and
 * both visits must rebuild the same list without logging an exception. The star test places a
 * known and an unknown star tag side by side.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The science quiz, the fact list and the star info card.
public class DataScreenTests : GameTest
{
    /// <summary>
    /// Each call makes a new sprite with its own width; the level and score sprites are compared by
    /// reference.
    /// </summary>
    private static Sprite S(int w)
    {
        return Sprite.Create(null, new Rect(0, 0, w, 1), Vector2.zero);
    }

    // A question panel as the scene and the Prefabs/Question prefab hold it: title, marks, three options.
    private static void QuestionPanel(GameObject go)
    {
        go.AddComponent<RectTransform>();
        Text title = Add<Text>("Title", go.transform);
        Image right = Add<Image>("Right", go.transform), wrong = Add<Image>("Wrong", go.transform);
        var options = new List<Option>();
        for (int i = 0; i < 3; i++)
        {
            GameObject o = Obj("Option" + i, go.transform);
            Text label = Add<Text>("Label", o.transform);
            Option option = o.AddComponent<Option>();
            option.describe = label;
            option.toggle = o.AddComponent<Toggle>();
            options.Add(option);
        }
        QuestionInfo q = go.AddComponent<QuestionInfo>();
        q.title = title;
        q.rightSp = right;
        q.wrongSp = wrong;
        q.options = options;
        // Each option points back to its QuestionInfo, so clicking a toggle records the answer on
        // that question.
        options.ForEach(o => o.info = q);
    }

    [Fact]
    public void QuizFillsLevelScoresRestartsAndGoesBack()
    {
        // The question prefab is built before the scene loads, so it exists when questions are
        // created.
        QuestionPanel(EngineHost.MakePrefab("Prefabs/Question"));
        QuestionManager qm = null;
        Scene("Quiz", () =>
        {
            qm = Add<QuestionManager>("Quiz");
            qm.startPanel = Obj("Start");
            qm.questionPanel = Obj("Questions");
            qm.questionParent = Obj("List", qm.questionPanel.transform).AddComponent<RectTransform>();
            QuestionPanel(Obj("Q", qm.questionParent));
            qm.image_Level = Add<Image>("Level");
            qm.scorePanel = Add<Image>("Score");
            qm.button_Submit = Add<Button>("Submit");
            Add<Text>("Label", qm.button_Submit.transform).text = "提 交";
            qm.levelSprite = new[] { S(1), S(2), S(3) };
            qm.scoreSprite = new[] { S(4), S(5), S(6) };
        });
        EngineHost.Step();
        Assert.True(qm.startPanel.activeSelf);
        Assert.False(qm.questionPanel.activeSelf || qm.scorePanel.gameObject.activeSelf);

        QuestionInfo Q(int i) => qm.questionParent.GetChild(i).GetComponent<QuestionInfo>();
        void Pick(int q, int o) => EngineHost.ClickUI(Q(q).options[o].toggle.gameObject);
        void Submit() => EngineHost.ClickUI(qm.button_Submit.gameObject);
        Text label = qm.button_Submit.GetComponentInChildren<Text>();
        // Stands in for choosing a level: hide the start panel, show the questions, fill the
        // chosen level, then let a frame run.
        void Open(int level)
        {
            qm.startPanel.SetActive(false);
            qm.questionPanel.SetActive(true);
            qm.InstantQuestion(level);
            EngineHost.Step();
        }

        // Level 1 gives three questions and shows level sprite 1.
        Open(1);
        Assert.Equal(3, qm.questionParent.childCount);
        Assert.Same(qm.levelSprite[1], qm.image_Level.sprite);
        Assert.Equal("梁龙吃什么？", Q(1).title.text);
        Assert.Equal("沉积岩里", Q(2).options[2].describe.text);
        // Clicking the same option twice keeps answer 0 instead of clearing it.
        Pick(0, 0);
        Pick(0, 0);
        Assert.Equal(0, Q(0).answer);
        // Picking options 0, 1 and 0 gets two right and one wrong. Right marks show on questions 0
        // and 1 and a wrong mark on 2, score sprite 1 is shown, and the submit label changes to
        // the retry text.
        Pick(1, 1);
        Pick(2, 0);
        Submit();
        Assert.True(Q(0).rightSp.enabled && Q(1).rightSp.enabled && Q(2).wrongSp.enabled);
        Assert.Same(qm.scoreSprite[1], qm.scorePanel.sprite);
        Assert.Equal("再来一遍", label.text);

        // Submitting again restarts: answers go to -1, toggles and marks clear, the score hides
        // and the label returns to its first text.
        Submit();
        Assert.Equal(-1, Q(1).answer);
        Assert.False(Q(1).options[1].toggle.isOn || Q(1).rightSp.enabled || qm.scorePanel.gameObject.activeSelf);
        Assert.Equal("提 交", label.text);
        // Submitting with no option chosen gives score sprite 0.
        Submit();
        Assert.Same(qm.scoreSprite[0], qm.scorePanel.sprite);

        // Going back shows the start panel and restores the submit label.
        qm.Button_Back();
        Assert.True(qm.startPanel.activeSelf);
        Assert.False(qm.questionPanel.activeSelf);
        Assert.Equal("提 交", label.text);

        // On level 2, options 0, 1 and 2 are all right and give score sprite 2.
        Open(2);
        Pick(0, 0);
        Pick(1, 1);
        Pick(2, 2);
        Submit();
        Assert.Same(qm.scoreSprite[2], qm.scorePanel.sprite);

        qm.Button_Back();
        // Level 0 adds a fourth question; reopening level 1 keeps that child but hides it.
        Open(0);
        Assert.Equal("我们居住的行星叫什么？", Q(3).title.text);
        qm.Button_Back();
        Open(1);
        Assert.False(Q(3).gameObject.activeSelf);
    }

    [Fact]
    public void FactListShowsChosenFactAndFullListOnSecondVisit()
    {
        GameObject prefab = EngineHost.MakePrefab("Prefabs/Button_Data");
        prefab.AddComponent<RectTransform>();
        Add<Text>("Text", prefab.transform);
        prefab.AddComponent<DataButton>();
        DataManager dm = null;
        // The scene is registered but not loaded here, so the loop below can load it twice.
        EngineHost.RegisterScene("Data", () =>
        {
            dm = Add<DataManager>("Data");
            dm.startPanel = Obj("Start");
            dm.questionPanel = Obj("Fact");
            dm.buttonBack = Obj("Back", null, false);
            dm.parentButtons = Obj("List").AddComponent<RectTransform>();
            dm.title = Add<Text>("Title");
            dm.content = Add<Text>("Content");
        });
        // Each load builds four buttons and sets the list height to 440.
        for (int visit = 0; visit < 2; visit++)
        {
            SceneManager.LoadScene("Data");
            EngineHost.Step();
            Assert.Equal(4, dm.parentButtons.childCount);
            Assert.Equal(440f, ((RectTransform)dm.parentButtons).sizeDelta.y);
        }
        Assert.False(Logged("Exception"));

        // Choosing the third button fills the title and content from its fact, shows the fact
        // panel and back button, and hides the start panel.
        Transform button = dm.parentButtons.GetChild(2);
        button.GetComponent<DataButton>().Choose(button.GetChild(0).GetComponent<Text>());
        Assert.Equal("• 太阳 •", dm.title.text);
        Assert.Contains("8分钟", dm.content.text);
        Assert.True(dm.questionPanel.activeSelf && dm.buttonBack.activeSelf);
        Assert.False(dm.startPanel.activeSelf);
    }

    [Fact]
    public void StarCardShowsNamedStarAndKeepsTextsForUnknownTag()
    {
        // Sets the title to a placeholder, so the test can tell whether the card wrote it.
        ReadInfo Card(string tag)
        {
            ReadInfo r = Add<ReadInfo>(tag);
            r.starTag = tag;
            r.title = Add<Text>(tag + "Title");
            r.content = Add<Text>(tag + "Info");
            r.title.text = "?";
            return r;
        }
        ReadInfo mars = null, pluto = null;
        Scene("Star", () =>
        {
            mars = Card("Mars");
            pluto = Card("Pluto");
        });
        // The Mars card gets its title and info. The unknown Pluto tag leaves both texts as they
        // were set.
        EngineHost.Step();
        Assert.Equal("火星", mars.title.text);
        Assert.Contains("火山", mars.content.text);
        Assert.Equal("?", pluto.title.text);
        Assert.Equal("", pluto.content.text);
    }
}
