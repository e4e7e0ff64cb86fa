// Stand-in for NGUI's UIButton, UITexture and EventDelegate: not the real plug-in, bare types that
// keep what they are given.
using UnityEngine;

public class UIButton : MonoBehaviour { }

public class UITexture : MonoBehaviour {
	public Material material { get; set; }
	public Shader shader { get; set; }
}

public class EventDelegate { }
