/*
 * Applies a list of animator parameter settings in one shot: when PlayTrigger is set true, the
 * next Update applies every CallData entry, in list order, to every animator, then clears the
 * flag.
 */
using UnityEngine;


/// <summary>
/// 設定したアニメーターを設定した内容で動かす
/// </summary>
public class CallAnimators : MonoBehaviour {

	[System.Serializable]
	public class CallData
	{
		public enum CallMode
		{
			Float,
			Int,
			Bool,
			Trigger,
		}

		/// <summary>
		/// Trigger by default, so a new entry needs only a name.
		/// </summary>
		public CallMode callMode = CallMode.Trigger;
		
		public string CallName = string.Empty;//呼ぶ名前
		public float CallFloat;//呼ぶfloat値
		public int CallInt;//呼ぶint値
		public bool CallBool = true;
	}

	public Animator[] animators;
	public CallData[] callData;

	public bool PlayTrigger;

	void Update()
	{
		if(PlayTrigger)
		{
			foreach(CallData data in callData)
			{
				foreach(Animator aniObj in animators)
				{
					// Only the value field that matches callMode is used; Trigger mode uses
					// CallName alone.
					switch(data.callMode)
					{
						// float
						case CallData.CallMode.Float:
							aniObj.SetFloat(data.CallName, data.CallFloat);
							break;
						// int
						case CallData.CallMode.Int:
							aniObj.SetInteger(data.CallName, data.CallInt);
							break;
						// bool
						case CallData.CallMode.Bool:
							aniObj.SetBool(data.CallName, data.CallBool);
							break;
						// trigger
						case CallData.CallMode.Trigger:
							aniObj.SetTrigger(data.CallName);
							break;
					}
				}
			}
			PlayTrigger = false;
		}
	}
}
