// Stand-in for Unity's ParticleSystem: play state and the emission module's settings; no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		bool emissionEnabled = true;
		MinMaxCurve emissionRate = new MinMaxCurve(10f);

		public void Play() { isPlaying = true; }

		// A handle bound to its system: setting a copy's members changes the system.
		public EmissionModule emission { get { return new EmissionModule(this); } }

		public struct EmissionModule
		{
			ParticleSystem system;

			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled
			{
				get { return system.emissionEnabled; }
				set { system.emissionEnabled = value; }
			}

			public MinMaxCurve rate
			{
				get { return system.emissionRate; }
				set { system.emissionRate = value; }
			}
		}

		public struct MinMaxCurve
		{
			public float constant;

			public MinMaxCurve(float constant) { this.constant = constant; }
		}
	}
}
