// Stand-in for the Unity engine's built-in components that the game touches: ParticleSystem,
// Animation/AnimationState, BoxCollider2D and GUIText. They keep state only.
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState
	{
		public string name;
		public float time;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string lastPlayed { get; private set; }
		public AnimationState this[string name]
		{
			get
			{
				// Unity returns null for a state name with no clip, but this stub creates and
				// keeps a new state.
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool Play(string name)
		{
			lastPlayed = name;
			return true;
		}
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}
}
