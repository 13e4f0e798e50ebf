/*
 * Renders the listed objects from a hidden copy of the main camera into a temporary texture, using
 * a thickness material, then runs a screen pass from that texture into a second one. Each Update
 * swaps the objects' materials, renders, restores them, then blits. Start must have created the
 * textures and materials before this runs, and it disables the component when image effects are
 * unsupported.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Camera))]
public class ThicknessMap : MonoBehaviour {

	public GameObject[] m_ThicknessObjs;

	/// <summary>
	/// Start overwrites both fields with new materials built from the named shaders.
	/// </summary>
	public Material     m_MatThicknessMeshPass;		// 1st pass
	public Material     m_MatThicknessScreenPass;	// 2nd pass

	private List<Material> m_BackupMaterials = new List<Material>();

	private Camera      m_RTCamera;

	private RenderTexture[] m_RTTemp = new RenderTexture[2];

	// Use this for initialization
	void Start () {
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}

		int i;
		// The textures take the screen size once at Start and are not resized afterwards.
		for (i=0; i<m_RTTemp.Length; ++i) m_RTTemp[i] = RenderTexture.GetTemporary(Screen.width, Screen.height);

		Shader meshPass = Shader.Find ("Translucent Subsurface Scattering/Thickness Mesh Pass");
		m_MatThicknessMeshPass = new Material (meshPass);

		Shader screenPass = Shader.Find ("Translucent Subsurface Scattering/Thickness Screen Pass");
		m_MatThicknessScreenPass = new Material (screenPass);
	}

	// Update is called once per frame
	void Update () {

		Camera cam = Camera.main;

		if (m_RTCamera == null) {
			// The camera is created lazily and parented to the main camera so it follows its
			// transform.
			GameObject go = new GameObject ("TSS Camera", typeof(Camera));
			m_RTCamera = go.GetComponent<Camera>();
			go.transform.parent = cam.transform;
		}
		
		// CopyFrom runs every frame to pick up main camera changes, so the overrides below must
		// come after it.
		m_RTCamera.CopyFrom (cam);
		// Disabled so it renders only when Render is called explicitly.
		m_RTCamera.enabled = false;
		
		// A black clear makes pixels without thickness objects start from zero.
		m_RTCamera.clearFlags = CameraClearFlags.Color;
		m_RTCamera.backgroundColor = Color.black;
		
		m_RTCamera.targetTexture = m_RTTemp[0];

		ChangeMaterialTo (m_ThicknessObjs, m_MatThicknessMeshPass);
		m_RTCamera.Render ();
		RevertMaterials (m_ThicknessObjs);

		Graphics.Blit (m_RTTemp[0], m_RTTemp[1], m_MatThicknessScreenPass);
	}

	private void ChangeMaterialTo( GameObject[] objs, Material mat ) {
		for (int i=0; i<objs.Length; ++i) {
			Renderer r = objs [i].GetComponent<Renderer> ();
			if (r == null) continue;

			m_BackupMaterials.Add (r.material);
			r.material = mat;
		}
	}

	private void RevertMaterials(GameObject[] objs) {
		int backupIndex = 0;
		for (int i=0; i<objs.Length; ++i) {
			Renderer r = objs[i].GetComponent<Renderer>();
			if (r == null) continue;

			// Backups are read in the order ChangeMaterialTo added them and skip the same
			// renderer-less objects, so indices line up only if the array is unchanged between the
			// two calls.
			r.material = m_BackupMaterials[backupIndex++];
		}
		m_BackupMaterials.Clear ();
	}
}
