// Stand-in for the Unity engine's Renderer, MeshRenderer and LineRenderer (UnityEngine): keep the visibility,
// materials and line points the game sets; nothing is drawn.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[0];
		// The material each renderer made or was given as its own; a copy made by Instantiate owns none yet.
		static ConditionalWeakTable<Renderer, Material> owned = new ConditionalWeakTable<Renderer, Material>();

		public Material[] sharedMaterials { get { return shared; } set { shared = value; } }

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { SetFirst(value); }
		}

		// As in Unity, the first read makes this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				Material m;
				if (!owned.TryGetValue(this, out m) || (object)sharedMaterial != m)
				{
					Material source = sharedMaterial;
					m = source != null ? new Material(source) : new Material();
					SetFirst(m);
					owned.AddOrUpdate(this, m);
				}
				return m;
			}
			set { SetFirst(value); owned.AddOrUpdate(this, value); }
		}

		void SetFirst(Material m)
		{
			Material[] next = (Material[])(shared.Length > 0 ? shared.Clone() : new Material[1]);
			next[0] = m;
			shared = next;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count)
		{
			Vector3[] next = new Vector3[count];
			System.Array.Copy(positions, next, System.Math.Min(count, positions.Length));
			positions = next;
		}

		public void SetPosition(int index, Vector3 position)
		{
			Vector3[] next = (Vector3[])positions.Clone();
			next[index] = position;
			positions = next;
		}
	}
}
