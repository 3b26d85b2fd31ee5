using UnityEngine;

/// <summary>
/// Scrolls the material's texture diagonally over time and can copy its colour from a sprite.
/// </summary>
public class TextureScroll : MonoBehaviour {

	public float speed; //speed of scroll
    public GameObject color; //objects which the color will based off of
    public bool ifColor; //boolean to give a sprite a color

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        //scroll texture offset based on speed
        gameObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speed, Time.time * speed);
        //if gameObject has a material with transparencies, give the sprite a color and opacity
        if (ifColor) {
            GetComponent<Renderer>().material.color = color.GetComponent<SpriteRenderer>().color;
        }
		
	}
}
