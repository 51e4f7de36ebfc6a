// Stand-in for Unity's Animator and AnimatorStateInfo: parameters and the current state per layer; no clips run.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int fullPathHash;
	}

	public class Animator : Behaviour
	{
		// A trigger is a bool parameter, as in Unity.
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		Dictionary<int, string> states = new Dictionary<int, string>();

		public void SetTrigger(string name) { bools[name] = true; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetInteger(string name, int value) { ints[name] = value; }

		public bool GetBool(string name)
		{
			bool v;
			return bools.TryGetValue(name, out v) && v;
		}

		public int GetInteger(string name)
		{
			int v;
			return ints.TryGetValue(name, out v) ? v : 0;
		}

		public void Play(string stateName, int layer)
		{
			states[layer] = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string state;
			return new AnimatorStateInfo { fullPathHash = states.TryGetValue(layerIndex, out state) ? StringToHash(state) : 0 };
		}

		// FNV-1a over the UTF-8 bytes.
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (byte b in Encoding.UTF8.GetBytes(name))
				h = (h ^ b) * 16777619;
			return (int)h;
		}
	}
}
