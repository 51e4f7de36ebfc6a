/*
 * Plays the result screen's score count-up. Setup fills the target and high score labels and
 * starts Play. Over playTime seconds, Play raises the score text and the slider together while the
 * gauge sound runs. The achievement animation fires the first time the slider value reaches 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultAnimation : MonoBehaviour {

    [SerializeField]
    private Slider scoreSlider;
    [SerializeField]
    private Animator AchieveAnime;// 達成演出
    [SerializeField]
    private Text ScoreText;// 左が今得点
    [SerializeField]
    private Text TargetScoreText;// 右が目標得点
    [SerializeField]
    private Text HighScoreText;// ハイスコア
    [SerializeField]
    private AudioSource gaugeUpSound;

    private bool isAchievePlay;// 達成演出を再生したら、ON
    [SerializeField]
    private float playTime = 2f;// 演出にかかる時間

    public void Setup(int targetScore,int nowScore,int highScore)
    {
        TargetScoreText.text = string.Empty + targetScore;
        HighScoreText.text = string.Empty + highScore;
        // 演出開始
        StartCoroutine(Play(targetScore,nowScore));
    }
    IEnumerator Play(int targetScore ,int nowScore)
    {
        // 開始時間
        var startTime = Time.time;
        // 終了時間
        var targetTime = Time.time + playTime;

        gaugeUpSound.volume = gaugeUpSound.volume * GlobalObject.gSEVolume;
        gaugeUpSound.Play();

        while (targetTime > Time.time)
        {
            // With target 1000, score 1500 and playTime 2, one second in gives slider 0.75 and
            // text 750; the slider reaches 1 at about 1.33 seconds.
            scoreSlider.value = nowScore * (Time.time - startTime) / playTime / targetScore;

            ScoreText.text = string.Empty + Mathf.Round(nowScore * (Time.time - startTime) / playTime);// 現在のスコア

            AchievePlay();

            yield return 0;
        }
        gaugeUpSound.Stop();

        // The float cast avoids integer division, which would make 1500 / 1000 equal 1.
        scoreSlider.value = (float)nowScore / targetScore;

        ScoreText.text = string.Empty + nowScore;// 現在のスコア

        AchievePlay();

        yield break;
    }

    private void AchievePlay()
    {
        if( !isAchievePlay && 1 <= scoreSlider.value)
        {
            AchieveAnime.SetTrigger("Play");
            isAchievePlay = true;
        }
    }
}
