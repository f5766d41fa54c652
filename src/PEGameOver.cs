/*
 * Shows the end-of-round panel. It calls the Android activity, updates the shared PEGameSettings
 * counters and labels, plays a win or loss sound and fades the menu in. Its replay handlers store
 * a value under the key "aaa" and then restart PEGamePlay, which reads that value to decide how
 * many spare balls the new round gets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PEGameOver : PEGameMenu
{
    public Text highScore;
    public Text totalWins;
    public Text totalGames;
    public Text avgScore;

    public PEThemeContent themeContent;

    public void Appear(bool isWin, float a = 0.5F)
    {
        // 获取AndroidJavaClass
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // 获取当前Activity，此处通过UnityPlayer类直接获取Unity的当前Activity
            using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                // 执行当前Activity的成员方法
                currentActivity.Call("ShowWin");
            }
        }
        // The counters are kept on the PEGameSettings singleton. Only totalwin is incremented
        // here, while playcount and average are shown as they stand.
        PEGameSettings instance = PEGameSettings.instance;
        instance.highscore = instance.currentScore;
        if (isWin) instance.totalwin++;

        highScore.text = "最高得分: " + instance.highscore;
        totalWins.text = "获胜场次: " + instance.totalwin;
        totalGames.text = "游戏场次: " + instance.playcount;
        avgScore.text = "平均得分: " + instance.average;

        PESoundManager.instance.Play(isWin ? "completed" : "game_over");
        base.Appear(a);
    }

    public override void Disappear()
    {
        base.Background(false, 0.5f);
        // The menu stays enabled until the content tween completes, and only then is enable
        // cleared.
        base.Content(false).setOnComplete(() => enable = false);
    }

    public void OnPlay()
    {
        //开局给1个道具
        PlayerPrefs.SetInt("aaa", 1);
        // Every tween is cancelled before Restart so that sequences from the ended round cannot
        // fire their callbacks on the new round. Disappear runs afterwards, so its own tweens
        // survive.
        LeanTween.cancelAll();
        gamePlay.Restart();
        Disappear();
    }

    public void OnPlay2()
    {
        //开局给3个道具
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("OnPlayShowVD");
            }
        }
    }
    public void OnPlay2CallBack()
    {
        // With a value of 0, PEGamePlay.Restart calls lives.add, which gives three spare balls
        // instead of one.
        PlayerPrefs.SetInt("aaa", 0);
        LeanTween.cancelAll();
        gamePlay.Restart();
        Disappear();
    }

    public override void OnSound()
    {
       
    }
}
