/*
 * Scrolls this material's texture vertically at speed units per second. When sent Repaired, it
 * swaps the screenText texture for doneTex and tints this material.
 */
using System;
using UnityEngine;

//Offset Tex Component

[Serializable]
public class OffsetTex : MonoBehaviour
{
	public float speed;

	public Texture doneTex;

	public GameObject screenText;

	public void Update()
	{
		float offset;
		// For example, at speed 0.5 the y offset grows by 0.5 each second.
		offset = renderer.material.mainTextureOffset.y + speed * Time.deltaTime;
		Vector2 tempVect = renderer.material.mainTextureOffset;
		tempVect.y = offset;
		renderer.material.mainTextureOffset = tempVect;
	}

	public void Repaired()
	{
		screenText.renderer.material.mainTexture = doneTex;
		// The colour starts from green; blue is then set to 0.65 and alpha to 0.5, giving (0, 1,
		// 0.65, 0.5).
		renderer.material.color = Color.green;
		Color tempColor;
		tempColor = renderer.material.color;
		tempColor.b = 0.65f;
		renderer.material.color = tempColor;
		tempColor = renderer.material.color;
		tempColor.a = 0.5f;
		renderer.material.color = tempColor;
	}

	public void Main()
	{
	}
}
