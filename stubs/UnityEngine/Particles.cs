// Stand-in for the Unity engine's legacy ParticleEmitter and ParticleAnimator (UnityEngine): no particles are drawn;
// the emitter counts the particles alive from when it emitted, emission per second and particle lifetime (energy).
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public float minEmission = 50f, maxEmission = 50f;
		public float minEnergy = 3f, maxEnergy = 3f;
		public Vector3 rndVelocity;
		bool emitting = true;
		float onSince = Time.time, lastOn = 0f, lastOff = 0f, clearedAt = float.NegativeInfinity, skipped;

		float now { get { return Time.time + skipped; } }

		public bool emit
		{
			get { return emitting; }
			set
			{
				if (value == emitting) return;
				if (value) onSince = now;
				else { lastOn = onSince; lastOff = now; }
				emitting = value;
			}
		}

		public int particleCount
		{
			get
			{
				float t = now, from = System.Math.Max(t - (minEnergy + maxEnergy) * 0.5f, clearedAt);
				float span = Overlap(lastOn, lastOff, from, t) + (emitting ? Overlap(onSince, t, from, t) : 0f);
				return (int)(span * (minEmission + maxEmission) * 0.5f);
			}
		}

		static float Overlap(float a0, float a1, float b0, float b1)
		{
			return System.Math.Max(0f, System.Math.Min(a1, b1) - System.Math.Max(a0, b0));
		}

		public void ClearParticles() { clearedAt = now; }

		public void Simulate(float deltaTime) { skipped += deltaTime; }
	}

	public sealed class ParticleAnimator : Component
	{
		public Color[] colorAnimation = { Color.white, Color.white, Color.white, Color.white, Color.white };
	}
}
