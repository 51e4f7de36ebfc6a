/*
 * Cycles a menu character through five animations, one per button press: Wait, Walk, Run, Jump,
 * Win, then back to Wait. Each press first resets the animator parameters and stops any running
 * jump coroutine, then sets the parameters for the new motion. motion starts at Wait, so the first
 * press plays Walk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuCharaTouch : MonoBehaviour {

    private enum Motion
    {
        Wait,
        Walk,
        Run,
        Jump,
        Win
    };

	public Animator anim;

    private Motion motion;

    private Coroutine JumpCor;

    public void OnButton()
    {
        int motionCount = System.Enum.GetNames(typeof(Motion)).Length;
        // Wraps by the number of enum names: from Win, (4 + 1) % 5 gives 0, which is Wait.
        int index = ((int)motion + 1) % motionCount;
        motion = (Motion)System.Enum.ToObject(typeof(Motion), index);

        MotionCancel();

        switch (motion)
        {
            case Motion.Wait:
                anim.SetTrigger("IdleTrigger");
                break;
            case Motion.Walk:
                anim.SetTrigger("MoveTrigger");
                // Walk and Run share the move trigger and differ only in blend value and speed.
                anim.SetFloat("MoveBlend", 0f);
                anim.SetFloat("MoveSpeed", 4f);
                break;
            case Motion.Run:
                anim.SetTrigger("MoveTrigger");
                anim.SetFloat("MoveBlend", 1f);
                anim.SetFloat("MoveSpeed", 8f);
                break;
            case Motion.Jump:
                JumpCor = StartCoroutine(Jump());
                break;
            case Motion.Win:
                anim.SetTrigger("WinTrigger");
                break;
		}
	}
	
    /// <summary>
    /// モーションキャンセル
    /// </summary>
    private void MotionCancel()
    {
        anim.SetBool("IdleTrigger", false);
        anim.SetBool("MoveTrigger", false);
        anim.SetFloat("MoveBlend", 0f);
        anim.SetFloat("MoveSpeed", 4f);
        anim.SetBool("FloatJumpTrigger", false);
        anim.SetBool("FallJumpTrigger", false);
        anim.SetBool("JumpTrigger", false);
        anim.SetFloat("JumpSpeed", 0);
        anim.SetBool("LandingTrigger", false);
        anim.SetBool("DamageTrigger", false);
        anim.SetBool("DownTrigger", false);
        anim.SetBool("WakeupTrigger", false);
        anim.SetBool("WinTrigger", false);
        anim.SetBool("isSwim", false);
        // Stopping the jump here keeps an old jump from setting JumpSpeed or firing LandingTrigger
        // after the motion has changed.
        if (JumpCor != null)
            StopCoroutine(JumpCor);
    }

    /// <summary>
    /// ジャンプ
    /// </summary>
    /// <returns></returns>
    private IEnumerator Jump()
    {
        anim.SetTrigger("JumpTrigger");

        float jumpSpeed = 1;
        float breakSpeed = 0.5f;

        // JumpSpeed falls from 1 to below -1 at 0.5 per second, about four seconds, before the
        // landing trigger.
        while (jumpSpeed > -1)
        {
            anim.SetFloat("JumpSpeed", jumpSpeed);
            jumpSpeed -= breakSpeed * Time.deltaTime;
            yield return 0;
        }

        anim.SetTrigger("LandingTrigger");

        yield break;
    }
}
