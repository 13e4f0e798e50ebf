/*
 * Loads the Demo scene and drives its GUI by setting the caption that the stub controls treat as
 * clicked. It then checks shader names, global keywords, the light data copied into each model's
 * material every frame, and ThicknessMap's hidden camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DemoTests : Play {

	/// <summary>
	/// GUI.clicked lasts one frame, because Engine.Frame clears it after OnGUI.
	/// </summary>
	static void Click(string caption) {
		GUI.clicked = caption;
		Frames(1);
	}

	/// <summary>
	/// Null for objects without a Renderer, such as Floor.
	/// </summary>
	static Material Material(GameObject obj) => obj.GetComponent<Renderer>()?.material;

	[Fact]
	public void The_light_type_switches_every_render_objects_shader() {
		Demo demo = Started<Demo>("Demo");
		Click("Directional Light");
		Assert.All(demo.m_RenderObjs, obj => Assert.Equal("Translucent Subsurface Scattering/Directional Light", Material(obj).shader.name));
		Click("Point Light");
		Assert.All(demo.m_RenderObjs, obj => Assert.Equal("Translucent Subsurface Scattering/Point Light", Material(obj).shader.name));
	}

	[Fact]
	public void The_light_count_and_bump_set_the_global_keywords() {
		Started<Demo>("Demo");
		Click("3 Light");
		// "3 Light" leaves only the third point-light keyword on.
		Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(1, 4).Select(n => Shader.IsKeywordEnabled("TSS_POINT_LIGHT_" + n)));
		Click("Bumped");
		Assert.True(Shader.IsKeywordEnabled("TSS_BUMP"));
		Click("Bumped");
		Assert.False(Shader.IsKeywordEnabled("TSS_BUMP"));
	}

	[Fact]
	public void Every_frame_each_render_object_gets_the_lights_positions_and_colours() {
		Demo demo = Started<Demo>("Demo");
		demo.m_LightSources[2].transform.position = new Vector3(5, 6, 7);
		Frames(1);
		foreach (GameObject obj in demo.m_RenderObjs) {
			for (int i = 0; i < 4; i++) {
				GameObject light = demo.m_LightSources[i];
				Assert.Equal((Vector4)light.transform.position, Material(obj).GetVector("_TSSLitPos" + (i + 1)));
				Assert.Equal(Material(light).GetColor("_Color"), Material(obj).GetColor("_TSSColor" + (i + 1)));
			}
		}
	}

	[Fact]
	public void ThicknessMap_renders_from_one_hidden_child_camera_and_gives_the_materials_back() {
		Load("Demo");
		ThicknessMap map = Find<ThicknessMap>();
		Material[] own = map.m_ThicknessObjs.Select(Material).ToArray();
		Frames(3);
		// Floor has no renderer, so its entry is null in both arrays; the models must have their
		// own materials back after three frames.
		Assert.Equal(own, map.m_ThicknessObjs.Select(Material));

		Camera hidden = Assert.Single(Engine.objects, go => go.name == "TSS Camera").GetComponent<Camera>();
		Assert.Same(Camera.main.transform, hidden.transform.parent);
		Assert.False(hidden.enabled);
		Assert.Equal(Screen.width, hidden.targetTexture.width);
	}
}
