// Stand-in for Unity's camera, audio, light, renderer, material, texture, particle and animator
// components: not the real engine. They keep the state they are given; Camera maps screen and world
// orthographically.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		/// <summary>Half the screen's height in world units.</summary>
		const float orthographicSize = 1;
		public float aspect { get; set; } = 800f / 480f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float Unit { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return transform.position + transform.right * ((position.x - Screen.width / 2f) * Unit)
				+ transform.up * ((position.y - Screen.height / 2f) * Unit) + transform.forward * position.z;
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3(Vector3.Dot(d, transform.right) / Unit + Screen.width / 2f,
				Vector3.Dot(d, transform.up) / Unit + Screen.height / 2f, Vector3.Dot(d, transform.forward));
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
		}
	}

	public class AudioSource : Behaviour {
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only sets the flag in this stub, so isPlaying never turns false on its own; Unity plays
		/// the clip and clears isPlaying when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour { }

	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		public Material[] materials { get; set; } = { new Material() };
		/// <summary>
		/// Returns the shared first material, while Unity's renderer.material gives the object its
		/// own copy.
		/// </summary>
		public Material material { get { return materials[0]; } }
	}

	public class Material : Object {
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
		public Texture mainTexture { get; set; }
		public Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
		public void SetTextureScale(string propertyName, Vector2 scale) { textureScales[propertyName] = scale; }
	}

	public class Shader : Object { }

	public class Texture : Object { }

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture {
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
	}

	public class ParticleEmitter : Component {
		public bool emit { get; set; }
	}

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	/// <summary>Keeps the values it is given; the engine sends OnAnimatorIK to its object each frame.</summary>
	public class Animator : Behaviour {
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		public Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		public Dictionary<AvatarIKGoal, float> positionWeights = new Dictionary<AvatarIKGoal, float>();
		public Dictionary<AvatarIKGoal, float> rotationWeights = new Dictionary<AvatarIKGoal, float>();
		public Dictionary<AvatarIKGoal, Vector3> positions = new Dictionary<AvatarIKGoal, Vector3>();
		public Dictionary<AvatarIKGoal, Quaternion> rotations = new Dictionary<AvatarIKGoal, Quaternion>();
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { positionWeights[goal] = value; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { rotationWeights[goal] = value; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { positions[goal] = goalPosition; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { rotations[goal] = goalRotation; }
	}
}
