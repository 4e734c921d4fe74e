/*
 * Runs the end-of-round results screen. Start plays the background music if it is not already
 * playing, fills three task rows from the mission table and global counters, and then starts a
 * chain of timed steps. Each step schedules itself again every 0.02 seconds until it reaches its
 * target, then hands off to the next step. The three task bars fill one after another, then score,
 * coin and kill count up together, then the score counts up again by the mission bonus. The fields
 * hold the shared state of that chain, and Update is empty because all timing comes from Invoke.
 */
using System;
using System.Data;
using UnityEngine;

public class FightingResualt : MonoBehaviour
{
    /// <summary>
    /// Sprite collection indexed by the current mission number, used for the level badge.
    /// </summary>
    public tk2dSpriteCollectionData taskLvImg;

    /// <summary>
    /// Fill fractions that bars 1 to 3 animate toward, each progress/target capped at 1;
    /// initTaskInfo sets them before the chain reads them.
    /// </summary>
    private float taskValue1;

    private float taskValue2;

    private float taskValue3;

    /// <summary>
    /// Fill added on each bar tick; with ticks 0.02 s apart, a full bar takes 50 ticks, about one
    /// second.
    /// </summary>
    private float taskStep = 0.02f;

    /// <summary>
    /// Set when the task's table row has State "1"; the matching completion image appears only
    /// after that bar finishes filling.
    /// </summary>
    private bool showTaskOver1;

    private bool showTaskOver2;

    private bool showTaskOver3;

    /// <summary>
    /// Sprite collection indexed by the hero ID, used to show the played character.
    /// </summary>
    public tk2dSpriteCollectionData showRoleImg;

    /// <summary>
    /// Current animated fill, shared by the three bar steps in turn.
    /// </summary>
    private float progressValue;

    /// <summary>
    /// Tick count a count-up aims for; each step is total / 60, so a total of 1200 counts up by 20
    /// per tick.
    /// </summary>
    private int numFrameCount = 60;

    /// <summary>
    /// Values shown during the count-up; score is reused as the running value for the bonus
    /// count-up.
    /// </summary>
    private int score;

    private int coin;

    private int kill;

    /// <summary>
    /// Per-tick increments, set in Start and kept at 1 or more so a small total still advances.
    /// </summary>
    private int scoreStep = 1;

    private int coinStep = 1;

    private int killStep = 1;

    private int curIdTask1 = (int.Parse(GameController.m_CurrentMission) - 1) * 3 + 1;

    /// <summary>
    /// Bonus added to the score, computed once all three base counts have finished.
    /// </summary>
    private int jiachengScore;

    private void Start()
    {
        AudioSource musicSource = GameController.m_Audio.GetComponent<AudioSource>();
        if (!musicSource.isPlaying)
        {
            musicSource.Play();
        }
        // Invoke delays run on scaled time, so a time scale of 0 left over from gameplay would
        // stall the animation chain.
        Time.timeScale = 1f;
        // Fills the task rows and starts the bar chain; the count-up steps below are computed
        // after this call returns.
        this.initTaskInfo();
        // Example: a Score of 125 gives 125 / 60 = 2, while a Score of 30 gives 0, which is raised
        // to 1, so it counts for 30 ticks.
        this.scoreStep = PlayerPrefs.GetInt("Score") / this.numFrameCount;
        if (this.scoreStep == 0)
        {
            this.scoreStep = 1;
        }
        this.coinStep = PlayerPrefs.GetInt("Coin") / this.numFrameCount;
        if (this.coinStep == 0)
        {
            this.coinStep = 1;
        }
        this.killStep = PlayerPrefs.GetInt("Kill") / this.numFrameCount;
        if (this.killStep == 0)
        {
            this.killStep = 1;
        }
        // The three counters start at "0", and showNumAnim overwrites them tick by tick.
        GameObject.Find("tk2dCamera/tk2dUIManager/Anchor (MiddleCenter)/ScoreNumRed").GetComponent<tk2dTextMesh>().text = "0";
        GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("MoneyNumValue").gameObject.GetComponent<tk2dTextMesh>().text = "0";
        GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("killedNumValue").gameObject.GetComponent<tk2dTextMesh>().text = "0";
        GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("numBg").transform.Find("numValue").gameObject.GetComponent<tk2dTextMesh>().text = GameController.m_TopScore + string.Empty;
        // The hero ID string is parsed and used directly as the sprite index.
        GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("role").gameObject.GetComponent<tk2dSprite>().SetSprite(this.showRoleImg, int.Parse(GameController.m_HeroID));
        // Label value is 1 + mission × 0.1, so mission 3 shows x1.3, matching the bonus of score ×
        // mission × 0.1 added later.
        GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("jiacheng").gameObject.GetComponent<tk2dTextMesh>().text = "分数加成：x" + (1f + int.Parse(GameController.m_CurrentMission) * 0.1f);
    }

    private void Update()
    {
    }

    private void initTaskInfo()
    {
        int k = 1;
        for (; k < 4; k++)
        {
            // Mission n owns the global task IDs 3n-2 to 3n; mission 2 reads IDs 4, 5 and 6, while
            // k picks the UI row suffix 1 to 3.
            int taskId = (int.Parse(GameController.m_CurrentMission) - 1) * 3 + k;
            // Assumes each ID has exactly one row. An empty result makes taskRows[0] throw.
            DataRow[] taskRows = GameController.m_MissionSub.Select("ID=" + taskId);
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("TaskTitle" + k).gameObject.GetComponent<tk2dTextMesh>().text = taskRows[0]["Info"].ToString();
            // A State of "1" marks the task as completed.
            if (taskRows[0]["State"].ToString().Equals("1"))
            {
                if (k == 1)
                {
                    this.showTaskOver1 = true;
                }
                else if (k == 2)
                {
                    this.showTaskOver2 = true;
                }
                else
                {
                    this.showTaskOver3 = true;
                }
            }
            // The progress source is chosen by global task ID; an ID above 30 matches no branch
            // and leaves progress at 0.
            int target = int.Parse(taskRows[0]["Target"].ToString());
            int progress = 0;
            if (taskId == 1)
            {
                progress = GameController.m_KillSum;
            }
            else if (taskId == 2)
            {
                progress = GameController.m_CoinSum;
            }
            else if (taskId == 3)
            {
                progress = GameController.m_ToolSum;
            }
            else if (taskId == 4)
            {
                // Counts heroes whose HeroUnLock{i} entry is "1", reading the keys from
                // HeroUnLock0 to HeroUnLock{Count-1}.
                int i = 0;
                for (int count = GameController.m_HeroUnLock.Count; i < count; i++)
                {
                    if (GameController.m_HeroUnLock["HeroUnLock" + i].ToString() == "1")
                    {
                        progress++;
                    }
                }
            }
            else if (taskId == 5)
            {
                progress = GameController.m_SkipNum;
            }
            else if (taskId == 6)
            {
                progress = GameController.m_KillSum;
            }
            else if (taskId == 7)
            {
                // Once completed, task 7 shows a fixed 500 instead of the live single-round score.
                if (taskRows[0]["State"].ToString().Equals("1"))
                {
                    progress = 500;
                }
                else
                {
                    progress = GameController.m_SingleScore;
                }
            }
            else if (taskId == 8)
            {
                progress = GameController.m_AchieveReLive;
            }
            else if (taskId == 9)
            {
                progress = GameController.m_XlbSum;
            }
            else if (taskId == 10)
            {
                progress = GameController.m_XcqCoinSum;
            }
            else if (taskId == 11)
            {
                progress = GameController.m_KillZZGSum;
            }
            else if (taskId == 12)
            {
                progress = GameController.m_BoomKillSum;
            }
            else if (taskId == 13)
            {
                progress = GameController.m_GtdpSum;
            }
            else if (taskId == 14)
            {
                // The cast truncates the round time toward zero.
                progress = (int)GameController.m_RoundTime;
            }
            else if (taskId == 15)
            {
                progress = GameController.m_KillMap1Sum;
            }
            else if (taskId == 16)
            {
                progress = GameController.m_Coins2Sum;
            }
            else if (taskId == 17)
            {
                progress = GameController.m_KillMap2Sum;
            }
            else if (taskId == 18)
            {
                progress = GameController.m_BingKillSum;
            }
            else if (taskId == 19)
            {
                progress = GameController.m_DlwKillSum;
            }
            else if (taskId == 20)
            {
                progress = GameController.m_SjKillSum;
            }
            else if (taskId == 21)
            {
                progress = GameController.m_KillMap4Sum;
            }
            else if (taskId == 22)
            {
                progress = GameController.m_LbxKillSum;
            }
            else if (taskId == 23)
            {
                progress = GameController.m_QtzKillUfoSum;
            }
            else if (taskId == 24)
            {
                progress = GameController.m_KillMap3Sum;
            }
            else if (taskId == 25)
            {
                progress = GameController.m_LblXcqSum;
            }
            else if (taskId == 26)
            {
                progress = GameController.m_KillMap1Sum2;
            }
            else if (taskId == 27)
            {
                progress = GameController.m_HlwKillSum;
            }
            else if (taskId == 28)
            {
                progress = GameController.m_SingleScore;
            }
            else if (taskId == 29)
            {
                progress = GameController.m_BoomKillSum2;
            }
            else if (taskId == 30)
            {
                progress = GameController.m_SbKillJzsSum;
            }
            // Display is capped at the target, so 12 out of 10 reads "10/10".
            if (progress > target)
            {
                GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("progressValue" + k).gameObject.GetComponent<tk2dTextMesh>().text = target + "/" + target;
            }
            else
            {
                GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("progressValue" + k).gameObject.GetComponent<tk2dTextMesh>().text = progress + "/" + target;
            }
            if (k == 1)
            {
                // The float cast avoids integer division, so 3 / 10 gives 0.3 rather than 0.
                this.taskValue1 = (float)progress / target;
                if (this.taskValue1 > 1f)
                {
                    this.taskValue1 = 1f;
                }
            }
            else if (k == 2)
            {
                this.taskValue2 = (float)progress / target;
                if (this.taskValue2 > 1f)
                {
                    this.taskValue2 = 1f;
                }
            }
            else if (k == 3)
            {
                this.taskValue3 = (float)progress / target;
                if (this.taskValue3 > 1f)
                {
                    this.taskValue3 = 1f;
                }
            }
            // Bars start empty, and the animation chain fills them.
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("ProgressBar" + k).gameObject.GetComponent<tk2dUIProgressBar>().Value = 0f;
        }
        GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("LvBg/NumLv").gameObject.GetComponent<tk2dSprite>().SetSprite(this.taskLvImg, int.Parse(GameController.m_CurrentMission));
        // Starts the chain; each later step is reached only from the one before it.
        this.showTask1Anim();
    }

    private void showTask1Anim()
    {
        // Example: with taskValue1 = 0.5, the fill reaches 0.5 after about 25 ticks, roughly half
        // a second; accumulated floats can overshoot, so the finishing branch writes the exact
        // value.
        this.progressValue += this.taskStep;
        if (this.progressValue >= this.taskValue1)
        {
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("ProgressBar1").gameObject.GetComponent<tk2dUIProgressBar>().Value = this.taskValue1;
            if (this.showTaskOver1)
            {
                GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("wanchengImg1").gameObject.GetComponent<tk2dSprite>().gameObject.SetActive(true);
            }
            // Reset so bar 2 starts from empty.
            this.progressValue = 0f;
            this.showTask2Anim();
        }
        else
        {
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("ProgressBar1").gameObject.GetComponent<tk2dUIProgressBar>().Value = this.progressValue;
            // Invoke looks the method up by its name string, so renaming the method silently stops
            // the chain.
            base.Invoke("showTask1Anim", 0.02f);
        }
    }

    private void showTask2Anim()
    {
        this.progressValue += this.taskStep;
        if (this.progressValue >= this.taskValue2)
        {
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("ProgressBar2").gameObject.GetComponent<tk2dUIProgressBar>().Value = this.taskValue2;
            if (this.showTaskOver2)
            {
                GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("wanchengImg2").gameObject.GetComponent<tk2dSprite>().gameObject.SetActive(true);
            }
            this.progressValue = 0f;
            this.showTask3Anim();
        }
        else
        {
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("ProgressBar2").gameObject.GetComponent<tk2dUIProgressBar>().Value = this.progressValue;
            base.Invoke("showTask2Anim", 0.02f);
        }
    }

    private void showTask3Anim()
    {
        this.progressValue += this.taskStep;
        if (this.progressValue >= this.taskValue3)
        {
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("ProgressBar3").gameObject.GetComponent<tk2dUIProgressBar>().Value = this.taskValue3;
            if (this.showTaskOver3)
            {
                GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("wanchengImg3").gameObject.GetComponent<tk2dSprite>().gameObject.SetActive(true);
            }
            // The last bar hands off straight to the number count-up.
            this.showNumAnim();
        }
        else
        {
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("ProgressBar3").gameObject.GetComponent<tk2dUIProgressBar>().Value = this.progressValue;
            base.Invoke("showTask3Anim", 0.02f);
        }
    }

    private void showNumAnim()
    {
        // All three values advance each tick, and the loop ends only when the slowest one reaches
        // its total.
        this.score += this.scoreStep;
        this.coin += this.coinStep;
        this.kill += this.killStep;
        // The displayed value is capped because the last step can overshoot: a Score of 125 with
        // step 2 reaches 126 on tick 63 but shows 125.
        if (this.score >= PlayerPrefs.GetInt("Score"))
        {
            GameObject.Find("tk2dCamera/tk2dUIManager/Anchor (MiddleCenter)/ScoreNumRed").GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("Score") + string.Empty;
        }
        else
        {
            GameObject.Find("tk2dCamera/tk2dUIManager/Anchor (MiddleCenter)/ScoreNumRed").GetComponent<tk2dTextMesh>().text = this.score + string.Empty;
        }
        if (this.coin >= PlayerPrefs.GetInt("Coin"))
        {
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("MoneyNumValue").gameObject.GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("Coin") + string.Empty;
        }
        else
        {
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("MoneyNumValue").gameObject.GetComponent<tk2dTextMesh>().text = this.coin + string.Empty;
        }
        if (this.kill >= PlayerPrefs.GetInt("Kill"))
        {
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("killedNumValue").gameObject.GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("Kill") + string.Empty;
        }
        else
        {
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("killedNumValue").gameObject.GetComponent<tk2dTextMesh>().text = this.kill + string.Empty;
        }
        if (this.score >= PlayerPrefs.GetInt("Score") && this.coin >= PlayerPrefs.GetInt("Coin") && this.kill >= PlayerPrefs.GetInt("Kill"))
        {
            // Reveals the multiplier label whose text was set in Start.
            GameObject.Find("tk2dCamera/tk2dUIManager").transform.Find("Anchor (MiddleCenter)").transform.Find("jiacheng").gameObject.GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
            // Snaps score back to the exact base total so the bonus count-up starts from it.
            this.score = PlayerPrefs.GetInt("Score");
            // Example: a score of 1000 in mission 3 gives (int)(1000 × 3 × 0.1) = 300, and the new
            // step is 300 / 60 = 5.
            this.jiachengScore = (int)(PlayerPrefs.GetInt("Score") * int.Parse(GameController.m_CurrentMission) * 0.1);
            this.scoreStep = this.jiachengScore / this.numFrameCount;
            // Sends "heroID,challengeMode,total,timestamp" with the bonus included; this branch
            // ends the showNumAnim loop, so it runs once per chain.
            GameController.SendPaiHangInfo(string.Concat(new object[]
            {
                GameController.m_HeroID,
                ",",
                GameController.m_ChallengeMode,
                ",",
                this.jiachengScore + PlayerPrefs.GetInt("Score"),
                ",",
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            }));
            // Only the GameController field is raised; the top-score text written in Start is not
            // refreshed here.
            if (this.jiachengScore + PlayerPrefs.GetInt("Score") > GameController.m_TopScore)
            {
                GameController.m_TopScore = this.jiachengScore + PlayerPrefs.GetInt("Score");
            }
            base.Invoke("showJiachengNumAnim", 0.5f);
            // The Invoke was already scheduled, but it fires 0.5 s later, so the first bonus tick
            // still sees this floor; a bonus under 60 counts up by 1.
            if (this.scoreStep == 0)
            {
                this.scoreStep = 1;
            }
        }
        else
        {
            base.Invoke("showNumAnim", 0.02f);
        }
    }

    private void showJiachengNumAnim()
    {
        this.score += this.scoreStep;
        // Stops when score reaches base plus bonus and writes the exact sum; with a bonus of 0,
        // the first tick already ends it and shows the base score.
        if (this.score >= PlayerPrefs.GetInt("Score") + this.jiachengScore)
        {
            GameObject.Find("tk2dCamera/tk2dUIManager/Anchor (MiddleCenter)/ScoreNumRed").GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("Score") + this.jiachengScore + string.Empty;
        }
        else
        {
            GameObject.Find("tk2dCamera/tk2dUIManager/Anchor (MiddleCenter)/ScoreNumRed").GetComponent<tk2dTextMesh>().text = this.score + string.Empty;
            base.Invoke("showJiachengNumAnim", 0.02f);
        }
    }
}
