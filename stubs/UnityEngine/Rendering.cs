// Stand-in for the Unity engine: renderers, materials, shaders, cameras and the immediate GUI. There is no renderer: nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Renderer : Component {
		public Material material;
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Material : Object {
		public Shader shader;
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader) {
			this.shader = shader;
		}

		public void SetVector(string name, Vector4 value) {
			vectors[name] = value;
		}

		public Vector4 GetVector(string name) => vectors.GetValueOrDefault(name);

		public void SetColor(string name, Color value) {
			colors[name] = value;
		}

		public Color GetColor(string name) => colors.GetValueOrDefault(name);
	}

	public class Shader : Object {
		static readonly HashSet<string> keywords = new HashSet<string>();

		/// <summary>
		/// There are no shader files: any name gives a shader of that name.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };

		public static void EnableKeyword(string keyword) {
			keywords.Add(keyword);
		}

		public static void DisableKeyword(string keyword) {
			keywords.Remove(keyword);
		}

		public static bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
	}

	public enum CameraClearFlags {
		Skybox = 1,
		Color = 2
	}

	public class Camera : Behaviour {
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
		public RenderTexture targetTexture;

		/// <summary>
		/// The first enabled camera on an active object tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					Camera cam = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && go.activeSelf && cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		public void CopyFrom(Camera other) {
			clearFlags = other.clearFlags;
			backgroundColor = other.backgroundColor;
			targetTexture = other.targetTexture;
		}

		public void Render() {
		}
	}

	public class RenderTexture : Object {
		public int width, height;

		public static RenderTexture GetTemporary(int width, int height) => new RenderTexture { width = width, height = height };
	}

	public static class Graphics {
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) {
		}
	}

	/// <summary>
	/// Controls with no screen: each returns the value it was given, unless the host clicked its
	/// caption for this frame.
	/// </summary>
	public static class GUI {
		public static string clicked;

		public static void Box(Rect position, string text) {
		}

		public static int Toolbar(Rect position, int selected, string[] texts) {
			int i = Array.IndexOf(texts, clicked);
			return i >= 0 ? i : selected;
		}

		public static bool Toggle(Rect position, bool value, string text) => text.Trim() == clicked ? !value : value;
	}
}
