/*
 * Switches the render objects between point-light and directional-light subsurface shaders, picks
 * a point-light count and toggles bumping from on-screen controls, and feeds four light positions
 * and colours to each object's material every frame. OnGUI reads the controls and then calls
 * ApplyLightType, which assigns each object's shader and sets global shader keywords. Start calls
 * ApplyLightType once so the defaults apply before any GUI pass. Update runs on its own and copies
 * the positions and colours from all four light sources, whatever count is chosen.
 */
using UnityEngine;

public class Demo : MonoBehaviour {

	public GameObject[] m_RenderObjs;
	/// <summary>
	/// Update reads indices 0 to 3 without checks, so this array needs four objects, each with a
	/// MeshRenderer whose material has a _Color.
	/// </summary>
	public GameObject[] m_LightSources = new GameObject[4];
	
	private int         m_LightSourceType;		// 0: point, 1: directional
	/// <summary>
	/// This is a toolbar index, so 0 means one light and 3 means four; it decides which single
	/// TSS_POINT_LIGHT_n keyword is enabled.
	/// </summary>
	private int         m_NumOfPointLight;		// 0 ~ 3
	private bool        m_IsBump;

	// Use this for initialization
	void Start () {
		ApplyLightType();
	}
	
	// Update is called once per frame
	void Update () {
		for (int i=0; i<m_RenderObjs.Length; ++i) {

			MeshRenderer mr = m_RenderObjs[i].GetComponent<MeshRenderer>();
			if (mr == null) continue;

			// Reading mr.material gives this renderer its own material instance, so these values
			// reach only this object.
			mr.material.SetVector("_TSSLitPos1", m_LightSources[0].transform.position);
			mr.material.SetVector("_TSSLitPos2", m_LightSources[1].transform.position);
			mr.material.SetVector("_TSSLitPos3", m_LightSources[2].transform.position);
			mr.material.SetVector("_TSSLitPos4", m_LightSources[3].transform.position);

			MeshRenderer r = m_LightSources[0].GetComponent<MeshRenderer>();
			// The light colour is taken from the light object's own material _Color, so tinting
			// the light's mesh changes the colour sent to the shader.
			mr.material.SetColor ("_TSSColor1", r.material.GetColor ("_Color"));
			r = m_LightSources[1].GetComponent<MeshRenderer>();
			mr.material.SetColor ("_TSSColor2", r.material.GetColor ("_Color"));
			r = m_LightSources[2].GetComponent<MeshRenderer>();
			mr.material.SetColor ("_TSSColor3", r.material.GetColor ("_Color"));
			r = m_LightSources[3].GetComponent<MeshRenderer>();
			mr.material.SetColor ("_TSSColor4", r.material.GetColor ("_Color"));
		}
	}

	private void OnGUI() {
		int sw = 300;
		GUI.Box (new Rect (10, 10, sw, 25), "Translucent Subsurface Scattering Demo"); 

		string[] lsn = new string[] { "Point Light", "Directional Light" };

		// Toolbar returns the passed-in index when nothing is clicked, so the selection persists
		// from frame to frame.
		m_LightSourceType = GUI.Toolbar (new Rect (10, 40, sw, 25), m_LightSourceType, lsn);
		m_IsBump = GUI.Toggle (new Rect (10, 70, 200, 25), m_IsBump, " Bumped");

		// The count selector is drawn only in point mode, but its last value is kept and still
		// drives the keywords in directional mode.
		if (m_LightSourceType == 0) {
			string[] str = new string[] { "1 Light", "2 Light", "3 Light", "4 Light" };
			m_NumOfPointLight = GUI.Toolbar (new Rect (10, 100, sw, 25), m_NumOfPointLight,  str); 
		}

		// This runs on every GUI event, so shaders and keywords are reassigned several times per
		// frame even when nothing changed.
		ApplyLightType ();
	}

	private void ApplyLightType() {

		for (int i=0; i<m_RenderObjs.Length; ++i) {
			
			MeshRenderer mr = m_RenderObjs[i].GetComponent<MeshRenderer>();
			if (mr == null) continue;
			
			if (m_LightSourceType == 0) {
				mr.material.shader = Shader.Find ("Translucent Subsurface Scattering/Point Light");
			} else {
				mr.material.shader = Shader.Find ("Translucent Subsurface Scattering/Directional Light");
			}
		}

		// Exactly one count keyword ends up enabled; for example, a value of 2 enables
		// TSS_POINT_LIGHT_3 and disables the other three. These keywords are global and affect
		// every shader that uses them.
		if (m_NumOfPointLight == 0) {
			Shader.EnableKeyword ("TSS_POINT_LIGHT_1");
			Shader.DisableKeyword ("TSS_POINT_LIGHT_2");
			Shader.DisableKeyword ("TSS_POINT_LIGHT_3");
			Shader.DisableKeyword ("TSS_POINT_LIGHT_4");
		}
		
		if (m_NumOfPointLight == 1) {
			Shader.DisableKeyword ("TSS_POINT_LIGHT_1");
			Shader.EnableKeyword ("TSS_POINT_LIGHT_2");
			Shader.DisableKeyword ("TSS_POINT_LIGHT_3");
			Shader.DisableKeyword ("TSS_POINT_LIGHT_4");
		}
		
		if (m_NumOfPointLight == 2) {
			Shader.DisableKeyword ("TSS_POINT_LIGHT_1");
			Shader.DisableKeyword ("TSS_POINT_LIGHT_2");
			Shader.EnableKeyword ("TSS_POINT_LIGHT_3");
			Shader.DisableKeyword ("TSS_POINT_LIGHT_4");
		}
		
		if (m_NumOfPointLight == 3) {
			Shader.DisableKeyword ("TSS_POINT_LIGHT_1");
			Shader.DisableKeyword ("TSS_POINT_LIGHT_2");
			Shader.DisableKeyword ("TSS_POINT_LIGHT_3");
			Shader.EnableKeyword ("TSS_POINT_LIGHT_4");
		}
		
		if (m_IsBump) Shader.EnableKeyword ("TSS_BUMP");
		else Shader.DisableKeyword ("TSS_BUMP");
	}
}
