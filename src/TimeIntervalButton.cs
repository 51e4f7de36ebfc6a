/*
 * Keeps StopButton disabled for STOP_TIME (0.5 s) after Start, then re-enables it by invoking Stop
 * by name.
 */
using UnityEngine;

// ムービー始まりのタイトル画面ボタンを一定時間動けなくする

public class TimeIntervalButton : MonoBehaviour {

    public UnityEngine.UI.Button StopButton;
    private float STOP_TIME = 0.5f;

    // ストップさせてからタイムスタート
	void Start () 
    {
        StopButton.enabled = false;
        Invoke( "Stop", STOP_TIME );
	}

    // StopButtonを動けるようにする
    void Stop()
    {
        StopButton.enabled = true;
    }
}
