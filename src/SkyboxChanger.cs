/*
 * A Dropdown picks a skybox material from Skyboxes by its selected index, and the rotation is
 * reset to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkyboxChanger : MonoBehaviour
{
	public Material[] Skyboxes;

	private Dropdown _dropdown;

	public void Awake() {
		_dropdown = GetComponent<Dropdown>();
	}

	public void ChangeSkybox() {
		RenderSettings.skybox = Skyboxes[_dropdown.value];
		RenderSettings.skybox.SetFloat("_Rotation", 0);
	}
}
