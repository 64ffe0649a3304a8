using UnityEngine;

/// <summary>
/// Left and right arrows set the parallax speed to 15 or -15, and releasing both keys stops it.
/// </summary>
public class FreeParallaxDemo : MonoBehaviour 
{
	public FreeParallax     parallax;		//Reference to our parallax automater
	public GameObject cloud;

	// Use this for initialization
	void Start () 
	{
        if (cloud != null)
        {
            cloud.GetComponent<Rigidbody2D>().velocity = new Vector2(0.1f, 0);
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Left and right arrow keys change the direction and speed of the parrallax
		if(parallax != null)
		{
			if(Input.GetKey(KeyCode.LeftArrow))
				parallax.Speed = 15f;
			else if(Input.GetKey(KeyCode.RightArrow))
				parallax.Speed = -15f;
			else
				parallax.Speed = 0f;
		}
	}
}
