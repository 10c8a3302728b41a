/*
 * Shows each img texture in turn as a splash logo, then loads the "loading" scene 1.5 seconds
 * after the last one.
 */
using UnityEngine;
using System.Collections;

public class logo : MonoBehaviour {

	// Use this for initialization
	public Texture2D[] img;
	public SpriteRenderer m_texture;
	void Start () {
		StartCoroutine (changeLogo(0f));
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	IEnumerator toMenu(float time)
	{
		yield return new WaitForSeconds (time);
		Application.LoadLevelAsync ("loading");
	}
	private int m_logoIndex;
	IEnumerator changeLogo(float time)
	{
		yield return new WaitForSeconds (time);
	
		Sprite Tsprite = Sprite.Create (img[m_logoIndex],m_texture.sprite.rect, new Vector2(0.5f, 0.5f));
		m_texture.sprite = Tsprite;
		m_logoIndex++;
		if (m_logoIndex >= img.Length) {
			StartCoroutine(toMenu(1.5f));
		}else
		{
			// The first image stays 6 seconds and later ones 1.5, so three images appear at 0, 6
			// and 7.5 seconds and loading starts at 9.
			StartCoroutine(changeLogo(m_logoIndex == 1?6f:1.5f));
		}
		Camera.main.backgroundColor = (m_logoIndex == 2) ?Color.white:Color.black;
		if(m_logoIndex == 2)
		{
			transform.FindChild("info").gameObject.SetActive(false);
		}
	}
}
